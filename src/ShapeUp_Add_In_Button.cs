/*
 * Gathers every selected feature from every map in the document and turns each shape into WKT text
 * after reprojecting a copy into a fixed projected coordinate system. The resulting list goes to
 * the dockable window for display. The constructor caches the application, document and maps,
 * subscribes to the focus map's selection-changed event and looks up the window. After that, a
 * button click or a selection change both lead to GetWKT. The window reference is static, so every
 * instance of the button shares it and it is looked up only once.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using System.Collections;

namespace ShapeUp
{
    public partial class ShapeUp_Add_In_Button : ESRI.ArcGIS.Desktop.AddIns.Button
    {
        private IMxApplication _app;
        private IMxDocument _doc;
        private IDocumentInfo _docInfo;
        private IMaps _maps;
        private IMap _map;
        /// <summary>
        /// Shared by all instances and filled lazily by getWktWindow; while it is null, GetWKT
        /// returns without doing anything.
        /// </summary>
        private static ESRI.ArcGIS.Framework.IDockableWindow _wktwindow;


        public ShapeUp_Add_In_Button()
        {
            InitializeVars();
        }


        protected override void OnClick()
        {
            GetWKT();
            
        }


        /// <summary>
        /// Runs on every selection change in the focus map but only refreshes the list when the
        /// window is already open, so selecting features never opens the window by itself; only
        /// OnClick can do that.
        /// </summary>
        private void SelectionChanged()
        {
            if (_wktwindow == null || !_wktwindow.IsVisible())
                return;

            GetWKT();
        }

        /// <summary>
        /// Shows the window if it is hidden, then builds one WKTObject per selected feature by
        /// walking maps, then layers, then selected object IDs, and replaces the window's list with
        /// the result.
        /// </summary>
        private void GetWKT()
        {
            if (_wktwindow==null)
            {
                return;
            }
            if (!_wktwindow.IsVisible())
            {
                _wktwindow.Show(true);
            }
            
            ArrayList wktitems = new ArrayList();
            for (int i = 0; i < _maps.Count; i++)
            {
                IMap map = _maps.get_Item(i);
                // A null UID with recursive set to true returns every layer, including layers
                // nested inside group layers.
                IEnumLayer layers = map.get_Layers(null, true);
                layers.Reset();
                ILayer layer = layers.Next();
                while (layer != null)
                {
                    if (layer is IFeatureLayer)
                    {
                        IFeatureLayer lyr = (IFeatureLayer)layer;
                        // Only feature layers are cast, so this cast is guarded by the type check
                        // above; the selection set's IDs enumerator yields the selected object
                        // IDs.
                        IFeatureSelection selection = (IFeatureSelection)lyr;
                        IEnumIDs enumerate = selection.SelectionSet.IDs;

                        int iSelectedID = enumerate.Next();

                        // Next returns -1 once the IDs are exhausted, which ends the loop for this
                        // layer.
                        while (iSelectedID != -1)
                        {
                            IFeature fetFeature = lyr.FeatureClass.GetFeature(iSelectedID);
                            int oid;
                            // If the OID value fails to parse, TryParse leaves oid at 0.
                            Int32.TryParse(fetFeature.get_Value(fetFeature.Fields.FindField(lyr.FeatureClass.OIDFieldName)).ToString(), out oid);
                            IGeometry geom = fetFeature.ShapeCopy;
                            // A second copy is projected to the map's spatial reference, so flashing
                            // draws in the map's own coordinates while geom is reprojected to Web
                            // Mercator in place.
                            IGeometry pGeom = fetFeature.ShapeCopy;
                            pGeom.Project(map.SpatialReference);
                            // do the projection
                            //create a projection from the sr_id 
                            ISpatialReferenceFactory spatialReferenceFactory = new SpatialReferenceEnvironmentClass();
                            IProjectedCoordinateSystem fetProj = spatialReferenceFactory.CreateProjectedCoordinateSystem(3857);
                            // Project changes geom in place, so the WKT on the next line is
                            // written in the projected coordinates, not the feature's own.
                            geom.Project(fetProj);
                            string wkt = WKTUtility.GeomToWKT(geom);
                            // Argument order matters: pGeom becomes Geometry, which the window
                            // flashes, and geom becomes ProjectedGeometry.
                            WKTObject wktitem = new WKTObject(oid, lyr, pGeom, geom, wkt);
                            wktitems.Add(wktitem);
                            iSelectedID = enumerate.Next();
                        }
                    }
                    layer = layers.Next();
                }
            }
            // AddWKT clears the window first, so an empty list leaves it blank.
            ShapeUp_Add_In_Window.AddWKT(wktitems);
        }


       

        #region Utilities
        private void InitializeVars()
        {
            _app = ArcMap.ThisApplication;
            _doc = ArcMap.Document;
            _docInfo = _doc as IDocumentInfo;
            _maps = _doc.Maps;
            _map = _doc.FocusMap;
            ((IActiveViewEvents_Event)_map).SelectionChanged += new IActiveViewEvents_SelectionChangedEventHandler(SelectionChanged);
            getWktWindow();
        }

        internal static ESRI.ArcGIS.Framework.IDockableWindow getWktWindow()
        {
            if (_wktwindow == null)
            {
                ESRI.ArcGIS.esriSystem.UID wktWindowUID = new ESRI.ArcGIS.esriSystem.UIDClass();
                wktWindowUID.Value = ThisAddIn.IDs.ShapeUp_Add_In_Window;
                _wktwindow = ArcMap.DockableWindowManager.GetDockableWindow(wktWindowUID);
            }
            return _wktwindow;
        }

        protected override void OnUpdate()
        {
            // Stays disabled until ArcMap.Application resolves from the startup object's hooks.
            Enabled = ArcMap.Application != null;
        }


        #endregion
    }


}
