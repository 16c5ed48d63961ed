/*
 * Exposes, per user level, whether each view and operation is available, as string properties
 * shown in a property grid. These properties are backed by a view map keyed by ViewType and an
 * operation map keyed by integer command IDs. Setters turn the displayed string into a flag with
 * AvailabilityConverter.IsAvailable, and getters turn it back with GetAvailableValueString.
 * readSettings fills both maps from the access controller for myUserLevel. writeSettings pushes
 * the maps back and can then store the main frame layout through the preferences controller.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;

using GALDELIO.Core.UI.Common;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
	//--------------- CLASS DEFINITION --------------
	
	public class SettingsUserLevels : SettingsObjectBase
	{

		/// <summary>
		/// The getter reports only the View3D entry. The setter copies the same flag to
		/// View3DOptions and to the full-screen, restore and zoom commands, so after a write all
		/// five entries match. readSettings can still load them with differing values, and the
		/// getter will not show that.
		/// </summary>
		[LocalizedCategoryAttribute("CAT_AVAILABLE_VIEWS",    "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_3D_VIEW_NAME",     "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_3D_VIEW_DESCR",    "GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string View3D
		{
			get { return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.View3D]); }
			set
			{
				myViewsAvailability[ViewType.View3D] = AvailabilityConverter.IsAvailable(value);
				myViewsAvailability[ViewType.View3DOptions] = myViewsAvailability[ViewType.View3D];
				myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.ViewFullScreen] = myViewsAvailability[ViewType.View3D];
				myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.ViewRestore]    = myViewsAvailability[ViewType.View3D];
				myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.ViewZoom]       = myViewsAvailability[ViewType.View3D];
			}
		}
			
		/// <summary>
		/// Writing the message view also sets the find-next and find-previous commands to the same
		/// flag; the getter reads only the view entry.
		/// </summary>
		[LocalizedCategoryAttribute("CAT_AVAILABLE_VIEWS",       "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_MESSAGE_VIEW_NAME",   "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_MESSAGE_VIEW_DESCR",  "GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string MessageView
		{
			get { return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.MessageView]); }
			set
			{
				myViewsAvailability[ViewType.MessageView] = AvailabilityConverter.IsAvailable(value);

				myOperationsAvailability[(int) GALDELIO.Core.UI.MessageViewCommands.EditFindNext]    = myViewsAvailability[ViewType.MessageView];
				myOperationsAvailability[(int) GALDELIO.Core.UI.MessageViewCommands.EditFindPrev]    = myViewsAvailability[ViewType.MessageView];
			}
		}

		/// <summary>
		/// Unlike the other view properties, this setter changes only its own entry and touches no
		/// commands.
		/// </summary>
		[LocalizedCategoryAttribute("CAT_AVAILABLE_VIEWS",       "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_PROPERTY_VIEW_NAME",  "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_PROPERTY_VIEW_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string PropertyView
		{
			get { return AvailabilityConverter.GetAvailableValueString(myViewsAvailability[ViewType.PropertyView]); }
			set { myViewsAvailability[ViewType.PropertyView] = AvailabilityConverter.IsAvailable(value); }
		}

		/// <summary>
		/// Operation keys are enum values cast to int, so ComponentCommands and MessageViewCommands
		/// share one integer key space in myOperationsAvailability. Two commands with the same
		/// numeric value would land on the same entry.
		/// </summary>
		[LocalizedCategoryAttribute("CAT_AVAILABLE_OPERATIONS",  "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_IMPORT_NAME",         "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_IMPORT_DESCR",        "GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Import
		{
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Import]); }
			set { myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Import] = AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedCategoryAttribute("CAT_AVAILABLE_OPERATIONS",  "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_EXPORT_NAME",         "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_EXPORT_DESCR",        "GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Export
		{
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Export]); }
			set { myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Export] = AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedCategoryAttribute("CAT_AVAILABLE_OPERATIONS",  "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_DELETE_OBJECTS_NAME", "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_DELETE_OBJECTS_DESCR","GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Delete
		{
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Delete]); }
			set { myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Delete] = AvailabilityConverter.IsAvailable(value); }
		}

		[LocalizedCategoryAttribute("CAT_AVAILABLE_OPERATIONS",    "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_TOOL_LIBRARY_NAME",     "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_TOOL_LIBRARY_DESCR",    "GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string ToolLib
		{
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.ToolLibraryShow]); }
			set { myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.ToolLibraryShow] = AvailabilityConverter.IsAvailable(value); }
		}
		
		[LocalizedCategoryAttribute("CAT_AVAILABLE_OPERATIONS",      "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_PROFILER_VIEW_NAME",      "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_PROFILER_VIEW_DESCR",     "GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Profiler
		{
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.ShowProfiler]); }
			set { myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.ShowProfiler] = AvailabilityConverter.IsAvailable(value); }
		}
		
		/// <summary>
		/// The property reads the Undo entry. Writing it sets Redo to the same flag, so Undo and
		/// Redo are switched together from here.
		/// </summary>
		[LocalizedCategoryAttribute("CAT_AVAILABLE_OPERATIONS", "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_UNDO_REDO_NAME",     "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_UNDO_REDO_DESCR",    "GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string UndoRedo
		{
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Undo]); }
			set
			{
				myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Undo] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Redo] = myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Undo];
			}
		}

		/// <summary>
		/// Each write copies the printing flag onto PrintingPreview and PrintSetup, so the three
		/// operations are switched together.
		/// </summary>
		[LocalizedCategoryAttribute("CAT_AVAILABLE_OPERATIONS",      "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_PRINTING_NAME",           "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_PRINTING_DESCR",          "GALDELIO.Core.UI.SettingsUserLevels")]
		[TypeConverter(typeof(AvailabilityConverter))]
		public string Printing
		{
			get { return AvailabilityConverter.GetAvailableValueString(myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Printing]); }
			set
			{
				myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Printing] = AvailabilityConverter.IsAvailable(value);
				myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.PrintingPreview] = myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Printing];
				myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.PrintSetup]       = myOperationsAvailability[(int) GALDELIO.Core.OCC.ComponentCommands.Printing];
			}
		}

		/// <summary>
		/// This is a plain bool with no converter, tied to neither availability map. writeSettings
		/// checks it to decide whether to store the current layout.
		/// </summary>
		[LocalizedCategoryAttribute   ("CAT_VARIOUS",                  "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDisplayNameAttribute("PR_SAVE_DEFAULT_LAYOUT_NAME",  "GALDELIO.Core.UI.SettingsUserLevels")]
		[LocalizedDescriptionAttribute("PR_SAVE_DEFAULT_LAYOUT_DESCR", "GALDELIO.Core.UI.SettingsUserLevels")]
		public bool SaveDefaultLayout
		{
			get { return m_SaveDefaultLayout; }
			set { m_SaveDefaultLayout = value; }
		}

		//########################## METHODS ######################
		protected override void readSettings (PreferencesController thePreferencesController)
		{
			// The cast expects an AccessController. A null result is tolerated and leaves both
			// maps as they were.
			AccessController anAccessController = (AccessController) UILogicController.AccessController;

			// The keys are copied into a list first, so the loop can assign into
			// myViewsAvailability without enumerating that map's own key collection while it
			// changes. Only keys already present are refreshed, and none are added.
			List<ViewType> aViewList = new List<ViewType>(myViewsAvailability.Keys);

			foreach (ViewType aView in aViewList)
			{
				if (anAccessController != null)
				{
					myViewsAvailability[aView] = anAccessController.IsViewValid(aView, myUserLevel);
				}
			}
			
			List<int> anOperationList = new List<int>(myOperationsAvailability.Keys);

			foreach (int anOperation in anOperationList)
			{
				if (anAccessController != null)
				{
					// Each operation ID already in the map gets the access controller's answer for
					// myUserLevel. IDs the controller knows but the map lacks are not read here.
					myOperationsAvailability[anOperation] = anAccessController.IsOperationValid(anOperation, myUserLevel);
				}
			}

			m_SaveDefaultLayout = false; // Never save when keeping default ;-)

		}// readSettings

		protected override void writeSettings (PreferencesController thePreferencesController)
		{
			AccessController anAccessController =  (AccessController) UILogicController.AccessController;

			// Without an access controller nothing is written back, but the layout step below
			// still runs.
			if (anAccessController != null)
			{
				// This walks every ViewType value rather than the map's keys, so each view gets an
				// explicit setting. Views missing from the map are written as valid for this user
				// level.
				var eList = Enum.GetValues(typeof(ViewType)).GetEnumerator();
				while (eList.MoveNext())
				{
					var it          = (ViewType) eList.Current;

					if (myViewsAvailability.ContainsKey(it))
					{
						anAccessController.SetViewValid(it, myViewsAvailability[it], myUserLevel);
					}
					else
					{
						anAccessController.SetViewValid(it, true, myUserLevel);
					}
				}

				// IDs come from the operation stack's full list, not from the map. For example, an
				// ID the map holds as false is stored as invalid, while an ID absent from the map
				// is stored as valid.
				foreach (var anOperation in ((OperationStack) UILogicController.OperationStack).GetAllOperationIDs())
				{
					if (myOperationsAvailability.ContainsKey(anOperation))
					{
						anAccessController.SetOperationValid(anOperation, myOperationsAvailability[anOperation], myUserLevel);
					}
					else
					{
						anAccessController.SetOperationValid(anOperation, true, myUserLevel);
					}
				}
			}

			// The layout is saved only when a preferences controller is given and
			// SaveDefaultLayout is true. Because readSettings resets the flag, it must be turned
			// on again after each read for a save to happen.
			if (thePreferencesController != null)
			{

				if (m_SaveDefaultLayout)
				{
					// The main frame is cast to FormMainFrame to get its current layout string,
					// which is then stored under myUserLevel.
					string aLayoutValue = ((FormMainFrame)UILogicController.MainFrame).GetLayout();

					thePreferencesController.SetValue(myUserLevel, 24, aLayoutValue);
				}
			}

		}// writeSettings
	}
}
