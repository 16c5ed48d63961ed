/*
 * Holds a group of general application preferences for a property grid: default precision, verbose
 * logging, tool library files, delete behaviour, popup levels and a print page limit. The
 * constructor sets defaults. readSettings then overwrites only the values the
 * PreferencesController reports as found, and writeSettings stores all of them. The two popup
 * levels are kept so that the without-view level is never below the popup level when set through
 * the properties. IsCriticalValuesChanged reports whether the verbose flag changed since the last
 * read. Choosing to save tools into the document makes the ToolLibraryFile property read-only.
 */
using System.Drawing.Design;
using System.ComponentModel;

using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Core.UI
{
	public class SettingsDiverse : SettingsObjectBase
	{
		#region mein Code

		#region Constants

		private const string THIS_NAMESPACE = "GALDELIO.Core.UI.SettingsDiverse";

		/// <summary>
		/// Null level passed to the controller for every value except the page limit, which is
		/// stored under PREFERENCE_PRINT_PATH.
		/// </summary>
		private const string LEVEL_ALL = null;
		private const string PREFERENCE_PRINT_PATH = "Print";

		/// <summary>
		/// Integer identifiers the controller uses to find each value; the two popup identifiers
		/// come from the Parameter enum.
		/// </summary>
		private const int PREF_PRINT_MAX_PAGES = 41;
		private const int PREF_DEFAULT_PRECISION = 48;
		private const int PREF_IS_VERBOSE = 49;
		private const int PREF_TOOL_LIBRARY_FILE = 50;
		private const int PREF_TOOL_INSTANCE_LIBRARY_FILE = 51;
		private const int PREF_SAVE_TOOLS_IN_CBF = 52;
		private const int PREF_SHOW_WARNING_MESSAGE_ON_DELETE = 54;
		private const int PREF_DELETE_WITH_SUB_OBJECTS = 55;
		private const int PREF_POPUP_LEVEL = (int)Parameter.PopupLevel;
		private const int PREF_POPUP_LEVEL_WITHOUT_VIEW = (int)Parameter.PopupLevelWithoutView;

		#endregion

		#region Member Variables

        private double m_DefaultPrecision;
        private bool m_IsVerbose;
        private string m_ToolLibraryFile;
        private string m_ToolInstanceLibraryFile;
        private bool m_SaveToolsInCBF;
        private bool m_ShowWarningOnDelete;
        private bool m_DeleteWithSubObjects;
        private int m_PopupLevel;
        private int m_PopupLevelWithoutView;
        private int myMaxPagesToPrint;

        /// <summary>
        /// Set by the IsVerbose setter and cleared at the end of readSettings, so loaded values
        /// never count as a change.
        /// </summary>
        private bool myIsCriticalValuesChanged;
		#endregion

		#region Properties

		[LocalizedCategory("CAT_TOOLPATH_GENERATION", THIS_NAMESPACE)]
        [LocalizedDisplayName("PR_DEFAULT_TOLERANCE_NAME", THIS_NAMESPACE)]
        [Precision(6)]
        [MeasureType(MeasureType.Length)]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [LocalizedDescription("PR_DEFAULT_TOLERANCE_DESCR", THIS_NAMESPACE)]
		public double DefaultPrecision
		{
			get { return m_DefaultPrecision; }
			set { m_DefaultPrecision = value; }
		}

		[LocalizedDescription("PR_VERBOSE_DESCR", THIS_NAMESPACE)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDisplayName("PR_VERBOSE_NAME", THIS_NAMESPACE)]
        [LocalizedCategory("CAT_LOGGING", THIS_NAMESPACE)]
		public bool IsVerbose
		{
			get { return m_IsVerbose; }
			set
			{
				// Reflects only the latest assignment. For example, from false, setting true gives
				// true; setting true again gives false, because that assignment changed nothing.
				myIsCriticalValuesChanged = value != m_IsVerbose;

				m_IsVerbose = value;
			}
		}

		[LocalizedCategory("CAT_TOOL_LIBRARY", THIS_NAMESPACE)]
        [LocalizedDisplayName("PR_STANDARD_TOOL_LIBRARY_FILE_NAME", THIS_NAMESPACE)]
        [LocalizedDescription("PR_STANDARD_TOOL_LIBRARY_FILE_DESCR", THIS_NAMESPACE)]
		public string ToolLibraryFile
		{
			get { return m_ToolLibraryFile; }
			set { m_ToolLibraryFile = value; }
		}

		[LocalizedCategory("CAT_TOOL_LIBRARY", THIS_NAMESPACE)]
        [LocalizedDisplayName("PR_TOOL_INSTANCE_LIBRARY_FILE_NAME", THIS_NAMESPACE)]
		[LocalizedDescription("PR_TOOL_INSTANCE_LIBRARY_FILE_DESCR", THIS_NAMESPACE)]
		public string ToolInstanceLibraryFile
		{
			get { return m_ToolInstanceLibraryFile; }
			set { m_ToolInstanceLibraryFile = value; }
		}

		[LocalizedCategory("CAT_TOOL_LIBRARY", THIS_NAMESPACE)]
        [LocalizedDisplayName("PR_WRITE_TOOLS_INTO_DOCUMENT_NAME", THIS_NAMESPACE)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDescription("PR_WRITE_TOOLS_INTO_DOCUMENT_DESCR", THIS_NAMESPACE)]
		public bool SaveToolsInCBF
		{
			get { return m_SaveToolsInCBF; }
			set
			{
				m_SaveToolsInCBF = value;

				// Toggles the read-only flag of the ToolLibraryFile property descriptor, so the
				// grid locks that field while this is true.
				GetPropertyAttribute("ToolLibraryFile").IsReadOnly = m_SaveToolsInCBF;
			}
		}
		
		[LocalizedCategory("CAT_COMMON", THIS_NAMESPACE)]
        [LocalizedDisplayName("PR_SHOW_WARNING_MESSAGE_ON_DELETE_NAME", THIS_NAMESPACE)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDescription("PR_SHOW_WARNING_MESSAGE_ON_DELETE_DESCR", THIS_NAMESPACE)]
		public bool ShowWarningOnDelete
		{
			get { return m_ShowWarningOnDelete; }
			set { m_ShowWarningOnDelete = value; }
		}

		[LocalizedCategory("CAT_COMMON", THIS_NAMESPACE)]
        [LocalizedDisplayName("PR_DELETE_WITH_SUB_OBJECTS_NAME", THIS_NAMESPACE)]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        [LocalizedDescription("PR_DELETE_WITH_SUB_OBJECTS_DESCR", THIS_NAMESPACE)]
		public bool DeleteWithSubObjects
		{
			get { return m_DeleteWithSubObjects; }
			set { m_DeleteWithSubObjects = value; }
		}

		[LocalizedDisplayName("PR_POPUP_LEVEL", THIS_NAMESPACE)]
        [TypeConverter(typeof(PopupLevelConverter))]
		[LocalizedCategory("CAT_COMMON", THIS_NAMESPACE)]
        [LocalizedDescription("PR_POPUP_LEVEL_DESCR", THIS_NAMESPACE)]
		public string PopupLevel
		{
			// The grid shows and edits the level as a string; PopupLevelConverter maps between
			// that string and the stored integer.
			get { return PopupLevelConverter.GetPopupLevelLevelString(m_PopupLevel); }
			set 
			{ 
				m_PopupLevel = PopupLevelConverter.GetPopupLevelLevel(value);

				// Raises the without-view level to match. For example, with both at 2, a string
				// that converts to 3 lifts m_PopupLevelWithoutView to 3 as well.
				if (m_PopupLevelWithoutView < m_PopupLevel)
					m_PopupLevelWithoutView = m_PopupLevel;
			}
		}

		[LocalizedCategory("CAT_COMMON", THIS_NAMESPACE)]
        [TypeConverter(typeof(PopupLevelConverter))]
		[LocalizedDisplayName("PR_POPUP_LEVEL_WITHOUT_VIEW", THIS_NAMESPACE)]
		[LocalizedDescription("PR_POPUP_LEVEL_WITHOUT_VIEW_DESCR", THIS_NAMESPACE)]
		public string PopupLevelWithoutView
		{
			get { return PopupLevelConverter.GetPopupLevelLevelString(m_PopupLevelWithoutView); }
			set 
			{
				m_PopupLevelWithoutView = PopupLevelConverter.GetPopupLevelLevel(value);

				// Clamps from the other side: with m_PopupLevel at 3, a value that converts to 1
				// is stored as 3.
				if (m_PopupLevelWithoutView < m_PopupLevel)
					m_PopupLevelWithoutView = m_PopupLevel;
			}
		}

		[LocalizedCategory("CAT_COMMON", THIS_NAMESPACE)]
        [LocalizedDescription("PR_MAX_COUNT_PAGES_TO_PRINT_DESCR", THIS_NAMESPACE)]
		[LocalizedDisplayName("PR_MAX_COUNT_PAGES_TO_PRINT", THIS_NAMESPACE)]
		public int MaxPagesToPrint
		{
			get { return myMaxPagesToPrint; }
			set
			{
				// Zero and negative values are ignored, so setting 0 leaves the default of 100 in
				// place.
				if ((value > 0) && (value != myMaxPagesToPrint))
					myMaxPagesToPrint = value;
			}
		}

		#endregion

		public SettingsDiverse(SettingsPanelController theTreePanelControll)
			: base(theTreePanelControll)
		{
			// Defaults that remain whenever the preferences lack a value.
			// m_ToolInstanceLibraryFile gets none here and stays null until read.
			m_DefaultPrecision = 0.0001;
			m_IsVerbose = false;
			m_ToolLibraryFile = string.Empty;
			m_SaveToolsInCBF = true;
			m_ShowWarningOnDelete = true;
			m_DeleteWithSubObjects = true;
			m_PopupLevel = 2;
			m_PopupLevelWithoutView = 2;
			myMaxPagesToPrint = 100;

			myIsCriticalValuesChanged = false;
		}

		/// <summary>
		/// Each value is applied only when IsValueFound reports it, so missing entries keep their
		/// current values.
		/// </summary>
		protected override void readSettings(PreferencesController thePreferencesController)
		{
			if (thePreferencesController != null)
			{
				if (thePreferencesController.IsValueFound(LEVEL_ALL,
					PREF_IS_VERBOSE))
					IsVerbose = thePreferencesController.GetBoolValue(LEVEL_ALL,
						PREF_IS_VERBOSE);

				if (thePreferencesController.IsValueFound(LEVEL_ALL,
					PREF_DEFAULT_PRECISION))
					DefaultPrecision = thePreferencesController.GetDoubleValue(
						LEVEL_ALL, PREF_DEFAULT_PRECISION);

				if (thePreferencesController.IsValueFound(LEVEL_ALL,
					PREF_TOOL_LIBRARY_FILE))
					ToolLibraryFile = thePreferencesController.GetStringValue(
						LEVEL_ALL, PREF_TOOL_LIBRARY_FILE);

				if (thePreferencesController.IsValueFound(LEVEL_ALL,
					PREF_TOOL_INSTANCE_LIBRARY_FILE))
					ToolInstanceLibraryFile = thePreferencesController.GetStringValue(
						LEVEL_ALL,
						PREF_TOOL_INSTANCE_LIBRARY_FILE);

				// Assigned to the field directly, so the setter's read-only switch on
				// ToolLibraryFile is not applied here.
				if (thePreferencesController.IsValueFound(LEVEL_ALL,
					PREF_SAVE_TOOLS_IN_CBF))
					m_SaveToolsInCBF = thePreferencesController.GetBoolValue(LEVEL_ALL,
						PREF_SAVE_TOOLS_IN_CBF);

				if (thePreferencesController.IsValueFound(LEVEL_ALL,
					PREF_SHOW_WARNING_MESSAGE_ON_DELETE))
					ShowWarningOnDelete = thePreferencesController.GetBoolValue(LEVEL_ALL,
						PREF_SHOW_WARNING_MESSAGE_ON_DELETE);

				if (thePreferencesController.IsValueFound(LEVEL_ALL,
					PREF_DELETE_WITH_SUB_OBJECTS))
					DeleteWithSubObjects = thePreferencesController.GetBoolValue(LEVEL_ALL,
						PREF_DELETE_WITH_SUB_OBJECTS);

				// The popup levels are also loaded into the fields directly, bypassing the
				// clamping done in the string setters.
				if (thePreferencesController.IsValueFound(LEVEL_ALL,
					PREF_POPUP_LEVEL))
					m_PopupLevel = thePreferencesController.GetIntegerValue(LEVEL_ALL,
						PREF_POPUP_LEVEL);

				if (thePreferencesController.IsValueFound(LEVEL_ALL,
					PREF_POPUP_LEVEL_WITHOUT_VIEW))
					m_PopupLevelWithoutView = thePreferencesController.GetIntegerValue(LEVEL_ALL,
						PREF_POPUP_LEVEL_WITHOUT_VIEW);

				if (thePreferencesController.IsValueFound(PREFERENCE_PRINT_PATH,
					PREF_PRINT_MAX_PAGES))
					MaxPagesToPrint = thePreferencesController.GetIntegerValue(
						PREFERENCE_PRINT_PATH,
						PREF_PRINT_MAX_PAGES);
			}

			// Clears the flag that the IsVerbose setter may have raised while loading, so a
			// freshly read state reports no critical change.
			myIsCriticalValuesChanged = false;
		}

		/// <summary>
		/// Writes every value, including ones never found at read time, so the constructor defaults
		/// are stored as well.
		/// </summary>
		protected override void writeSettings(PreferencesController thePreferencesController)
		{
			if (thePreferencesController != null)
			{
				thePreferencesController.SetValue(LEVEL_ALL,
					PREF_IS_VERBOSE, IsVerbose);
				thePreferencesController.SetValue(LEVEL_ALL,
					PREF_DEFAULT_PRECISION, DefaultPrecision);
				thePreferencesController.SetValue(LEVEL_ALL,
					PREF_TOOL_LIBRARY_FILE, ToolLibraryFile);
				thePreferencesController.SetValue(LEVEL_ALL,
					PREF_TOOL_INSTANCE_LIBRARY_FILE, ToolInstanceLibraryFile);
				thePreferencesController.SetValue(LEVEL_ALL,
					PREF_SAVE_TOOLS_IN_CBF, SaveToolsInCBF);
				thePreferencesController.SetValue(LEVEL_ALL,
					PREF_SHOW_WARNING_MESSAGE_ON_DELETE, ShowWarningOnDelete);
				thePreferencesController.SetValue(LEVEL_ALL,
					PREF_DELETE_WITH_SUB_OBJECTS, DeleteWithSubObjects);
				// Stores the integer fields rather than the string properties, matching how
				// readSettings loads them.
				thePreferencesController.SetValue(LEVEL_ALL,
					PREF_POPUP_LEVEL, m_PopupLevel);
				thePreferencesController.SetValue(LEVEL_ALL,
					PREF_POPUP_LEVEL_WITHOUT_VIEW, m_PopupLevelWithoutView);
				thePreferencesController.SetValue(PREFERENCE_PRINT_PATH,
					PREF_PRINT_MAX_PAGES, myMaxPagesToPrint);
			}
		}

		/// <summary>
		/// Only the verbose flag feeds this result; changes to the other settings do not set it.
		/// </summary>
		public override bool IsCriticalValuesChanged()
		{
			return myIsCriticalValuesChanged;
		}
		#endregion
	}
}
