/*
 * Shows one entry per WKT item, each made of a copy button, a show button and a text box holding
 * the WKT. The constructor stores the flow panel and document in static fields, so the button can
 * call the static AddWKT and Clear without holding an instance. Until a window has been created,
 * both calls do nothing. The show button flashes the stored shape on the active view by drawing it
 * twice with an inverting raster operation, so the second draw erases the first. AddinImpl is the
 * framework-facing dockable window that creates this control and hands back its handle.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;

namespace ShapeUp
{
    /// <summary>
    /// Designer class of the dockable window add-in. It contains user interfaces that
    /// make up the dockable window.
    /// </summary>
    public partial class ShapeUp_Add_In_Window : UserControl
    {
        /// <summary>
        /// Set by each constructor call, so if several windows are created, the most recent one
        /// receives the items.
        /// </summary>
        private static FlowLayoutPanel _flowlayout;
        private object Hook { get; set; }
        private static IMxDocument _doc;

        public ShapeUp_Add_In_Window(object hook)
        {
            InitializeComponent();
            Hook = hook;

            _flowlayout = flowLayoutPanel1;
            _doc = (IMxDocument)ArcMap.Application.Document;
            flowLayoutPanel1.Width = (this.Width - 10);
        }

        /// <summary>
        /// True once any window has been constructed.
        /// </summary>
        internal static bool Exists
        {
            get
            {
                if (_flowlayout != null)
                {
                    return true;
                }
                return false;
            }
        }


        internal static void Clear()
        {
            if (_flowlayout != null)
            {
                _flowlayout.Controls.Clear();
            }
        }
        /// <summary>
        /// Adds three controls per item in a fixed order: copy button, show button, then text box.
        /// With the panel's top-down flow and no wrapping, two items produce six controls stacked
        /// vertically.
        /// </summary>
        public static void AddWKT(ArrayList wktitems)
        {
            Clear();
            if (_flowlayout == null)
            {
                return;
            }
            foreach (WKTObject item in wktitems)
            {
                RichTextBox rtb = new RichTextBox();
                rtb.Text = item.WKT;
                // Leaves a 10-pixel margin; flowLayoutPanel1_Resize applies the same rule when the
                // panel changes size.
                rtb.Width = _flowlayout.Width - 10;
               
                Button zoombtn = new Button();
                zoombtn.Text = "Show";
                zoombtn.Width = 150;
                // Tags the shape in the map's coordinates, since flashing draws in those rather
                // than Web Mercator.
                zoombtn.Tag = item.Geometry;
                zoombtn.Click += new EventHandler(flash_click);
               
               
                Button copybtn = new Button();
                copybtn.Text = "Copy to Clipboard";
                copybtn.Width = 150;
                // copy_click reads this Tag back as the text it puts on the clipboard.
                copybtn.Tag = item.WKT;
                copybtn.Click += new EventHandler(copy_click);




                _flowlayout.Controls.Add(copybtn);
                _flowlayout.Controls.Add(zoombtn);
                _flowlayout.Controls.Add(rtb);
            }
        }
        /// <summary>
        /// Refreshes the active view, then draws the shape in yellow, waits 100 ms and draws it
        /// again. Because the pen inverts what lies under it, the second draw restores the original
        /// pixels. Geometry types other than polygon, polyline, point and multipoint match no case,
        /// so nothing is drawn for them.
        /// </summary>
        private static void FlashGeometry(IGeometry geometry)
        {
            IMxDocument mxDoc = (IMxDocument)ArcMap.Application.Document;
            mxDoc.ActiveView.Refresh();
            IDisplay display = mxDoc.ActiveView.ScreenDisplay;
            IRgbColor color = new RgbColorClass { Red = 255, Green = 255, Blue = 0 };
            // The pause in milliseconds between the two draws.
            int flashPauseMilliseconds = 100;
            // This check sits before StartDrawing, so an early return never leaves a drawing
            // session open.
            if (geometry == null || color == null || display == null)
                return;
            // Drawing without the screen cache puts the symbol straight onto the window's device
            // context.
            display.StartDrawing(display.hDC, (System.Int16)ESRI.ArcGIS.Display.esriScreenCache.esriNoScreenCache);

            // Based on geometry type, create a symbol, and draw/re-draw, effectively "highlighting" the result
            switch (geometry.GeometryType)
            {
                case esriGeometryType.esriGeometryPolygon:
                    ISimpleFillSymbol fillSym = new SimpleFillSymbolClass();
                    fillSym.Color = color;
                    ISymbol toBeFlashedFill = fillSym as ISymbol;
                    toBeFlashedFill.ROP2 = esriRasterOpCode.esriROPNotXOrPen;

                    display.SetSymbol(toBeFlashedFill);
                    display.DrawPolygon(geometry);
                    System.Threading.Thread.Sleep(flashPauseMilliseconds);
                    //draw the second time in order to remove the symbol. 
                    //This works because the ROP2 is set to esriROPNotXOrPen.
                    display.DrawPolygon(geometry);
                    break;
                case esriGeometryType.esriGeometryPolyline:
                    // Lines are drawn 4 units wide so a thin feature stays visible while it
                    // flashes.
                    ISimpleLineSymbol simpleLineSymbol = new SimpleLineSymbolClass { Width = 4.0, Color = color };
                    ISymbol toBeFlashedLine = simpleLineSymbol as ISymbol;
                    toBeFlashedLine.ROP2 = esriRasterOpCode.esriROPNotXOrPen;
                    display.SetSymbol(toBeFlashedLine);
                    display.DrawPolyline(geometry);
                    System.Threading.Thread.Sleep(flashPauseMilliseconds);
                    display.DrawPolyline(geometry);
                    break;
                case esriGeometryType.esriGeometryPoint:
                    ISimpleMarkerSymbol simpleMarkerSymbol = new SimpleMarkerSymbolClass()
                    {
                        Style = esriSimpleMarkerStyle.esriSMSCircle,
                        Size = 12.0,
                        Color = color
                    };
                    ISymbol toBeFlashedMarker = simpleMarkerSymbol as ISymbol;
                    toBeFlashedMarker.ROP2 = esriRasterOpCode.esriROPNotXOrPen;
                    display.SetSymbol(toBeFlashedMarker);
                    display.DrawPoint(geometry);
                    System.Threading.Thread.Sleep(flashPauseMilliseconds);
                    display.DrawPoint(geometry);
                    break;
                // Multipoints use the same 12-point circle marker as single points.
                case esriGeometryType.esriGeometryMultipoint:

                    ISimpleMarkerSymbol simpleMarkerSymbol2 = new SimpleMarkerSymbolClass()
                    {
                        Style = esriSimpleMarkerStyle.esriSMSCircle,
                        Size = 12.0,
                        Color = color
                    };
                    ISymbol toBeFlashedMarker2 = simpleMarkerSymbol2 as ISymbol;
                    toBeFlashedMarker2.ROP2 = esriRasterOpCode.esriROPNotXOrPen;
                    display.SetSymbol(toBeFlashedMarker2);
                    display.DrawMultipoint(geometry);
                    System.Threading.Thread.Sleep(flashPauseMilliseconds);
                    display.DrawMultipoint(geometry);
                    break;
            }
            // Closes the session opened by StartDrawing, including for geometry types the switch
            // does not handle.
            display.FinishDrawing();
        }
        private static void flash_click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // If the Tag is not a geometry, the as cast gives null and FlashGeometry returns
            // without drawing.
            IGeometry geom =btn.Tag as IGeometry;
            FlashGeometry(geom);
        }
        private static void copy_click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            string wkt = btn.Tag.ToString();
            Clipboard.SetDataObject(wkt);
        }

        /// <summary>
        /// Only the text boxes track the panel width; the buttons keep their fixed width of 150.
        /// </summary>
        private void flowLayoutPanel1_Resize(object sender, EventArgs e)
        {
            for (int i = 0; i < flowLayoutPanel1.Controls.Count; i++)
            {
                Control ctrl = flowLayoutPanel1.Controls[i];
                if (ctrl is RichTextBox)
                {
                    ctrl.Width = flowLayoutPanel1.Width - 10;
                }
            }

        }

        public class AddinImpl : ESRI.ArcGIS.Desktop.AddIns.DockableWindow
        {
            private ShapeUp_Add_In_Window m_windowUI;

            public AddinImpl()
            {
            }

            /// <summary>
            /// The framework calls this to obtain the native window it hosts; the hook received by
            /// this dockable window is handed on to the control.
            /// </summary>
            protected override IntPtr OnCreateChild()
            {
                m_windowUI = new ShapeUp_Add_In_Window(Hook);
                return m_windowUI.Handle;
            }

            /// <summary>
            /// Disposes the hosted control together with this wrapper.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (m_windowUI != null)
                    m_windowUI.Dispose(disposing);

                base.Dispose(disposing);
            }
        }
    }
}
