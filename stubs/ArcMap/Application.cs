// Stand-in for ArcGIS Desktop's system, framework and ArcMap UI libraries (ESRI.ArcGIS.esriSystem,
// ESRI.ArcGIS.Framework, ESRI.ArcGIS.ArcMapUI): the application object, its document and the dockable
// window manager, with only the members that ShapeUp calls.
using System.Collections.Generic;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.esriSystem
{
    public interface UID { object Value { get; set; } }
    public class UIDClass : UID { public object Value { get; set; } }
}

namespace ESRI.ArcGIS.Framework
{
    public interface IApplication { object Document { get; } }
    public interface IDockableWindow { bool IsVisible(); void Show(bool show); }
    public interface IDockableWindowManager { IDockableWindow GetDockableWindow(UID id); }

    public class ApplicationClass : IApplication, IMxApplication, IDockableWindowManager
    {
        public ApplicationClass(MxDocumentClass document) { Document = document; }
        public object Document { get; }
        public readonly Dictionary<string, IDockableWindow> DockableWindows = new Dictionary<string, IDockableWindow>();
        public IDockableWindow GetDockableWindow(UID id) => DockableWindows[(string)id.Value];
    }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    public interface IMxApplication { }
    public interface IDocumentInfo { }
    public interface IDocumentEvents_Event { }
    public interface IMxDocument { IMaps Maps { get; } IMap FocusMap { get; } IActiveView ActiveView { get; } }

    // The first map has the focus and is the active view.
    public class MxDocumentClass : IMxDocument, IDocumentInfo
    {
        public readonly MapsClass MapList = new MapsClass();
        public IMaps Maps => MapList;
        public IMap FocusMap => MapList[0];
        public IActiveView ActiveView => MapList[0];
    }
}
