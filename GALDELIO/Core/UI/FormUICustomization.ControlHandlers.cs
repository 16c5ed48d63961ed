/*
 * Handles the control events of the UI customization form. Most handlers read a list, checkbox or
 * combo box and raise a matching event, and the form itself does little beyond clearing text boxes
 * and enabling one checkbox. The two category handlers clear their command lists before raising
 * their events. SetCommandNames and SetKeyboardNodesInListBox only append items, so the earlier
 * clear keeps the lists from piling up. Shortcut entry goes through onNewShortCutKeyDown, which
 * captures Control key combinations as text. isGoodShortCut then rejects any text that matches a
 * shortcut already held by a menu item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using CoreResourcesStrings = GALDELIO.Core.UI.Common.CoreResources.Strings;
using EventArgs = System.EventArgs;
using Timer = System.Windows.Forms.Timer;

namespace GALDELIO.Core.UI
{
#pragma warning disable namingrules

	public partial class FormUICustomization : OperationView
	{
		/// <summary>
		/// Returns false, clears the new-shortcut box and shows an error when the typed text
		/// matches any menu item's shortcut. The match can be either the Keys.ToString form, which
		/// onNewShortCutKeyDown also writes, or the '+'-separated parts in reverse order with
		/// spaces removed from the typed text.
		/// </summary>
		private bool isGoodShortCut()
		{
			string lNewKeyboardShortCut = myNewShortCutEdt.Text;
			int lIndex, lPosOfPlus;
			string lCurrentKeyboardShortCut;
			string lReversedKeyboardShortCut;
			string lNewKeyboardShortCutToCompare;
			string[] lParts;
			string lStrToFind;

			// A null dictionary leaves nothing to compare, so any text is accepted.
			Dictionary<string, MenuItemGaldelio> lMenuNodesDictionary = UILogicController.UICustomizer.MenuItems;
			if (lMenuNodesDictionary != null)
			{
				foreach (MenuItemGaldelio lMenunode in lMenuNodesDictionary.Values)
				{
					// Items without a shortcut are skipped, so an unassigned item never counts as
					// a conflict.
					if (lMenunode.ShortCutValue == Keys.None)
					{
						continue;
					}

					lCurrentKeyboardShortCut = lMenunode.ShortCutValue.ToString();

					// Split always returns at least one part, so the reversed string is never
					// empty and the Substring below has a valid length.
					lParts = lCurrentKeyboardShortCut.Split('+');
					lReversedKeyboardShortCut = "";
					lIndex = lParts.Length - 1;
					while (lIndex >= 0)
					{
						lReversedKeyboardShortCut = lReversedKeyboardShortCut + lParts[lIndex] + CProStringConstants.PLUS;
						lIndex--;
					}
					lPosOfPlus = lReversedKeyboardShortCut.Length;
					// Drops the last character, which is the trailing separator added by the loop
					// when CProStringConstants.PLUS is one character long.
					lStrToFind = lReversedKeyboardShortCut.Substring(0, lPosOfPlus - 1);
					lNewKeyboardShortCutToCompare = lNewKeyboardShortCut.Replace(" ", "");

					if (string.Equals(lCurrentKeyboardShortCut, lNewKeyboardShortCut)
						|| string.Equals(lNewKeyboardShortCutToCompare, lStrToFind))
					{
						// The box is cleared before the error shows, so the rejected shortcut
						// cannot stay in place.
						myNewShortCutEdt.Text = "";
						CProMessageBox.ShowDialogOn(this, CoreResourcesStrings.MSG_USED_SHORTCUT_X, this.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}
				}
			}
			return true;
		}

		private void onCommandsCategoryLbSelectedIndexChanged(object theSender, EventArgs theArgs)
		{
			// The result is null when nothing is selected or the item is not a translated string,
			// and then the list is cleared but no event is raised.
			CProTranslatedItem<string> lSelectedCategory = myCommandsCategoryLb.SelectedItem as CProTranslatedItem<string>;

			if (CommandsCategorySelectionChanged != null)
			{
				myCommandsLb.Items.Clear();

				if (lSelectedCategory != null)
				{
					CommandsCategorySelectionChanged(this, new MsgEventArgs(lSelectedCategory.Value));
				}
			}
		}

		private void onCommandsLbMouseDown(object theSender, MouseEventArgs theArgs)
		{
			// A drag starts only for translated menu items. The dragged data is the unwrapped
			// MenuItemGaldelio, not the list entry.
			if (((ListBox)theSender).SelectedItem is CProTranslatedItem<MenuItemGaldelio>)
			{
				MenuItemGaldelio lSelectedItem = ((CProTranslatedItem<MenuItemGaldelio>)((ListBox)theSender).SelectedItem).Value;
				DoDragDrop(lSelectedItem, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
			}
		}

		private void onDeleteSelectedLayoutBtnClick(object theSender, EventArgs theArgs)
		{
			if (myLayoutsLst.SelectedIndex != -1)
			{
				DialogResult lDialogResult = MessageBox.Show(CoreResourcesStrings.QUEST_DELETE_LAYOUT,
					CoreResourcesStrings.BLA_USER_ACTION,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);

				if (lDialogResult == DialogResult.Yes)
				{
					if (LayoutDeleted != null)
					{
						// Passes the selected layout's text together with the list box itself.
						LayoutDeleted(this, new LayoutEventArgs(myLayoutsLst.SelectedItem.ToString(), myLayoutsLst));
					}
				}
			}
		}

		private void onDeleteShortCutBtnClick(object theSender, EventArgs theArgs)
		{
			MenuItemGaldelio lSelectedMenuItemGaldelio;

			// Nothing is deleted when no current shortcut is shown.
			if (string.IsNullOrEmpty(myCurrentShortCutEdt.Text))
			{
				return;
			}

			if (myKeyboardCommandsLst.SelectedIndex != -1)
			{
				myNewShortCutEdt.Text = string.Empty;
				myCurrentShortCutEdt.Text = string.Empty;

				// The hard cast assumes every entry in myKeyboardCommandsLst is a
				// CProTranslatedItem<MenuItemGaldelio>, as SetKeyboardNodesInListBox adds them.
				lSelectedMenuItemGaldelio = ((CProTranslatedItem<MenuItemGaldelio>)myKeyboardCommandsLst.SelectedItem).Value;
			}
			else
			{
				return;
			}

			if (lSelectedMenuItemGaldelio != null)
			{
				// The shortcut is cleared on the item object before listeners hear of it through
				// the event.
				lSelectedMenuItemGaldelio.ShortCutValue = Keys.None;

				// The cleared shortcut is raised without a null check, unlike the other events
				// raised here.
				myNewShortCut(this, new NewShortCutEventArgs(lSelectedMenuItemGaldelio, Keys.None));
			}
		}

		private void onDeleteToolStripBtnClick(object theSender, EventArgs theArgs)
		{
			if (myToolbarsLv.SelectedItems.Count > 0)
			{
				if (DeleteShell != null)
				{
					// The list is single-select and has no groups: the selected toolbar is passed on.
					DeleteShell(this, new ListViewItemEventArgs(myToolbarsLv.SelectedItems[0]));
				}
			}
		}

		private void onKeyboardCategorySelectedIndexChanged(object theSender, EventArgs theArgs)
		{
			// The command list and all three text boxes are emptied because they described the
			// previous category's command.
			myKeyboardCommandsLst.Items.Clear();
			myNewShortCutEdt.Clear();
			myCurrentShortCutEdt.Clear();
			myShortCutDescriptionEdt.Clear();

			if (KeyboardCategorySelectionChanged != null)
			{
				KeyboardCategorySelectionChanged(this, new EventArgs());
			}
		}

		private void onKeyboardCommandsSelectedIndexChanged(object theSender, EventArgs theArgs)
		{
			myCurrentShortCutEdt.Clear();
			myNewShortCutEdt.Clear();
			myShortCutDescriptionEdt.Clear();

			if (KeyboardCommandsSelectionChanged != null)
			{
				KeyboardCommandsSelectionChanged(this, new EventArgs());
			}
		}

		private void onNewShortCutKeyDown(object theSender, KeyEventArgs theArgs)
		{
			if (!(theSender is TextBox))
			{
				return;
			}
			TextBox lSender = theSender as TextBox;
			// Every key press first wipes the box, so a key that is not accepted leaves it empty.
			lSender.Clear();
			// Only combinations with exactly Control are taken: Ctrl+S fills the box, Ctrl+Shift+S
			// leaves it empty. Pressing a modifier key alone is excluded by the check below.
			if (theArgs.Modifiers == Keys.Control)
			{
				if (theArgs.KeyCode != Keys.ShiftKey
					&& theArgs.KeyCode != Keys.ControlKey
					&& theArgs.KeyCode != Keys.Menu
					&& theArgs.KeyCode != Keys.Capital)
				{
					lSender.Text = theArgs.KeyData.ToString();
				}
			}
			// Marking the key handled and suppressed keeps typed characters out of the box, so it
			// only ever holds a KeyData string or nothing.
			theArgs.Handled = true;
			theArgs.SuppressKeyPress = true;
		}

		private void onNewToolbarBtnClick(object theSender, EventArgs theArgs)
		{
			if (NewShell != null)
			{
				NewShell(this, new EventArgs());
			}
		}

		private void onRenameToolbarBtnClick(object theSender, EventArgs theArgs)
		{
			if (myToolbarsLv.SelectedItems.Count > 0)
			{
				if (RenameShell != null)
				{
					RenameShell(this, new ListViewItemEventArgs(myToolbarsLv.SelectedItems[0]));
				}
			}
		}

		private void onSaveCurrentLayoutBtnClick(object theSender, EventArgs theArgs)
		{
			if (CreateLayout != null)
			{
				// An empty name is passed for the new layout, along with the list box.
				CreateLayout(this, new LayoutEventArgs(string.Empty, myLayoutsLst));
			}
		}

		private void onLayoutRenameBtnClick(object theSender, EventArgs theArgs)
		{
			if (myLayoutsLst.SelectedItem != null)
			{
				if (RenameLayoutProcess != null)
				{
					// Unlike the other events here, this one passes the clicked button as sender
					// rather than the form.
					RenameLayoutProcess(theSender, new LayoutEventArgs(string.Empty, myLayoutsLst));
				}
			}
		}

		private void onShowScreenTipsOnToolbarsChbCheckedChanged(object theSender, EventArgs theArgs)
		{
			// The shortcut-keys option can only be changed while screen tips are on. Its checked
			// state is left as it is.
			if (myShowScreenTipsOnToolbarsChb.Checked == false)
			{
				myShowShortCutKeysOnScreenTipsChb.Enabled = false;
			}
			else
			{
				myShowShortCutKeysOnScreenTipsChb.Enabled = true;
			}

			if (ScreenTipOnToolbarsCheckedChanged != null)
			{
				ScreenTipOnToolbarsCheckedChanged(this, new CheckStateEventArgs(myShowScreenTipsOnToolbarsChb.Checked));
			}
		}

		private void onShowShortCutKeysOnScreenTipsChbCheckedChanged(object theSender, EventArgs theArgs)
		{
			if (ShowShortCutKeysOnScreenTipsCheckedChanged != null)
			{
				ShowShortCutKeysOnScreenTipsCheckedChanged(this, new CheckStateEventArgs(myShowShortCutKeysOnScreenTipsChb.Checked));
			}
		}

		private void onSymbolScalingCbbSelectedIndexChanged(object theSender, EventArgs theArgs)
		{
			if (SymbolScalingSelectedIndexChanged != null)
			{
				SymbolScalingSelectedIndexChanged(this, new StateIndexEventArgs(mySymbolScalingCbb.SelectedIndex));
			}
		}

		private void onToolbarButtonStyleCbbSelectedIndexChanged(object theSender, EventArgs theArgs)
		{
			if (ButtonStyleSelectedIndexChanged != null)
			{
				// The index is shifted by one, so the first style, index 0, is sent as 1. The
				// symbol scaling handler above sends its index unshifted.
				ButtonStyleSelectedIndexChanged(this, new StateIndexEventArgs(myToolbarButtonStyleCbb.SelectedIndex + 1));
			}
		}

		private void onToolbarsItemChecked(object theSender, ItemCheckedEventArgs theArgs)
		{
			// Check changes made while myOnToolbarsItemCheckedEnabled is false reach no listener.
			if (myOnToolbarsItemCheckedEnabled)
			{
				if (ToolbarItemChecked != null)
				{
					ToolbarItemChecked(this, new ListViewItemEventArgs(theArgs.Item));
				}
			}
		}

		/// <summary>
		/// Filters the given nodes through GetUniqueCommandNodes for the selected category, wraps
		/// them as translated items and appends them. Nothing is added when no category is
		/// selected.
		/// </summary>
		public void SetCommandNames(ICollection<MenuItemGaldelio> theNodes)
		{
			CProTranslatedItem<string> lSelectedCategory = myCommandsCategoryLb.SelectedItem as CProTranslatedItem<string>;

			if (lSelectedCategory != null)
			{
				List<MenuItemGaldelio> lNodes = GetUniqueCommandNodes(theNodes, lSelectedCategory.Value);
				List<CProTranslatedItem<MenuItemGaldelio>> lNodesList = createTranslatableItemsList(lNodes);

				myCommandsLb.Items.AddRange(lNodesList.ToArray());
			}
		}

		/// <summary>
		/// Works like SetCommandNames for the keyboard page. The items it adds are the
		/// CProTranslatedItem&lt;MenuItemGaldelio&gt; entries that onDeleteShortCutBtnClick casts.
		/// </summary>
		public void SetKeyboardNodesInListBox(ICollection<MenuItemGaldelio> theNodes)
		{
			CProTranslatedItem<string> lSelectedCategory = myKeyboardCategoryLst.SelectedItem as CProTranslatedItem<string>;

			if (lSelectedCategory != null)
			{
				List<MenuItemGaldelio> lNodes = GetUniqueCommandNodes(theNodes, lSelectedCategory.Value);
				List<CProTranslatedItem<MenuItemGaldelio>> lNodeList = createTranslatableItemsList(lNodes);

				myKeyboardCommandsLst.Items.AddRange(lNodeList.ToArray());
			}
		}
	}

#pragma warning restore namingrules
}
