/*
 * Turns a shape into well-known text. GeomToWKT picks the keyword from the geometry type and walks
 * the shape's points, paths or rings. PartToWKT writes one parenthesised point list, and
 * PointToWKT writes one coordinate pair. Nothing is projected here, so the text keeps whatever
 * spatial reference the shape already has.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ESRI.ArcGIS.Geometry;

namespace ShapeUp
{
    /// <summary>
    /// Writes a shape as OGC well-known text, X before Y, with the invariant culture's decimal point.
    /// </summary>
    public static class WKTUtility
    {
        /// <summary>
        /// Only points, multipoints, polylines and polygons are handled. Any other type falls out
        /// of the switch to the exception.
        /// </summary>
        public static string GeomToWKT(IGeometry geom)
        {
            switch (geom.GeometryType)
            {
                case esriGeometryType.esriGeometryPoint:
                    return "POINT (" + PointToWKT((IPoint)geom) + ")";
                case esriGeometryType.esriGeometryMultipoint:
                    IPointCollection points = (IPointCollection)geom;
                    List<string> wktpoints = new List<string>();
                    for (int i = 0; i < points.PointCount; i++)
                    {
                        // Each point gets its own parentheses, so points (100,200) and (300,400)
                        // give MULTIPOINT ((100 200), (300 400)). A multipoint with no points
                        // gives MULTIPOINT ().
                        wktpoints.Add("(" + PointToWKT(points.get_Point(i)) + ")");
                    }
                    return "MULTIPOINT (" + String.Join(", ", wktpoints) + ")";
                case esriGeometryType.esriGeometryPolyline:
                    IGeometryCollection paths = (IGeometryCollection)geom;
                    List<string> wktpaths = new List<string>();
                    for (int i = 0; i < paths.GeometryCount; i++)
                    {
                        wktpaths.Add(PartToWKT(paths.get_Geometry(i)));
                    }
                    // One path is written as LINESTRING and two or more as MULTILINESTRING. A
                    // polyline with no paths gives MULTILINESTRING ().
                    if (wktpaths.Count == 1)
                    {
                        return "LINESTRING " + wktpaths[0];
                    }
                    return "MULTILINESTRING (" + String.Join(", ", wktpaths) + ")";
                case esriGeometryType.esriGeometryPolygon:
                    IGeometryCollection rings = (IGeometryCollection)geom;
                    // Each exterior ring starts a polygon; the interior rings after it are its holes.
                    List<List<string>> polygons = new List<List<string>>();
                    for (int i = 0; i < rings.GeometryCount; i++)
                    {
                        IRing ring = (IRing)rings.get_Geometry(i);
                        // A leading interior ring still opens a group, so no ring is dropped for
                        // lack of an exterior one.
                        if (ring.IsExterior || polygons.Count == 0)
                        {
                            polygons.Add(new List<string>());
                        }
                        polygons[polygons.Count - 1].Add(PartToWKT(ring));
                    }
                    // Exactly one group gives POLYGON, outer ring first and then its holes. Any
                    // other count, including none, gives MULTIPOLYGON: rings exterior, hole,
                    // exterior become MULTIPOLYGON (((outer), (hole)), ((outer))).
                    if (polygons.Count == 1)
                    {
                        return "POLYGON (" + String.Join(", ", polygons[0]) + ")";
                    }
                    List<string> wktpolygons = polygons.ConvertAll(polygon => "(" + String.Join(", ", polygon) + ")");
                    return "MULTIPOLYGON (" + String.Join(", ", wktpolygons) + ")";
            }
            throw new NotSupportedException("No WKT for geometry type " + geom.GeometryType);
        }

        /// <summary>
        /// Writes every stored point of a path or ring in order, so a ring's closing point appears
        /// only if the ring stores it.
        /// </summary>
        private static string PartToWKT(IGeometry part)
        {
            IPointCollection points = (IPointCollection)part;
            List<string> wktpoints = new List<string>();
            for (int i = 0; i < points.PointCount; i++)
            {
                wktpoints.Add(PointToWKT(points.get_Point(i)));
            }
            return "(" + String.Join(", ", wktpoints) + ")";
        }

        private static string PointToWKT(IPoint point)
        {
            return point.X.ToString(CultureInfo.InvariantCulture) + " " + point.Y.ToString(CultureInfo.InvariantCulture);
        }
    }
}
