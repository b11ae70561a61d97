// Stand-in for ArcGIS Desktop's geodatabase and mapping libraries (ESRI.ArcGIS.Geodatabase, ESRI.ArcGIS.Carto):
// only the types and members that ShapeUp calls, over in-memory maps, layers and feature classes.
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public interface IEnumIDs { int Next(); }
    public interface ISelectionSet { IEnumIDs IDs { get; } }
    public interface IFields { int FindField(string name); }
    public interface IFeature { IFields Fields { get; } IGeometry ShapeCopy { get; } object get_Value(int index); }
    public interface IFeatureClass { string OIDFieldName { get; } IFeature GetFeature(int id); }

    public class SelectionSetClass : ISelectionSet
    {
        public readonly SortedSet<int> Selected = new SortedSet<int>();
        public IEnumIDs IDs => new EnumIDs(Selected.ToList());

        // Ends with -1 once every ID has been handed out.
        class EnumIDs : IEnumIDs
        {
            readonly IEnumerator<int> ids;
            public EnumIDs(IEnumerable<int> ids) { this.ids = ids.GetEnumerator(); }
            public int Next() => ids.MoveNext() ? ids.Current : -1;
        }
    }

    public class FeatureClassClass : IFeatureClass
    {
        public readonly SortedDictionary<int, GeometryClass> Shapes = new SortedDictionary<int, GeometryClass>();
        /// <summary>
        /// Fixed to OBJECTID in this stub, whereas a real feature class reports the name of its own
        /// object ID field, which is FID for a shapefile.
        /// </summary>
        public string OIDFieldName => "OBJECTID";
        public IFeature GetFeature(int id) => new Feature(id, Shapes[id]);

        // Fields OBJECTID and SHAPE, in that order.
        class Feature : IFeature, IFields
        {
            readonly object[] values;
            public Feature(int id, GeometryClass shape) { values = new object[] { id, shape }; }
            public IFields Fields => this;
            public int FindField(string name) => System.Array.IndexOf(new[] { "OBJECTID", "SHAPE" }, name);
            public object get_Value(int index) => values[index];
            public IGeometry ShapeCopy => ((GeometryClass)values[1]).Copy();
        }
    }
}

namespace ESRI.ArcGIS.Carto
{
    public delegate void IActiveViewEvents_SelectionChangedEventHandler();
    public interface IActiveViewEvents_Event { event IActiveViewEvents_SelectionChangedEventHandler SelectionChanged; }
    public interface IActiveView { IDisplay ScreenDisplay { get; } void Refresh(); }
    public interface ILayer { }
    public interface IFeatureLayer : ILayer { IFeatureClass FeatureClass { get; } }
    public interface IFeatureSelection { ISelectionSet SelectionSet { get; } }
    public interface IEnumLayer { void Reset(); ILayer Next(); }
    public interface IMap { IEnumLayer get_Layers(UID layerFilter, bool recursive); ISpatialReference SpatialReference { get; } }
    public interface IMaps { int Count { get; } IMap get_Item(int index); }

    public class FeatureLayerClass : IFeatureLayer, IFeatureSelection
    {
        public string Name { get; set; }
        public readonly FeatureClassClass Features = new FeatureClassClass();
        public readonly SelectionSetClass Selection = new SelectionSetClass();
        public IFeatureClass FeatureClass => Features;
        public ISelectionSet SelectionSet => Selection;
    }

    // A map is its own active view, as in data view.
    public class MapClass : IMap, IActiveView, IActiveViewEvents_Event
    {
        public string Name { get; set; }
        public ISpatialReference SpatialReference { get; set; }
        public readonly List<FeatureLayerClass> Layers = new List<FeatureLayerClass>();
        public IDisplay ScreenDisplay { get; } = new ScreenDisplayClass();
        public event IActiveViewEvents_SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// This stub only writes a line to the console, whereas ArcMap's IActiveView.Refresh
        /// redraws the view.
        /// </summary>
        public void Refresh() => System.Console.WriteLine($"Refresh {Name}");
        public void OnSelectionChanged() => SelectionChanged?.Invoke();

        // The filter and recursion are not looked at: a map here holds feature layers only, with no groups.
        public IEnumLayer get_Layers(UID layerFilter, bool recursive) => new EnumLayer(Layers);

        class EnumLayer : IEnumLayer
        {
            readonly List<FeatureLayerClass> layers;
            int next;
            public EnumLayer(List<FeatureLayerClass> layers) { this.layers = layers; }
            public void Reset() => next = 0;
            public ILayer Next() => next < layers.Count ? layers[next++] : null;
        }
    }

    public class MapsClass : List<MapClass>, IMaps
    {
        public IMap get_Item(int index) => this[index];
    }
}
