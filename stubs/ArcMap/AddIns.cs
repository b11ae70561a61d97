// Stand-in for the ArcGIS Desktop add-in framework (ESRI.ArcGIS.Desktop.AddIns): the base classes that
// ShapeUp derives from, each with the plain public call by which the host drives it.
using System;

namespace ESRI.ArcGIS.Desktop.AddIns
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute { }

    public abstract class AddInEntryPoint
    {
        protected virtual bool Initialize(object hook) => true;
        protected virtual void Shutdown() { }
        public bool Load(object hook) => Initialize(hook);
        public void Unload() => Shutdown();
    }

    public abstract class Button
    {
        public bool Enabled { get; set; } = true;
        protected virtual void OnClick() { }
        protected virtual void OnUpdate() { }
        public void Click() => OnClick();
        public void Update() => OnUpdate();
    }

    public abstract class DockableWindow : IDisposable
    {
        public object Hook { get; set; }
        protected virtual IntPtr OnCreateChild() => IntPtr.Zero;
        protected virtual void Dispose(bool disposing) { }
        public IntPtr CreateChild() => OnCreateChild();
        public void Dispose() => Dispose(true);
    }
}
