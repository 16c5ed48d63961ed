using System;
using System.Collections.Generic;

using GALDELIO.Core.UI.Common;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using System.Collections;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Interface for layout controlling.
	/// </summary>
	public class LayoutController
	{
		/// <summary>
		/// Raised after a layout has been replaced.
		/// </summary>
		public event EventHandler LayoutReplaced;

		/// <summary>
		/// This will disable writing the modified event into the custom layout until it is enabled again.
		/// </summary>
		private bool myLayoutModifiedEventHandlerEnabled;

		/// <summary>
		/// Get the message的error.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				return myErrorMessage;
			}
		}

		/// <summary>
		/// Erorr message or an empty string, if OK.
		/// </summary>
		private string myErrorMessage;

		/// <summary>
		/// Class constructor.
		/// </summary>
		public LayoutController()
		{
			myLayoutModifiedEventHandlerEnabled = true;
			myErrorMessage = string.Empty;
		}

		/// <summary>
		/// Sets a new layout.
		/// </summary>
		/// <param name="theLayoutKey">The key of the layout in user-settings.</param>
		/// <returns>Success.</returns>
		public bool SetLayout(string theLayoutKey)
		{
			if (!UILogicController.MenuCustomizer.Load(theLayoutKey))
			{
				myErrorMessage = UILogicController.MenuCustomizer.ErrorMessage;
				return false;
			}

			UILogicController.MenuCustomizer.UpdateMenuLayout();

			// Cleared first so view items from the previous layout do not remain next to those of
			// the newly loaded menu.
			UILogicController.MainFrame.ClearViewMenuItems();

			IList<ToolStripMenuItem> aMenuItems =
				UILogicController.MenuCustomizer.GetMenuItems(IsViewItem);

			foreach (ToolStripMenuItem aMenuItem in aMenuItems)
			{
				int anOperation;
				int anOperationsMode;

				// The tracked ID is split into an operation and a mode; for ShowView items the
				// mode is the ViewType that the item shows.
				OperationTracker.GetOperationPlusModeID(
					UILogicController.OperationTracker.GetOperationIDForObject(aMenuItem),
					out anOperation,
					out anOperationsMode);

				if (anOperation == (int)OperationID.SHOW_VIEWDIALOG)
				{
					UILogicController.MainFrame.AddViewMenuItem((ViewType)anOperationsMode, aMenuItem);
				}
			}

			UILogicController.Instance.DoAddRecentFilesItems();

			// apply all of the toolstrips of the current custom layout
			if (!UILogicController.ToolStripCustomizer.Load(theLayoutKey))
			{
				myErrorMessage = UILogicController.ToolStripCustomizer.ErrorMessage;
				return false;
			}

			UILogicController.ToolStripCustomizer.UpdateToolbarsLayout();

			// Toolstrips owned by views are added as secondary strips only after the main toolbar
			// layout is loaded; views that are not created are skipped.
			foreach (ViewType value in Enum.GetValues(typeof (ViewType)))
			{
				Control myControl = UILogicController.MainFrame.GetView(value);

				if (myControl == null)
				{
					continue;
				}

				if (myControl is IControlWithToolstrip)
				{
					UILogicController.ToolStripCustomizer.AddSecondaryToolStrip(
						(myControl as IControlWithToolstrip).Toolstrip);
				}
			}

			PreferencesController myPrefCtrl = UILogicController.PreferencesController;

			// Stored before UpdateCustomLayoutsItems, which reads this key back to mark the
			// current layout.
			myPrefCtrl.SetValue(
				null,
				(int)GALDELIO.Core.UI.Common.Parameter.LayoutName,
				theLayoutKey);

			UpdateCustomLayoutsItems();

			// Switched off before the main frame applies the layout string, because loading fires
			// one modified event and OnLayoutModified must not record it as a user change.
			myLayoutModifiedEventHandlerEnabled = false; // disable the event, since a loading operation of a layout will fire one modified event.

			string aLayoutString = UILogicController.UICustomizer.GetLayoutString(theLayoutKey);

			if (string.IsNullOrEmpty(aLayoutString))
			{
				myErrorMessage = TranslationController.format("ID_LAYOUT_NOT_FOUND_{0}", this, new object[] { theLayoutKey });
				myLayoutModifiedEventHandlerEnabled = true;
				return false;
			}

			UILogicController.MainFrame.SetLayout(aLayoutString);

			OperationShowView.SynchronizeViewMenuItems();

			UILogicController.Instance.ConnectSelectByPolygon();

			// Switched back on only after the layout string is applied and the view menu items are
			// synchronized.
			myLayoutModifiedEventHandlerEnabled = true;

			// Raised after the flag is back on, so changes made by handlers count as user
			// modifications.
			if (LayoutReplaced != null)
			{
				LayoutReplaced(this, new EventArgs());
			}

			UILogicController.CommandAvailabilityController.UpdateCommandAvailability();

			return true;
		}

		/// <summary>
		/// Saves a customized form as the current-customized layout.
		/// </summary>
		public void Save()
		{
			// Writes only when the customization's current name equals the current layout key in
			// the preferences; otherwise nothing is saved.
			if (UICustomazationBase.CurrentLayoutName
				== UILogicController.PreferencesController.GetStringValue(
					   null,
					   (int)GALDELIO.Core.UI.Common.Parameter.LayoutName))
			{
				SaveToLayout(UICustomazationBase.CurrentLayoutName);
			}
		}

		/// <summary>
		/// Saves a custom layout.
		/// </summary>
		/// <param name="theLayoutName">The name of the layout to save to.</param>
		public void SaveToLayout(string theLayoutName)
		{
			// Order matters: the layout entry is created first, menus, toolstrips and the frame
			// layout string are stored in it, and UICustomizer.Save persists them all.
			UILogicController.UICustomizer.CreateLayout(theLayoutName);

			// Update toolstrips
			UILogicController.MenuCustomizer.Save(theLayoutName);
			UILogicController.ToolStripCustomizer.Save(theLayoutName);

			// save the current setup.
			UILogicController.UICustomizer.SetLayoutString(
				theLayoutName,
				UILogicController.MainFrame.GetLayout());

			// save the setup of the toolstrips
			UILogicController.UICustomizer.Save();

			// update the list of user customizations in the preferences file.
			UpdateCustomLayoutsItems();
		}

		/// <summary>
		/// Handles a user change to the layout: marks the current customization as the current
		/// layout and unchecks every entry in the layouts menu.
		/// </summary>
		public void OnLayoutModified(object sender, EventArgs e)
		{
			// only write the custom layout to the preferences, if the modification is not 
			// somehow produced by a load-layout-event.
			if (myLayoutModifiedEventHandlerEnabled)
			{
				// make the custom layout the current layout in the preferences.
				UILogicController.PreferencesController.SetValue(
					null,
					(int)GALDELIO.Core.UI.Common.Parameter.LayoutName,
					UICustomazationBase.CurrentLayoutName);

				ToolStripMenuItem aLayoutMenuItem =
					UILogicController.MenuCustomizer.GetMenuItem(
						"ToolStripMenuItemViewDesignsLayout");

				if (aLayoutMenuItem != null)
				{
					foreach (ToolStripItem aToolStripItem in aLayoutMenuItem.DropDownItems)
					{
						(aToolStripItem as ToolStripMenuItem).Checked = false;
					}
				}
			}
		}

		public void UpdateCustomLayoutsItems()
		{
			// custom layout file in the  preferences
			string aCurrentLayoutName = UILogicController.PreferencesController.GetStringValue(
					null,
					(int)GALDELIO.Core.UI.Common.Parameter.LayoutName);

			UILogicController.MenuCustomizer.CreateCustomLayoutItems((int)OperationID.SetCustomLayout,aCurrentLayoutName);
			
			UILogicController.ToolStripCustomizer.CreateCustomLayoutItems((int)OperationID.SetCustomLayout,aCurrentLayoutName);

			UILogicController.MenuCustomizer.CreateViewToolbarsItems((int)OperationID.ShowToolbar,aCurrentLayoutName);

			// The status bar is always made visible when the layout items are rebuilt.
			UILogicController.MainFrame.StatusBarVisible = true;
		}

		/// <summary>
		/// Generates a name for a new custom layout,
		/// starting with number 1 the method will increment the number till it
		/// finds a number for a layout that does not exist.
		/// </summary>
		/// <returns>The layout-name.</returns>
		public string GetCustomLayoutName()
		{
			// The translated text holds a {0} placeholder for the number; with "1" and "2" already
			// taken, "3" is returned.
			string aName = TranslationController.tr("ID_LAYOUT_{0}", this);

			// generate all user layouts names
			List<String> aLayoutsList =
				UILogicController.UICustomizer.GetUserLayouts() as List<String>;
			
			// to make an id
			int aNum = 1;
		
			// generate layout id 
			while (aLayoutsList.Contains(string.Format(aName, aNum)))
			{
				aNum++;
			}

			return string.Format(aName, aNum);
		}

		/// <summary>
		/// aska value if a layout exists.
		/// </summary>
		/// <param name="theLayoutName">The name of the layout to lookup.</param>
		/// <returns>The lookup-result.</returns>
		public bool IsLayoutNameExists(string theLayoutName)
		{
			 // generate all user layouts names
			List<String> aLayoutsList =
				UILogicController.UICustomizer.GetUserLayouts() as List<String>;

			return aLayoutsList.Contains(theLayoutName);
		}

		/// <summary>
		/// Удаляет toolbar из текущего layout'а.
		/// </summary>
		public void DeleteToolbarFromCurrentLayout(string theToolbarName)
		{
			string aCurrentLayoutName =UILogicController.PreferencesController.GetStringValue(
				null,
				(int)GALDELIO.Core.UI.Common.Parameter.LayoutName);
			
			// Removed from the stored layout first, then from the live toolstrips.
			UILogicController.UICustomizer.DeleteToolbarFromLayout(aCurrentLayoutName, theToolbarName);
			UILogicController.ToolStripCustomizer.RemoveToolStrip(theToolbarName);
		}

		/// <summary>
		/// Перименовывает toolbar в текущем layout'е.
		/// </summary>
		public bool RenameToolbarInCurrentLayout(string theToolbarName, string theNewToolbarName)
		{
			string aLayoutName = UILogicController.PreferencesController.GetStringValue(
				null,
				(int)GALDELIO.Core.UI.Common.Parameter.LayoutName);
			// The toolstrip is renamed only when the rename in the stored layout succeeds, because
			// && stops at the first false.
			return UILogicController.UICustomizer.RenameToolbar(aLayoutName, theToolbarName, theNewToolbarName) &&
				UILogicController.ToolStripCustomizer.RenameToolStrip(theToolbarName, theNewToolbarName);
		}
		#region IsViewItem

		/// <summary>
		/// Determines whether the specified Item name is view item.
		/// </summary>
		/// <param name="theItemName">Name of the Item.</param>
		/// <returns>
		/// 	<c>true</c> if the specified Item name is view item; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsViewItem(object theItemName)
		{
			// A menu item counts as a view item only when its name starts with
			// "ToolStripMenuItemView".
			return (theItemName as string).StartsWith("ToolStripMenuItemView");
		}

		#endregion
	}
}
