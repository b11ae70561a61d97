// Stand-in for the ArcMap program: the host's part and no more. It opens a document file, loads the add-in
// from the Config.esriaddinx beside it, puts the add-in's buttons on a toolbar and its dockable windows in
// docked panels, and lists every feature with a check box for its selection, as the select tool sets it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geometry;

namespace ArcMapHost
{
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(Load(args[0]));
        }

        public static MainWindow Load(string documentPath) =>
            new MainWindow(new ApplicationClass(OpenDocument(documentPath)), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config.esriaddinx"));

        // One feature a line: map;layer;factory code;object ID;selected (1 or 0);type;parts.
        // A map takes the coordinate system of its first line.
        public static MxDocumentClass OpenDocument(string path)
        {
            var document = new MxDocumentClass();
            foreach (string[] fields in File.ReadAllLines(path).Where(line => line.Trim() != "").Select(line => line.Split(';')))
            {
                int code = int.Parse(fields[2]), id = int.Parse(fields[3]);
                ISpatialReference spatialReference = code == 3857
                    ? new SpatialReferenceEnvironmentClass().CreateProjectedCoordinateSystem(code)
                    : new GeographicCoordinateSystemClass { FactoryCode = code };
                MapClass map = document.MapList.FirstOrDefault(m => m.Name == fields[0]);
                if (map == null)
                    document.MapList.Add(map = new MapClass { Name = fields[0], SpatialReference = spatialReference });
                FeatureLayerClass layer = map.Layers.FirstOrDefault(l => l.Name == fields[1]);
                if (layer == null)
                    map.Layers.Add(layer = new FeatureLayerClass { Name = fields[1] });
                layer.Features.Shapes[id] = ParseShape(fields[5], fields[6], spatialReference);
                if (fields[4] == "1")
                    layer.Selection.Selected.Add(id);
            }
            return document;
        }

        // Parts separated by '/', points by ',', x and y by a space.
        public static GeometryClass ParseShape(string type, string parts, ISpatialReference spatialReference)
        {
            List<List<PointClass>> points = parts.Split('/').Select(part => part.Split(',').Select(point =>
            {
                string[] xy = point.Trim().Split(' ');
                return new PointClass(double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture));
            }).ToList()).ToList();
            GeometryClass shape;
            switch (type)
            {
                case "point": shape = points[0][0]; break;
                case "multipoint": shape = new MultipointClass(points.SelectMany(part => part)); break;
                case "polyline": shape = new PolylineClass(points.Select(part => new PathClass(part))); break;
                case "polygon": shape = new PolygonClass(points.Select(part => new RingClass(part))); break;
                default: throw new FormatException("Unknown geometry type " + type);
            }
            shape.SpatialReference = spatialReference;
            return shape;
        }
    }

    public class MainWindow : Form
    {
        public readonly ApplicationClass App;
        public readonly ToolStrip Toolbar = new ToolStrip { Dock = DockStyle.Top };
        public readonly CheckedListBox Features = new CheckedListBox { Dock = DockStyle.Left, Width = 300, CheckOnClick = true };
        readonly List<(MapClass Map, FeatureLayerClass Layer, int ID)> rows = new List<(MapClass, FeatureLayerClass, int)>();

        public MainWindow(ApplicationClass app, string configPath)
        {
            App = app;
            Text = "ArcMap";
            Size = new Size(1000, 600);
            XElement config = XElement.Load(configPath);
            XNamespace ns = config.Name.Namespace;
            // This stub reads one config file beside the host and loads its library from the same
            // folder. ArcMap instead unpacks each installed .esriAddIn archive, which holds both
            // config and library, into its add-in cache.
            XElement addIn = config.Element(ns + "AddIn");
            Assembly library = Assembly.Load(AssemblyName.GetAssemblyName(Path.Combine(Path.GetDirectoryName(configPath), (string)addIn.Attribute("library"))));
            Type AddInType(XElement element) => library.GetType((string)addIn.Attribute("namespace") + "." + (string)element.Attribute("class"), true);

            var startupObject = (AddInEntryPoint)Activator.CreateInstance(library.GetTypes().Single(type => type.IsDefined(typeof(StartupObjectAttribute), false)));
            startupObject.Load(app);
            FormClosed += delegate { startupObject.Unload(); };

            foreach (XElement element in addIn.Descendants(ns + "DockableWindow"))
            {
                var window = (DockableWindow)Activator.CreateInstance(AddInType(element));
                window.Hook = app;
                Control child = Control.FromHandle(window.CreateChild());
                child.Dock = DockStyle.Fill;
                var panel = new Panel { Dock = DockStyle.Fill, Visible = (string)element.Element(ns + "InitialPlacement")?.Attribute("state") != "hidden" };
                panel.Controls.Add(child);
                Controls.Add(panel);
                app.DockableWindows[(string)element.Attribute("id")] = new DockedWindow(panel);
                FormClosed += delegate { window.Dispose(); };
            }

            foreach (XElement element in addIn.Descendants(ns + "Button"))
            {
                var button = (ESRI.ArcGIS.Desktop.AddIns.Button)Activator.CreateInstance(AddInType(element));
                var item = new ToolStripButton((string)element.Attribute("caption"));
                item.Click += delegate { button.Click(); };
                Application.Idle += delegate { button.Update(); item.Enabled = button.Enabled; };
                Toolbar.Items.Add(item);
            }

            foreach (MapClass map in ((MxDocumentClass)app.Document).MapList)
                foreach (FeatureLayerClass layer in map.Layers)
                    foreach (int id in layer.Features.Shapes.Keys)
                    {
                        rows.Add((map, layer, id));
                        Features.Items.Add($"{map.Name} / {layer.Name} / {id}", layer.Selection.Selected.Contains(id));
                    }
            Features.ItemCheck += (sender, e) =>
            {
                var row = rows[e.Index];
                if (e.NewValue == CheckState.Checked)
                    row.Layer.Selection.Selected.Add(row.ID);
                else
                    row.Layer.Selection.Selected.Remove(row.ID);
                row.Map.OnSelectionChanged();
            };
            Controls.Add(Features);
            Controls.Add(Toolbar);
        }

        class DockedWindow : IDockableWindow
        {
            readonly Panel panel;
            public DockedWindow(Panel panel) { this.panel = panel; }
            public bool IsVisible() => panel.Visible;
            public void Show(bool show) => panel.Visible = show;
        }
    }
}
