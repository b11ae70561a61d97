// Stand-in for the ArcGIS Desktop geometry library (ESRI.ArcGIS.Geometry): only the types and members
// that ShapeUp calls, as in-memory shapes. Project hands on to ProjNET.
using System.Collections.Generic;
using System.Linq;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace ESRI.ArcGIS.Geometry
{
    public enum esriGeometryType { esriGeometryPoint, esriGeometryMultipoint, esriGeometryPolyline, esriGeometryPolygon, esriGeometryPath, esriGeometryRing }

    public interface ISpatialReference { int FactoryCode { get; } }
    public interface IProjectedCoordinateSystem : ISpatialReference { }
    public interface ISpatialReferenceFactory { IProjectedCoordinateSystem CreateProjectedCoordinateSystem(int factoryCode); }

    public interface IGeometry
    {
        esriGeometryType GeometryType { get; }
        ISpatialReference SpatialReference { get; }
        void Project(ISpatialReference spatialReference);
    }
    public interface IPoint : IGeometry { double X { get; } double Y { get; } }
    public interface IPointCollection { int PointCount { get; } IPoint get_Point(int index); }
    public interface IGeometryCollection { int GeometryCount { get; } IGeometry get_Geometry(int index); }
    public interface IRing : IGeometry { bool IsExterior { get; } }

    public class GeographicCoordinateSystemClass : ISpatialReference { public int FactoryCode { get; set; } }
    public class ProjectedCoordinateSystemClass : IProjectedCoordinateSystem { public int FactoryCode { get; set; } }

    public class SpatialReferenceEnvironmentClass : ISpatialReferenceFactory
    {
        /// <summary>
        /// This stub accepts any factory code and builds a system that carries only that code.
        /// ArcObjects builds it from its table of known systems and raises an error for a code it
        /// does not know.
        /// </summary>
        public IProjectedCoordinateSystem CreateProjectedCoordinateSystem(int factoryCode) => new ProjectedCoordinateSystemClass { FactoryCode = factoryCode };
    }

    public abstract class GeometryClass : IGeometry
    {
        public abstract esriGeometryType GeometryType { get; }
        public ISpatialReference SpatialReference { get; set; }
        internal abstract IEnumerable<PointClass> Vertices { get; }
        internal abstract GeometryClass Copy();

        // Only WGS 84 (4326) and Web Mercator (3857) are known; any other code is taken as WGS 84.
        static CoordinateSystem ProjNetSystem(int factoryCode) =>
            factoryCode == 3857 ? (CoordinateSystem)ProjectedCoordinateSystem.WebMercator : GeographicCoordinateSystem.WGS84;

        public void Project(ISpatialReference spatialReference)
        {
            if (SpatialReference.FactoryCode != spatialReference.FactoryCode)
            {
                MathTransform transform = new CoordinateTransformationFactory().CreateFromCoordinateSystems(
                    ProjNetSystem(SpatialReference.FactoryCode), ProjNetSystem(spatialReference.FactoryCode)).MathTransform;
                foreach (PointClass point in Vertices)
                {
                    double x = point.X, y = point.Y;
                    transform.Transform(ref x, ref y);
                    point.X = x;
                    point.Y = y;
                }
            }
            SpatialReference = spatialReference;
        }
    }

    public class PointClass : GeometryClass, IPoint
    {
        public PointClass(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public override esriGeometryType GeometryType => esriGeometryType.esriGeometryPoint;
        internal override IEnumerable<PointClass> Vertices => new[] { this };
        internal override GeometryClass Copy() => new PointClass(X, Y) { SpatialReference = SpatialReference };
    }

    // A shape made of parts: points for a multipoint, path or ring, paths or rings for a polyline or polygon.
    public abstract class MultipartClass<TPart> : GeometryClass where TPart : GeometryClass
    {
        protected List<TPart> parts;
        protected MultipartClass(IEnumerable<TPart> parts) { this.parts = parts.ToList(); }
        internal override IEnumerable<PointClass> Vertices => parts.SelectMany(part => part.Vertices);

        internal override GeometryClass Copy()
        {
            var copy = (MultipartClass<TPart>)MemberwiseClone();
            copy.parts = parts.ConvertAll(part => (TPart)part.Copy());
            return copy;
        }
    }

    public abstract class PointCollectionClass : MultipartClass<PointClass>, IPointCollection
    {
        protected PointCollectionClass(IEnumerable<PointClass> points) : base(points) { }
        public int PointCount => parts.Count;
        public IPoint get_Point(int index) => parts[index];
    }

    public class MultipointClass : PointCollectionClass
    {
        public MultipointClass(IEnumerable<PointClass> points) : base(points) { }
        public override esriGeometryType GeometryType => esriGeometryType.esriGeometryMultipoint;
    }

    public class PathClass : PointCollectionClass
    {
        public PathClass(IEnumerable<PointClass> points) : base(points) { }
        public override esriGeometryType GeometryType => esriGeometryType.esriGeometryPath;
    }

    public class RingClass : PathClass, IRing
    {
        public RingClass(IEnumerable<PointClass> points) : base(points) { }
        public override esriGeometryType GeometryType => esriGeometryType.esriGeometryRing;

        // A clockwise ring (negative signed area, y pointing up) is exterior; a counterclockwise one is a hole.
        public bool IsExterior
        {
            get
            {
                double area = 0;
                for (int i = 0; i < PointCount; i++)
                {
                    IPoint a = get_Point(i), b = get_Point((i + 1) % PointCount);
                    area += a.X * b.Y - b.X * a.Y;
                }
                return area < 0;
            }
        }
    }

    public abstract class GeometryCollectionClass : MultipartClass<GeometryClass>, IGeometryCollection
    {
        protected GeometryCollectionClass(IEnumerable<GeometryClass> parts) : base(parts) { }
        public int GeometryCount => parts.Count;
        public IGeometry get_Geometry(int index) => parts[index];
    }

    public class PolylineClass : GeometryCollectionClass
    {
        public PolylineClass(IEnumerable<PathClass> paths) : base(paths) { }
        public override esriGeometryType GeometryType => esriGeometryType.esriGeometryPolyline;
    }

    public class PolygonClass : GeometryCollectionClass
    {
        public PolygonClass(IEnumerable<RingClass> rings) : base(rings) { }
        public override esriGeometryType GeometryType => esriGeometryType.esriGeometryPolygon;
    }
}
