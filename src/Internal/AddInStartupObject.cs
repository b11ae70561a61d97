#pragma warning disable 1591

namespace ShapeUp.Internal
{
  using ESRI.ArcGIS.Desktop.AddIns;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;

  /// <summary>
  /// A class for looking up Add-In id strings declared in the Config.esriaddinx file.
  /// </summary>
  /// <remarks> Add any missing ArcGIS assembly references: right-click Project > Add > Reference... > .NET or COM tabs > component name > OK. To avoid
  /// overriding the Add-In manager, do not call base class methods of this class. Please refer to the ArcGIS Snippets for more sample
  /// Add-In code snippets. Learn more about programming Add-Ins by following the link to the ArcGIS Add-In community found in the
  /// Config.esriaddinx file.</remarks>
  [DebuggerNonUserCode]
  [StartupObject()]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public sealed class AddInStartupObject : AddInEntryPoint
  {
    /// <summary>
    /// Identify the singleton instance of AddInStartupObject to store references to multiple hooks.
    /// </summary>
#pragma warning disable 0649
    private static AddInStartupObject _sAddInHostManager;
#pragma warning restore 0649
    /// <summary>
    /// Stores the singleton instance's reference to other hooks, so that it doesn't have to probe for the hooks that are automatically initialized by ArcGIS Add-In framework.
    /// </summary>
    private List<object> m_addinHooks;

    /// <summary>
    /// Initializes an add-in singleton startup object. This will be called first by ArcGIS Add-In framework automatically, the first time
    /// an add-in is loaded.
    /// </summary>
    /// <remarks> Avoid using base class methods Register() and UnRegister() to avoid overriding the ArcGIS Configuration file's Add-In
    /// management.</remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public AddInStartupObject()        
    {
    }

    /// <summary>
    /// This method is called by ArcGIS Add-In framework to initialize the singleton object representing this add-in with hook references.
    /// If none exist, then the add-in is being activated and the startup object is initialized. Otherwise, only the reference to the extension
    /// that was accessed in the ArcGIS Add-In framework has been added to the collection of object references that the
    /// singleton add-in hosting object has.
    /// </summary>
    /// <param name="hook"> -  A variant containing a reference to the extension
    /// that was accessed in the ArcGIS Add-In and then created.</param>
#pragma warning restore 1591
    /// <returns> true indicates that ArcGIS Add-In framework should create a new instance of the startup add-in singleton with the hook reference.
    /// false indicates the singleton add-in startup object has already been created in the AddInApplicationHost, and that the hook reference
    /// being passed in should simply be added to the AddIn object list.</returns>
    [DebuggerNonUserCode()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override bool Initialize(object hook)
    {
        // Only the first call creates the singleton; later calls with other hooks are added to
        // that singleton's list, not to this instance's list.
        bool bInitialize = _sAddInHostManager == null;
        if (bInitialize)
        {
            _sAddInHostManager = this;
            m_addinHooks = new List<object>();
            // The first hook is always stored, so GetHook can find it before any other hook
            // arrives.
            m_addinHooks.Add(hook);
        }
        else if (!_sAddInHostManager.m_addinHooks.Contains(hook))
            _sAddInHostManager.m_addinHooks.Add(hook);

        // True only for the first call, telling the framework to keep this instance as the startup
        // object.
        return bInitialize;
    }
    /// <summary>
    /// Clean up
    /// </summary>
#pragma warning disable 1591
    [DebuggerNonUserCode()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void Shutdown()
    {
      // Clearing the static lets a later Initialize start a fresh singleton with an empty hook
      // list.
      _sAddInHostManager = null;
      m_addinHooks = null;
    }

    /// <summary>
    /// This method searches the collection of hooks for an object in the collection with a (type to be determined) class.
    /// </summary>
    /// <typeparam name="T">The expected class of the add-in</typeparam>
    /// <returns>A reference to an instantiated object, expecting that the object reference is valid.</returns>
#pragma warning restore 1591
    [DebuggerNonUserCode()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static T GetHook<T>() where T : class
    {
      // Returns null before Initialize or after Shutdown, so callers such as ArcMap.Application
      // must tolerate null.
      if (_sAddInHostManager != null)
      {
        // The first hook in insertion order that is a T wins; later hooks of the same type are
        // never returned.
        foreach (object hook in _sAddInHostManager.m_addinHooks)
        {
          if (hook is T)
            return hook as T;
        }
      }

      return null;
    }

    /// <summary>
    /// Returns the singleton startup object.
    /// </summary>
    /// <returns></returns>
    public static AddInStartupObject GetThis()
    {
      return _sAddInHostManager;
    }
  }

}
