// Stand-in for ArcGIS Desktop's display library (ESRI.ArcGIS.Display): colours and symbols hold what is
// set on them; the screen display is a plain stand-in of the screen that records and prints each draw.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Display
{
    public enum esriRasterOpCode { esriROPCopyPen, esriROPNotXOrPen }
    public enum esriScreenCache { esriNoScreenCache = -1 }
    public enum esriSimpleMarkerStyle { esriSMSCircle }

    public interface IColor { }
    public interface IRgbColor : IColor { int Red { get; set; } int Green { get; set; } int Blue { get; set; } }

    public class RgbColorClass : IRgbColor
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
    }

    public interface ISymbol { esriRasterOpCode ROP2 { get; set; } }
    public interface ISimpleFillSymbol { IColor Color { get; set; } }
    public interface ISimpleLineSymbol { IColor Color { get; set; } double Width { get; set; } }
    public interface ISimpleMarkerSymbol { IColor Color { get; set; } double Size { get; set; } esriSimpleMarkerStyle Style { get; set; } }

    public abstract class SymbolClass : ISymbol
    {
        public esriRasterOpCode ROP2 { get; set; }
        public IColor Color { get; set; }
    }

    public class SimpleFillSymbolClass : SymbolClass, ISimpleFillSymbol { }
    public class SimpleLineSymbolClass : SymbolClass, ISimpleLineSymbol { public double Width { get; set; } }

    public class SimpleMarkerSymbolClass : SymbolClass, ISimpleMarkerSymbol
    {
        public double Size { get; set; }
        public esriSimpleMarkerStyle Style { get; set; }
    }

    public interface IDisplay
    {
        int hDC { get; }
        void StartDrawing(int hDC, short cacheID);
        void FinishDrawing();
        void SetSymbol(ISymbol symbol);
        void DrawPoint(IGeometry geometry);
        void DrawMultipoint(IGeometry geometry);
        void DrawPolyline(IGeometry geometry);
        void DrawPolygon(IGeometry geometry);
    }

    public class ScreenDisplayClass : IDisplay
    {
        ISymbol symbol;
        public readonly List<(string Method, IGeometry Geometry, esriRasterOpCode ROP2)> Draws = new List<(string, IGeometry, esriRasterOpCode)>();

        /// <summary>
        /// In this stub hDC is fixed at 0 and StartDrawing and FinishDrawing do nothing, whereas
        /// ArcMap's screen display hands out and uses a real device context.
        /// </summary>
        public int hDC => 0;
        public void StartDrawing(int hDC, short cacheID) { }
        public void FinishDrawing() { }
        public void SetSymbol(ISymbol symbol) => this.symbol = symbol;
        public void DrawPoint(IGeometry geometry) => Draw(nameof(DrawPoint), geometry);
        public void DrawMultipoint(IGeometry geometry) => Draw(nameof(DrawMultipoint), geometry);
        public void DrawPolyline(IGeometry geometry) => Draw(nameof(DrawPolyline), geometry);
        public void DrawPolygon(IGeometry geometry) => Draw(nameof(DrawPolygon), geometry);

        void Draw(string method, IGeometry geometry)
        {
            Draws.Add((method, geometry, symbol.ROP2));
            Console.WriteLine($"{method} {geometry.GeometryType} in {geometry.SpatialReference.FactoryCode} with {symbol.ROP2}");
        }
    }
}
