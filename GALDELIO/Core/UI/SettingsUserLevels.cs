/*
 * Holds, for one user level, a true/false availability flag for each of a set of views and
 * operations, shown as string properties through AvailabilityConverter so a property grid can edit
 * them. The constructor seeds both dictionaries with every key the properties use, all set to
 * false, and readSettings then overwrites each seeded key from the access controller. Several
 * setters copy one edited value onto related keys, so one grid entry controls a group.
 * writeSettings pushes every view type and every operation ID on the operation stack back to the
 * access controller, marking anything not held here as available, and can also store the main
 * frame's layout under this user level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.FaultMonitor;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// stores user level settings about available menus and their visibility
    /// </summary>
    public class SettingsUserLevels : SettingsObjectBase
    {
        /// <summary>loaded settings with user level for current selection</summary>
        protected string myUserLevel;
        /// <summary>lists of operations which are available for the selected user level</summary>
        protected Dictionary<Int32, Boolean> myOperationsAvailability;
        /// <summary>list of availsible views for selected user level</summary>
        protected Dictionary<ViewType, Boolean> myViewsAvailability;

        #region available 3d view
        /// <summary>available 3d view</summary>
        [LocalizedCategory("CAT_AVAILABLE_VIEWS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_3D_VIEW_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_3D_VIEW_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String View3D
        {
            get
            {
                // Indexes the dictionary directly, so the key must already exist or a
                // KeyNotFoundException is thrown; the constructor seeds View3D for this reason.
                return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.View3D]);
            }
            set
            {
                // The 3D view flag is stored first and then copied, so the simulation results view
                // and the three validation operations always match it after this setter runs. None
                // of them has its own property, so they cannot be set apart from it here.
                myViewsAvailability[ViewType.View3D] = AvailabilityConverter.IsAvailable(value);
                myViewsAvailability[ViewType.ViewSimulationResults] = myViewsAvailability[ViewType.View3D];
                // Process, restore and clear validation are enabled or disabled together with the
                // 3D view. For example, setting View3D to the unavailable string leaves all five
                // keys false.
                myOperationsAvailability[OperationIDs.OPERATION_PROCESS_VALIDATION] = myViewsAvailability[ViewType.View3D];
                myOperationsAvailability[OperationIDs.OPERATION_RESTORE_VALIDATION] = myViewsAvailability[ViewType.View3D];
                myOperationsAvailability[OperationIDs.OPERATION_CLEAR_VALIDATION] = myViewsAvailability[ViewType.View3D];
            }
        }
        #endregion available 3d view

        #region available message view
        /// <summary>available message view</summary>
        [LocalizedCategory("CAT_AVAILABLE_VIEWS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_MESSAGE_VIEW_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_MESSAGE_VIEW_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String MessageView
        {
            get
            {
                return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.MessageView]);
            }
            set
            {
                // Both event log filtering operations follow the message view flag, so the grid
                // has no separate entries for them.
                myViewsAvailability[ViewType.MessageView] = AvailabilityConverter.IsAvailable(value);
                myOperationsAvailability[OperationIDs.OPERATION_EVENTLOGFILTERINGNORMAL] = myViewsAvailability[ViewType.MessageView];
                myOperationsAvailability[OperationIDs.OPERATION_EVENTLOGFILTERINGHIGH] = myViewsAvailability[ViewType.MessageView];
            }
        }
        #endregion available message view

        #region available property view
        /// <summary>available selection of propertys</summary>
        [LocalizedCategory("CAT_AVAILABLE_VIEWS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_PROPERTY_VIEW_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_PROPERTY_VIEW_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String PropertyView
        {
            get
            {
                return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.PropertyView]);
            }
            set
            {
                // Unlike the other view setters, this one changes only its own key.
                myViewsAvailability[ViewType.PropertyView] = AvailabilityConverter.IsAvailable(value);
            }
        }
        #endregion available property view

        #region available import operation
        /// <summary>available import operation</summary> 
        [LocalizedCategory("CAT_AVAILABLE_OPERATIONS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_IMPORT_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_IMPORT_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String Import
        {
            get
            {
                // Getters in this group read from myOperationsAvailability keyed by operation ID.
                // That ID must be among those seeded in the constructor, or the read throws.
                return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[OperationIDs.OPERATION_IMPORT]);
            }
            set
            {
                // The string from the grid is turned back into a bool by the same converter that
                // produced it in the getter.
                myOperationsAvailability[OperationIDs.OPERATION_IMPORT] = AvailabilityConverter.IsAvailable(value);
            }
        }
        #endregion available import operation

        #region available export operation
        /// <summary>available export operation</summary>
        [LocalizedCategory("CAT_AVAILABLE_OPERATIONS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_EXPORT_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_EXPORT_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String Export
        {
            get
            {
                return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[OperationIDs.OPERATION_EXPORT]);
            }
            set
            {
                myOperationsAvailability[OperationIDs.OPERATION_EXPORT] = AvailabilityConverter.IsAvailable(value);
            }
        }
        #endregion available export operation

        #region available delete operation
        /// <summary>available delete operation</summary>
        [LocalizedCategory("CAT_AVAILABLE_OPERATIONS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_DELETE_OBJECTS_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_DELETE_OBJECTS_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String Delete
        {
            get
            {
                return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[OperationIDs.OPERATION_DELETE]);
            }
            set
            {
                myOperationsAvailability[OperationIDs.OPERATION_DELETE] = AvailabilityConverter.IsAvailable(value);
            }
        }
        #endregion available delete operation

        #region available tool libary operation
        /// <summary>available tool libary operation</summary>
        [LocalizedCategory("CAT_AVAILABLE_OPERATIONS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_TOOL_LIBRARY_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_TOOL_LIBRARY_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String ToolLib
        {
            get
            {
                return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[OperationIDs.OPERATION_TOOLLIBEDITOR]);
            }
            set
            {
                myOperationsAvailability[OperationIDs.OPERATION_TOOLLIBEDITOR] = AvailabilityConverter.IsAvailable(value);
            }
        }
        #endregion available tool libary operation

        #region available profiler view
        /// <summary>available profiler operation</summary>
        [LocalizedCategory("CAT_AVAILABLE_OPERATIONS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_PROFILER_VIEW_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_PROFILER_VIEW_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String Profiler
        {
            get
            {
                return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[OperationIDs.OPERATION_LAUNCHPROFILER]);
            }
            set
            {
                myOperationsAvailability[OperationIDs.OPERATION_LAUNCHPROFILER] = AvailabilityConverter.IsAvailable(value);
            }
        }
        #endregion available profiler view

        #region available undo redo operation
        /// <summary>available undo redo operation</summary>
        [LocalizedCategory("CAT_AVAILABLE_OPERATIONS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_UNDO_REDO_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_UNDO_REDO_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String UndoRedo
        {
            get
            {
                return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[OperationIDs.OPERATION_UNDO]);
            }
            set
            {
                // Redo has no property of its own and always takes the same value as undo when
                // this setter runs.
                myOperationsAvailability[OperationIDs.OPERATION_UNDO] = AvailabilityConverter.IsAvailable(value);
                myOperationsAvailability[OperationIDs.OPERATION_REDO] = myOperationsAvailability[OperationIDs.OPERATION_UNDO];
            }
        }
        #endregion available undo redo operation

        #region available printing
        /// <summary>available printing</summary>
        [LocalizedCategory("CAT_AVAILABLE_OPERATIONS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_PRINTING_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [TypeConverter(typeof(AvailabilityConverter))]
        [LocalizedDescription("PR_PRINTING_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public String Printing
        {
            get
            {
                return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[OperationIDs.OPERATION_PRINT]);
            }
            set
            {
                // Print preview and print setup are tied to the print flag, so one grid entry
                // enables or disables all three.
                myOperationsAvailability[OperationIDs.OPERATION_PRINT] = AvailabilityConverter.IsAvailable(value);
                myOperationsAvailability[OperationIDs.OPERATION_PRINT_PREVIEW] = myOperationsAvailability[OperationIDs.OPERATION_PRINT];
                myOperationsAvailability[OperationIDs.OPERATION_PRINT_SETUP] = myOperationsAvailability[OperationIDs.OPERATION_PRINT];
            }
        }
        #endregion available printing

        #region save_default_layout
        /// <summary>
        /// automatically save the default layout when these settings are persisted
        /// </summary>
        private bool m_SaveDefaultLayout;
        /// <summary>
        /// get/set save default layout to true/false
        /// </summary>
        [LocalizedCategory("CAT_VARIOUS", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDisplayName("PR_SAVE_DEFAULT_LAYOUT_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
        [LocalizedDescription("PR_SAVE_DEFAULT_LAYOUT_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
        public bool SaveDefaultLayout
        {
            get
            {
                return m_SaveDefaultLayout;
            }
            set
            {
                // Only the field changes here; writeSettings checks it, and readSettings clears it
                // again.
                m_SaveDefaultLayout = value;
            }
        }
        #endregion save_default_layout

        /// <summary>constructor for settings</summary>
        /// <param name="theTreePanelControll">Controller for settings Panel</param> 
        /// <param name="theUserLevel">Current User level selection</param>
        public SettingsUserLevels(SettingsPanelController theTreePanelControll, String theUserLevel)
            : base(theTreePanelControll)
        {
            // The user level string is the key for every access check in readSettings and
            // writeSettings and for the stored default layout.
            myUserLevel = theUserLevel;
            // The dictionaries are created here and never replaced, so the key set fixed below is
            // the same one that readSettings refreshes and writeSettings stores.
            myOperationsAvailability = new Dictionary<Int32, Boolean>();
            myViewsAvailability = new Dictionary<ViewType, Boolean>();
            //List of available views
            myViewsAvailability[ViewType.View3D] = false;
            // Seeded even though no property exposes it directly; the View3D setter keeps it in
            // step with the 3D view.
            myViewsAvailability[ViewType.ViewSimulationResults] = false;
            myViewsAvailability[ViewType.MessageView] = false;
            myViewsAvailability[ViewType.PropertyView] = false;
            //List of availbale operations
            myOperationsAvailability[OperationIDs.OPERATION_IMPORT] = false;
            myOperationsAvailability[OperationIDs.OPERATION_EXPORT] = false;
            myOperationsAvailability[OperationIDs.OPERATION_DELETE] = false;
            myOperationsAvailability[OperationIDs.OPERATION_TOOLLIBEDITOR] = false;
            myOperationsAvailability[OperationIDs.OPERATION_LAUNCHPROFILER] = false;
            myOperationsAvailability[OperationIDs.OPERATION_UNDO] = false;
            // Redo and the validation, event log filtering and print preview/setup IDs below have
            // no property of their own; each is driven by a grouped setter.
            myOperationsAvailability[OperationIDs.OPERATION_REDO] = false;
            myOperationsAvailability[OperationIDs.OPERATION_PROCESS_VALIDATION] = false;
            myOperationsAvailability[OperationIDs.OPERATION_RESTORE_VALIDATION] = false;
            myOperationsAvailability[OperationIDs.OPERATION_CLEAR_VALIDATION] = false;
            myOperationsAvailability[OperationIDs.OPERATION_EVENTLOGFILTERINGNORMAL] = false;
            myOperationsAvailability[OperationIDs.OPERATION_EVENTLOGFILTERINGHIGH] = false;
            myOperationsAvailability[OperationIDs.OPERATION_PRINT] = false;
            myOperationsAvailability[OperationIDs.OPERATION_PRINT_PREVIEW] = false;
            myOperationsAvailability[OperationIDs.OPERATION_PRINT_SETUP] = false;

            // Starts off, so a layout is saved only after the flag is explicitly set to true.
            m_SaveDefaultLayout = false;
        }

        /// <summary>
        /// Read availability settings of the user level
        /// </summary>
        /// <param name="thePreferencesController">Controller of user settings</param>
        protected override void readSettings(PreferencesController thePreferencesController)
        {
            // When no access controller is present, both dictionaries keep their previous values
            // (all false after construction), but the layout flag below is still reset.
            AccessController access = UILogicController.AccessController;
            if (access != null)
            {
                // views
                List<ViewType> viewsList = new List<ViewType>(myViewsAvailability.Keys);
                foreach (ViewType theView in viewsList)
                {
                    // Only keys already in the dictionary are refreshed, so reading never adds
                    // views; each flag becomes whatever the access controller reports for this
                    // user level.
                    myViewsAvailability[theView] = access.IsViewValid(theView, myUserLevel);
                }

                // operations
                List<Int32> opList = new List<Int32>(myOperationsAvailability.Keys);
                // As with views, the key set stays the one fixed in the constructor; operations
                // the access controller knows about but that are not seeded here are ignored on
                // read.
                foreach (int op in opList)
                {
                    myOperationsAvailability[op] = access.IsOperationValid(op, myUserLevel);
                }
            }

            // The layout flag is not kept between loads. Each read turns it off, so the layout is
            // saved only when the flag is turned on again before the next write.
            m_SaveDefaultLayout = false;
        }

        /// <summary>
        /// Stores Availability settings and, if requested, the default layout
        /// </summary>
        /// <param name="thePreferencesController">Controller of user setting save</param>
        protected override void writeSettings(PreferencesController thePreferencesController)
        {
            // Nothing is written to the access controller when it is absent, but the layout step
            // below still runs.
            AccessController accessController = UILogicController.AccessController;
            if (accessController != null)
            {
                // views
                Array available = Enum.GetValues(typeof(ViewType));
                foreach (ViewType view in available)
                {
                    if (myViewsAvailability.ContainsKey(view))
                    {
                        // A view held in the dictionary is written with its edited flag for this
                        // user level.
                        accessController.SetViewValid(view, myViewsAvailability[view], myUserLevel);
                    }
                    else
                    {
                        // A ViewType member with no key here is written as available. Views not
                        // managed by this settings object are therefore never hidden for the user
                        // level when it is saved.
                        accessController.SetViewValid(view, true, myUserLevel);
                    }
                }

                // operations
                foreach (Int32 op in UILogicController.OperationStack.GetAllOperationIDs())
                {
                    if (myOperationsAvailability.ContainsKey(op))
                    {
                        // An operation held here is stored with its edited flag. For example, if
                        // Import was set unavailable in the grid, OPERATION_IMPORT is written as
                        // false for myUserLevel.
                        accessController.SetOperationValid(op, myOperationsAvailability[op], myUserLevel);
                    }
                    else
                    {
                        // Any operation ID on the stack that this class does not manage is written
                        // as available, matching the view loop above.
                        accessController.SetOperationValid(op, true, myUserLevel);
                    }
                }
            }

            // layout
            if (thePreferencesController != null)
            {
                // The layout is stored only when a preferences controller was supplied and the
                // flag is set. Otherwise any previously stored default layout for this level is
                // left unchanged.
                if (m_SaveDefaultLayout)
                {
                    // Captures the main frame's current layout at save time, not a layout
                    // remembered when the settings were opened.
                    string layout = UILogicController.MainFrame.GetLayout();
                    // Stored under the user level and the default layout key, so each user level
                    // keeps its own default layout.
                    thePreferencesController.SetValue(myUserLevel, PreferenceKeys.USERLEVEL_DEFAULT_LAYOUT, layout);
                }
            }
        }
    }
}
