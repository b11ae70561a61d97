/*
 * Holds constant add-in metadata and element IDs, plus the ArcMap helper that finds the host
 * application among the hooks collected by AddInStartupObject. ArcMap.Application takes the first
 * hook implementing IMxApplication and caches it. Document, ThisApplication and
 * DockableWindowManager are casts of that one object, so all of them return null until a matching
 * hook exists.
 */
using System;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using System.Runtime.InteropServices;

namespace ShapeUp
{
    /// <summary>
    /// Contains values from the Config.esriaddinx file.
    /// </summary>
    static class ThisAddIn
    {
        /// <summary>
        /// The add-in's name.
        /// </summary>
        internal static string Name
        {
            get { return "ShapeUp Add-In"; }
        }

        /// <summary>
        /// The add-in's ID.
        /// </summary>
        internal static string AddInID
        {
            get { return "{9c850a98-5b21-45f2-9a92-18ab86884bde}"; }
        }

        /// <summary>
        /// The add-in's company.
        /// </summary>
        internal static string Company
        {
            get { return "Zalroto Group"; }
        }


        /// <summary>
        /// The add-in's version.
        /// </summary>
        internal static string Version
        {
            get { return "1.0"; }
        }

        /// <summary>
        /// The add-in's description.
        /// </summary>
        internal static string Description
        {
            get { return "ShapeUp Add-In"; }
        }


        /// <summary>
        /// The add-in's author.
        /// </summary>
        internal static string Author
        {
            get { return "Zalroto Group"; }
        }

        /// <summary>
        /// The add-in's release date.
        /// </summary>
        internal static string Date
        {
            get { return "8/31/2012"; }
        }

        /// <summary>
        /// Extension method that wraps an ID string in a UID; for example,
        /// IDs.ShapeUp_Add_In_Window.ToUID() gives the UID that the dockable window manager looks
        /// up.
        /// </summary>
        internal static ESRI.ArcGIS.esriSystem.UID ToUID(this string id)
        {
            ESRI.ArcGIS.esriSystem.UID uid = new ESRI.ArcGIS.esriSystem.UIDClass();
            uid.Value = id;
            return uid;
        }

        #region Command Identifiers
        /// <summary>
        /// Contains the configured ArcGIS Elements items string identifiers.
        /// </summary>
        internal class IDs
        {
            /// <summary>
            /// Identifier of the button command for your add-in.
            /// </summary>
            internal static string ShapeUp_Add_In_Button
            {
                // This string must match the button's ID in the add-in configuration.
                get { return "Zalroto_Group_ShapeUp_Add_In_SMART_ShapeUp_Add_In_Button"; }
            }

            /// <summary>
            /// Identifier of the Dockable Window for your add-in.
            /// </summary>
            internal static string ShapeUp_Add_In_Window
            {
                // getWktWindow looks up the dockable window by this ID, so it must match the
                // window entry in the configuration.
                get { return "Zalroto_Group_ShapeUp_Add_In_SMART_ShapeUp_Add_In_Window"; }
            }

        }
        #endregion
    }

    internal static class ArcMap
    {
        /// <summary>
        /// Stays null, and the lookup is retried on each access, until a hook implementing
        /// IMxApplication has been registered.
        /// </summary>
        private static ESRI.ArcGIS.Framework.IApplication s_app = null;

        public static ESRI.ArcGIS.Framework.IApplication Application
        {
            get
            {
                // The as cast gives null if the found hook does not also implement IApplication,
                // in which case the lookup is tried again next time.
                if (s_app == null)
                    s_app = Internal.AddInStartupObject.GetHook<ESRI.ArcGIS.ArcMapUI.IMxApplication>() as ESRI.ArcGIS.Framework.IApplication;

                return s_app;
            }
        }

        public static ESRI.ArcGIS.ArcMapUI.IMxDocument Document
        {
            get
            {
                // Reads the Application getter twice; after the first successful lookup, both
                // reads return the cached object.
                if (Application != null)
                    return Application.Document as ESRI.ArcGIS.ArcMapUI.IMxDocument;

                return null;
            }
        }

        public static ESRI.ArcGIS.ArcMapUI.IMxApplication ThisApplication
        {
            get { return Application as ESRI.ArcGIS.ArcMapUI.IMxApplication; }
        }

        public static ESRI.ArcGIS.Framework.IDockableWindowManager DockableWindowManager
        {
            // Gives null if the application object does not implement the window manager
            // interface.
            get { return Application as ESRI.ArcGIS.Framework.IDockableWindowManager; }
        }


        private static ESRI.ArcGIS.ArcMapUI.IDocumentEvents_Event s_docEvent;
        public static ESRI.ArcGIS.ArcMapUI.IDocumentEvents_Event Events
        {
            get 
            {
                // Recomputed on every read, so it follows whichever document is current; the field
                // only keeps the last result.
                s_docEvent = Document as ESRI.ArcGIS.ArcMapUI.IDocumentEvents_Event;
                return s_docEvent;
            }
        }

    
    }
}
