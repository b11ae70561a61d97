/*
 * Plain holder for one selected feature: its object ID, its layer, its shape in the map's
 * coordinates, the reprojected shape and that shape's WKT text. Every property reads and writes
 * its field directly, with no checks.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;

namespace ShapeUp
{
    public class WKTObject
    {

        #region Members
        private int _objectID;
        private IFeatureLayer _featureLayer;
        private IGeometry _geometry;
        private IGeometry _projectedGeometry;
        private string _wkt;
        #endregion Members

        #region Constructors
        public WKTObject() { }
        public WKTObject(int objectid, IFeatureLayer featurelayer, IGeometry geometry, IGeometry projectedGeometry, string wkt)
        {
            this._objectID = objectid;
            this._featureLayer = featurelayer;
            // In GetWKT this is the copy in the map's spatial reference, which the window flashes;
            // the WKT text comes from ProjectedGeometry instead.
            this._geometry = geometry;
            this._projectedGeometry = projectedGeometry;
            this._wkt = wkt;
        }
        #endregion Constructors

        #region Properties
        public int ObjectID
        {
            set { _objectID = value; }
            get { return _objectID; }
        }
        public IFeatureLayer Featurelayer
        {
            set { _featureLayer = value; }
            get { return _featureLayer; }
        }
        public IGeometry Geometry
        {
            set { _geometry = value; }
            get { return _geometry; }
        }
        public IGeometry ProjectedGeometry
        {
            set { _projectedGeometry = value; }
            get { return _projectedGeometry; }
        }
        public string WKT
        {
            set { _wkt = value; }
            get { return _wkt; }
        }
        #endregion Properties

    }
}
