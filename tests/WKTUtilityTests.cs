/*
 * Checks that geometries parsed from a type name and coordinate text are written as OGC WKT, with
 * commas separating points and slashes separating parts or rings.
 */
using System.Globalization;
using System.Threading;
using ArcMapHost;
using ESRI.ArcGIS.Geometry;
using ShapeUp;
using Xunit;

public class WKTUtilityTests
{
    static string WKT(string type, string parts) =>
        WKTUtility.GeomToWKT(Program.ParseShape(type, parts, new GeographicCoordinateSystemClass { FactoryCode = 4326 }));

    [Fact]
    public void WritesEachGeometryTypeAsOgcWkt()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // German culture uses a decimal comma, so "1.5" would come out as "1,5" if the writer
        // formatted numbers with the current culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal("POINT (1.5 -2.25)", WKT("point", "1.5 -2.25"));
            Assert.Equal("MULTIPOINT ((1 2), (3 4))", WKT("multipoint", "1 2,3 4"));
            Assert.Equal("LINESTRING (0 0, 1 1)", WKT("polyline", "0 0,1 1"));
            // Two slash-separated parts give the MULTI form, while one part gives LINESTRING.
            Assert.Equal("MULTILINESTRING ((0 0, 1 1), (2 2, 3 3))", WKT("polyline", "0 0,1 1/2 2,3 3"));
            // Clockwise rings are exterior, counterclockwise ones holes of the exterior ring before them.
            Assert.Equal("POLYGON ((0 0, 0 9, 9 9, 0 0), (1 1, 5 1, 5 5, 1 1))",
                WKT("polygon", "0 0,0 9,9 9,0 0/1 1,5 1,5 5,1 1"));
            // A second clockwise ring starts a new polygon, which makes the result MULTIPOLYGON.
            Assert.Equal("MULTIPOLYGON (((0 0, 0 9, 9 9, 0 0), (1 1, 5 1, 5 5, 1 1)), ((20 0, 20 9, 29 9, 20 0)))",
                WKT("polygon", "0 0,0 9,9 9,0 0/1 1,5 1,5 5,1 1/20 0,20 9,29 9,20 0"));
        }
        finally
        {
            // Restores the culture so later tests on this thread are unaffected.
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
