/*
 * Keeps user preferences and the main window in step: it registers custom template files under
 * numbered preference keys, re-translates the UI after a language change, applies unit and
 * auto-save settings, restores the main frame's layout, dock state and status bar, and fills
 * recent-file menus from preference sections. Template entries share one counter value plus keys
 * built from a prefix and an index, so AddCustomTemplate and updateTemplates walk the same key
 * range. UpdateLanguage fans out to every UI piece that holds text, skipping any controller that
 * is null, and ends by refreshing template icons and the title.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using ResourceManager = ResourceStrings.ResourceManager;
namespace GALDELIO.Core.UI
{
	public abstract partial class UILogicController
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AddCustomTemplate(string theFileName, out string theKey)
		{
			// The out key is set before any return, so callers get an empty string only if the
			// method stops on an error.
			theKey = string.Empty;
			PreferencesController preferencesController = UILogicController.PreferencesController;
			int templateCount = 0;
			// A missing counter counts as zero templates, and a stored negative counter is clamped
			// to zero, so the loop and the new index never go below zero.
			if (preferencesController.IsValueFound(null, (int)Parameter.CUST_TEMPLATE_COUNT))
			{
				templateCount = preferencesController.GetIntegerValue(null, (int)Parameter.CUST_TEMPLATE_COUNT);
				if (templateCount < 0)
				{
					templateCount = 0;
				}
			}
			for (int i = 0; i < templateCount; i++)
			{
				string stringValue = PreferencesController.CustomTemplatesPrefix + i.ToString();
				if (preferencesController.IsValueFound(stringValue, (int)Parameter.INST_TEMPLATE_FILE))
				{
					string arg = preferencesController.GetStringValue(stringValue, (int)Parameter.INST_TEMPLATE_FILE);
					// string.Equals is ordinal and case-sensitive, so the same path in a different
					// letter case is added as a new template.
					if (string.Equals(arg, theFileName))
					{
						theKey = stringValue;
						// A duplicate is not added again: false tells the caller the file was
						// already registered, and theKey names the existing entry.
						return false;
					}
				}
			}
			// The new entry takes the next free index, e.g. with a counter of 2 the key is the
			// prefix plus "2" and the counter becomes 3.
			string newKey = PreferencesController.CustomTemplatesPrefix + templateCount.ToString();
			FileInfo fileInfo = new FileInfo(theFileName);
			string text = fileInfo.Name;
			if (fileInfo.Extension != null && fileInfo.Extension.Length > 0)
			{
				// Extension includes the dot, so "C:\t\Board.tpl" gives the display name "Board".
				text = text.Substring(0, text.Length - fileInfo.Extension.Length);
			}
			preferencesController.SetValue(newKey, (int)Parameter.INST_TEMPLATE_ICON, ResourceManager.GetResource(773, this));
			preferencesController.SetValue(newKey, (int)Parameter.INST_TEMPLATE_FILE, theFileName);
			preferencesController.SetValue(newKey, (int)Parameter.INST_TEMPLATE_NAME, text);
			theKey = newKey;
			// The counter is raised only after the entry's values are written.
			preferencesController.SetValue(null, (int)Parameter.CUST_TEMPLATE_COUNT, templateCount + 1);
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void updateTemplates()
		{
			PreferencesController preferencesController = UILogicController.PreferencesController;
			int templateCount = 0;
			if (preferencesController.IsValueFound(null, (int)Parameter.CUST_TEMPLATE_COUNT))
			{
				templateCount = preferencesController.GetIntegerValue(null, (int)Parameter.CUST_TEMPLATE_COUNT);
				if (templateCount < 0)
				{
					templateCount = 0;
				}
			}
			for (int i = 0; i < templateCount; i++)
			{
				string text = PreferencesController.CustomTemplatesPrefix + i.ToString();
				// Only entries that already have an icon value get the icon reset; entries without
				// one stay as they are.
				if (preferencesController.IsValueFound(text, (int)Parameter.INST_TEMPLATE_ICON))
				{
					preferencesController.SetValue(text, (int)Parameter.INST_TEMPLATE_ICON, ResourceManager.GetResource(775, this));
				}
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void UpdateLanguage()
		{
			// Native messages are pushed first, before the menus and windows rebuild their text.
			this.UpdateNativeMessages();
			MenuStripController menuStripController = UILogicController.MenuCustomizer;
			if (menuStripController != null)
			{
				menuStripController.UpdateMenuLanguage();
			}
			ToolStripController toolStripController = UILogicController.ToolStripCustomizer;
			if (toolStripController != null)
			{
				toolStripController.UpdateToolStripLanguage();
			}
			if (UILogicController.MainFrame != null)
			{
				UILogicController.MainFrame.UpdateLanguage();
				UILogicController.MainFrame.UpdateDockWindows();
			}
			PopupController popupController = UILogicController.PopupController;
			if (popupController != null)
			{
				popupController.TranslateMenuItem();
			}
			// The options and help operations are looked up by id and cast; if the lookup yields
			// another type, the cast gives null and that step is skipped.
			OperationSettings operationSettings = UILogicController.OperationStack.GetOperation((int)OperationID.Options) as OperationSettings;
			if (operationSettings != null)
			{
				operationSettings.TranslateOperationTtreeNodes();
			}
			if (UILogicController.MainFrame != null)
			{
				UILogicController.MainFrame.UpdateStatusBar();
			}
			if (this.myLayoutController != null)
			{
				this.myLayoutController.UpdateCustomLayoutsItems();
			}
			OperationHelp operationHelp = this.myOperationStack.GetOperation((int)OperationID.Help) as OperationHelp;
			if (operationHelp != null)
			{
				operationHelp.SwitchToCurrentLanguage();
			}
			if (UILogicController.MainFrame != null)
			{
				FormMainFrame.UpdateSandocToolTips(UILogicController.MainFrame);
			}
			// File filters, template icons and the title are rebuilt from scratch, so they pick up
			// the new language even when no window is open.
			FileFormatFilter.UpdateFileFilters();
			OperationDocument.UpdateFileFilters();
			this.updateTemplates();
			this.updateTitle();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateNativeMessages()
		{
			Dictionary<string, string> dictionary = GALDELIO.Core.Utility.TranslationController.GetNativeMessages();
			if (dictionary == null)
			{
				return;
			}
			foreach (KeyValuePair<string, string> current in dictionary)
			{
				// The first four characters of each key are dropped to form the id; a key shorter
				// than four characters throws here.
				string stringId = current.Key.ToString().Substring(4);
				OccDocument.UpdateNativeMessages(stringId, current.Value);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void updateUserUnits()
		{
			// When boolean preference 68 is set, the operating system's unit system wins;
			// otherwise integer preference 70 is cast straight to LengthUnits.
			if (this.myPrefController.GetBoolValue(null, 68))
			{
				UnitSystem.SetUserUnits(UnitSystem.GetOSUnitSystem());
				return;
			}
			LengthUnits lengthUnits = (LengthUnits)this.myPrefController.GetIntegerValue(null, 70);
			UnitSystem.SetUserUnits(lengthUnits);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateAutoSaveMode()
		{
			// With auto-save off, the timer stops and leftover auto-save files are removed.
			if (!this.myPrefController.GetBoolValue(null, 16))
			{
				this.myAutoSaveTimer.Enabled = false;
				this.DeleteAutoSaveFiles();
				return;
			}
			int interval = this.myPrefController.GetIntegerValue(null, 15);
			// The stored value is in minutes and Interval is in milliseconds, e.g. 5 becomes
			// 300000.
			interval *= 60000;
			this.myAutoSaveTimer.Interval = interval;
			// Enabled is set only when the timer is stopped, so a running timer gets the new
			// interval without being switched on again.
			if (!this.myAutoSaveTimer.Enabled)
			{
				this.myAutoSaveTimer.Enabled = true;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void setupMainFrame()
		{
			// The stored window geometry is restored before the layout, so the layout is applied
			// to a window that already has its size.
			this.restoreWindowPlacement();
			if (this.myPrefController.IsValueFound(null, 73))
			{
				CProStyleManager.DeserializeFormGeometries(this.myPrefController.GetStringValue(null, 73));
			}
			// The layout to use comes from preference 13 if it is stored; otherwise it is the
			// current layout name.
			string text = UICustomazationBase.CurrentLayoutName;
			if (UILogicController.PreferencesController.IsValueFound(null, 13))
			{
				text = UILogicController.PreferencesController.GetStringValue(null, 13);
			}
			bool isLayoutSet = this.myLayoutController.SetLayout(text);
			// Fallback order: stored name, then the current layout name (with a warning, only if
			// the stored name differed), then the application's default layout, then a final
			// warning if that also fails.
			if (!isLayoutSet && !string.Equals(text, UICustomazationBase.CurrentLayoutName))
			{
				CProMessageBox.ShowWarning(this.myLayoutController.ErrorMessage, ResourceManager.GetResource(777, this));
				text = UICustomazationBase.CurrentLayoutName;
				isLayoutSet = this.myLayoutController.SetLayout(text);
			}
			if (!isLayoutSet)
			{
				isLayoutSet = this.myLayoutController.SetLayout(this.myUiCustomizer.GetDefaultApplicationLayoutName());
			}
			if (!isLayoutSet)
			{
				CProMessageBox.ShowWarning(this.myLayoutController.ErrorMessage, ResourceManager.GetResource(778, this));
			}
			// The dock state from preference 12 is applied whether or not a layout was set.
			this.myMainFrame.SetDockState(this.myPrefController.GetStringValue(null, 12));
			// The status bar is visible unless preference 74 says otherwise, and this overrides
			// the visibility that restoreWindowPlacement set from its own preference.
			bool topMost = true;
			if (this.myPrefController.IsValueFound(null, 74))
			{
				topMost = this.myPrefController.GetBoolValue(null, 74);
			}
			this.myMainFrame.StatusBarVisible = topMost;
			ToolStripMenuItem reference = this.myUiMenuCustomizer.GetMenuItem(ResourceManager.GetResource(779, this));
			// The menu item's check mark is kept in step with the status bar visibility just
			// applied.
			if (reference != null && reference.DropDownItems[ResourceManager.GetResource(780, this)] != null)
			{
				(reference.DropDownItems[ResourceManager.GetResource(781, this)] as ToolStripMenuItem).Checked = topMost;
			}
		}
		/// <summary>
		/// Puts the main window where it was (the stored geometry) and shows or hides its status bar
		/// as it was.
		/// </summary>
		protected virtual void restoreWindowPlacement()
		{
			// Each value is applied only if it is stored, so a first run keeps the window's own
			// defaults.
			if (this.myPrefController.IsValueFound(null, (int)GALDELIO.Core.UI.Common.Parameter.LocSize))
			{
				this.myMainFrame.SetLocationSize(this.myPrefController.GetStringValue(null, (int)GALDELIO.Core.UI.Common.Parameter.LocSize));
			}
			if (this.myPrefController.IsValueFound(null, (int)GALDELIO.Core.UI.Common.Parameter.StatusBarVisible))
			{
				this.myMainFrame.StatusBarVisible = this.myPrefController.GetBoolValue(null, (int)GALDELIO.Core.UI.Common.Parameter.StatusBarVisible);
			}
		}

		/// <summary>
		/// Shows the application and the document in the title of the main window.
		/// </summary>
		protected virtual void updateTitle()
		{
			if (this.myMainFrame != null)
			{
				this.myMainFrame.UpdateMainFrameName();
			}
		}

		/// <summary>
		/// Writes the application and the document into the title of the main window.
		/// </summary>
		private void onMainFrameNameUpdating(object theSender, System.EventArgs theArgs)
		{
			// With an open document the document code builds the title; with none, only the
			// application name is shown.
			if (this.myDocument != null)
			{
				OperationDocument.SetDocumentNameToTitleBar();
			}
			else
			{
				this.myMainFrame.Text = this.GetApplicationName();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void registerGlobalParent(Form theParent)
		{
			CProMessageBox.RegisterGlobalParentForm(theParent);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DoAddRecentFilesItems()
		{
			// The section scope is passed by its enum member name, and GetSectionNames fills the
			// list.
			string theSection = Enum.GetName(typeof(ParameterScope), ParameterScope.UserOnly);
			List<string> list = new List<string>();
			GALDELIO.Core.IContracts.SettingsResult settingsResult = this.myPrefController.GetSectionNames(theSection, out list);
			bool isRecentFileAdded = false;
			if (settingsResult == GALDELIO.Core.IContracts.SettingsResult.OK && list != null && list.Count > 0)
			{
				foreach (string current in list)
				{
					// Only sections whose names start with the recent-files prefix and end in an
					// integer (the operation's id) are treated as recent-file entries.
					if (string.Compare(current, 0, PreferencesController.PCB_FILE_SECTION, 0, PreferencesController.PCB_FILE_SECTION.Length) == 0)
					{
						int operationId = -1;
						// The suffix must parse as an int, e.g. a section named with the prefix
						// followed by "12" adds items for operation 12; a non-numeric suffix is
						// skipped.
						if (int.TryParse(current.Substring(PreferencesController.PCB_FILE_SECTION.Length), out operationId))
						{
							this.addRecentFilesItems(operationId);
							isRecentFileAdded = true;
						}
					}
				}
				if (isRecentFileAdded)
				{
					// Transient values are synchronized once, and only if at least one recent-file
					// section was found.
					this.myPrefController.SynchronizeToTransientValues(false);
				}
			}
		}
	}
}
