/*
 * Handles mouse, scroll and toolbar events for a text box that shows an aperture tool list so that
 * lines can be marked up. A click makes a line current, asks before discarding a pending edit on
 * another line, enables or disables the tool-type buttons, and moves a marker beside the line.
 * Checking a tool button turns the current line into the edit line, colours it, sets the argument
 * button images and the number of marks needed, and resets the undo stack. Argument buttons record
 * selected text as entries. The handlers share myCurrentLineInd, myEditLineInd, myParamsCount,
 * myMarkedObjs and myUndoStack.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.CPro2DBase.ATE.Core;

namespace GALDELIO.CPro2DBase.ATE.Controls
{
	/// The user control being used to view and mark up the contents of aperture tool list files
	public partial class ApertureToolListEditor : UserControl, ILocalizable
	{		
		#region Events Handlers
		#region Mouse
		private void onMouseClick(object sender, MouseEventArgs e)
		{
			var arInd = default(int);
			var outcome = default(DialogResult);
			if (string.IsNullOrEmpty(myTextBox.Text)) {
				return;
			}
			// The line index comes from the caret, which the click has already moved.
			arInd = myTextBox.GetLineFromCharIndex(myTextBox.SelectionStart);
			outcome = DialogResult.Yes;
			if (myEditLineInd != UIController.InvalidInd && arInd != myEditLineInd) {
				outcome = MessageBox.Show(SystemResources.DiscardInputMessage(this), SystemResources.DiscardInputCaption(this), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (outcome == DialogResult.Yes) {
					// Unchecking the active tool button re-enters onToolBtnCheckStateChanged with
					// that button as sender, so the edit line is cleared there.
					myCheckedToolBtn.Checked = false;
				}
			}
			// On No, the current line, menus and marker stay as they were.
			if (outcome != DialogResult.Yes) {
				return;
			}
			myCurrentLineInd = arInd;
			if (myMatchedLines != null && myMatchedLines.Contains(arInd)) {
				enableToolMenu(false);
			} else {
				enableToolMenu(arInd != myRequiredLineInd);
			}
			updateToddlerPosition();
		}
		
		private void onMouseMove(object sender, MouseEventArgs e)
		{
			var ind = default(int);
			var lineInd = default(int);
			ind = myTextBox.GetCharIndexFromPosition(e.Location);
			lineInd = myTextBox.GetLineFromCharIndex(ind);
			// The I-beam cursor appears only over the line being edited.
			if (lineInd == myEditLineInd) {
				myTextBox.Cursor = Cursors.IBeam;
			} else {
				myTextBox.Cursor = Cursors.Arrow;
			}
		}
		#endregion
		
		private void onScrolled(object sender, EventArgs e)
		{
			updateToddlerPosition();
		}
		#endregion
		#region Methods
		
		private void updateToddlerPosition()
		{
			var cLineBegin = default(int);
			var cLineLocation = default(Point);
			var yPos = default(int);
			// The marker is hidden when there is no current line or no text.
			if (myCurrentLineInd == UIController.InvalidInd || string.IsNullOrEmpty(myTextBox.Text)) {
				myToddler.Visible = false;
				return;
			}
			cLineBegin = myTextBox.GetFirstCharIndexFromLine(myCurrentLineInd);
			cLineLocation = myTextBox.GetPositionFromCharIndex(cLineBegin);
			yPos = cLineLocation.Y;
			// X is kept. Y follows the line's client position plus 3 pixels, so after scrolling
			// the marker tracks the line.
			myToddler.Location = new Point(myToddler.Location.X, yPos + 3);
			myToddler.Show();
		}
		
		private void updateArgumentImages(ApertureType theType)
		{
			// All argument buttons are unchecked and disabled before the new images are set.
			enableArgumentMenu(false, true);
			switch (theType) {
				case ApertureType.Circle:
				case ApertureType.Octagon:
					myAArgumentBtn.Image = GetDiameterImage();
					myBArgumentBtn.Image = GetBArgumentImage();
					myCArgumentBtn.Image = GetCArgumentImage();
					myDArgumentBtn.Image = GetDArgumentImage();
					// myParamsCount is the number of argument marks still needed. Each check
					// lowers it and each uncheck raises it. An unlisted type leaves the images and
					// the count unchanged.
					myParamsCount = 2;
					break;
				case ApertureType.Rectangle:
				case ApertureType.Oval:
					myAArgumentBtn.Image = GetXArgumentImage();
					myBArgumentBtn.Image = GetYArgumentImage();
					myCArgumentBtn.Image = GetCArgumentImage();
					myDArgumentBtn.Image = GetDArgumentImage();
					myParamsCount = 3;
					break;
				case ApertureType.Square:
				case ApertureType.Marker:
					myAArgumentBtn.Image = GetXArgumentImage();
					myBArgumentBtn.Image = GetBArgumentImage();
					myCArgumentBtn.Image = GetCArgumentImage();
					myDArgumentBtn.Image = GetDArgumentImage();
					myParamsCount = 2;
					break;
				case ApertureType.RoundRectangle:
				case ApertureType.BeveledRectangle:
					myAArgumentBtn.Image = GetXArgumentImage();
					myBArgumentBtn.Image = GetYArgumentImage();
					myCArgumentBtn.Image = GetRadiusImage();
					myDArgumentBtn.Image = GetDArgumentImage();
					myParamsCount = 5;
					break;
				case ApertureType.Special:
					myAArgumentBtn.Image = GetAArgumentImage();
					myBArgumentBtn.Image = GetBArgumentImage();
					myCArgumentBtn.Image = GetCArgumentImage();
					myDArgumentBtn.Image = GetDArgumentImage();
					myParamsCount = 5;
					break;
				default:
					break;
			}
		}

		private void enableToolMenu(bool theState)
		{
			myCircleBtn.Enabled = theState;
			myOvalBtn.Enabled = theState;
			mySquareBtn.Enabled = theState;
			myRectangleBtn.Enabled = theState;
			myRoundedRectBtn.Enabled = theState;
			myBeveledRectBtn.Enabled = theState;
			myOctagonBtn.Enabled = theState;
			myMarkerBtn.Enabled = theState;
			mySpecialBtn.Enabled = theState;
			myRequiredBtn.Enabled = theState;
		}
		
		private void enableArgumentMenu(bool theState, bool theToUncheck)
		{
			if (theToUncheck) {
				// This is reached only when theToUncheck is true, so every button is set to
				// unchecked.
				myAArgumentBtn.Checked = ! theToUncheck;
				myBArgumentBtn.Checked = ! theToUncheck;
				myCArgumentBtn.Checked = ! theToUncheck;
				myDArgumentBtn.Checked = ! theToUncheck;
				myDCodeBtn.Checked = ! theToUncheck;
			}
			enableNumericArgumentMenu(theState);
			// A D-code button that stays checked keeps its current Enabled state.
			if (! myDCodeBtn.Checked) {
				myDCodeBtn.Enabled = theState;
			}
			myTextBtn.Enabled = theState;
			mySkipBtn.Enabled = theState;
		}
		
		private void onToolBtnCheckStateChanged(object sender, EventArgs e)
		{
			// SelectionChanged stays detached while the line is recoloured, so the selection
			// changes made by the colouring do not reach onSelectionChanged.
			myTextBox.SelectionChanged -= onSelectionChanged;
			if (sender.Equals(myCheckedToolBtn)) {
				clearEditLine();
				return;
			}
			if (myCheckedToolBtn != null) {
				// The handler is detached while the previous button is unchecked. Otherwise that
				// change would re-enter this method and clear the edit line.
				myCheckedToolBtn.CheckedChanged -= new EventHandler(onToolBtnCheckStateChanged);
				myCheckedToolBtn.Checked = false;
				myCheckedToolBtn.CheckedChanged += new EventHandler(onToolBtnCheckStateChanged);
			}
			myCheckedToolBtn = sender as ToolTypedToolStripButton;
			// The edit line is set only once, so switching tools keeps editing the same line.
			if (myEditLineInd == UIController.InvalidInd) {
				myEditLineInd = myCurrentLineInd;
			}
			SetLineBackground(myTextBox, myEditLineInd, EditableColor);
			updateArgumentImages(GetToolType(myCheckedToolBtn));
			myMarkedObjs.Clear();
			myUndoStack.Clear();
			myEraseBtn.Enabled = myUndoBtn.Enabled = true;
			// An entry with a null MarkedEntry marks the tool choice as the bottom of the undo
			// stack.
			myUndoStack.Push(new KeyValuePair<object, MarkedEntry>(sender, null));
			myTextBox.SelectionChanged += onSelectionChanged;
		}
		
		private void onArgumentBtnCheckedChanged(object sender, EventArgs e)
		{
			MarkedEntry anEntry = default(MarkedEntry);
			
			var checkedBtn = sender as ArgumentTypedToolStripButton;
			if (checkedBtn.Checked) {
				//mark selected args and DCode
				var newEntry = new MarkedEntry();
				newEntry.Type = GetArgumentType(checkedBtn);
				newEntry.StartIndex = myTextBox.SelectionStart;
				// EndIndex is inclusive. A selection starting at 10 with 4 characters gives 13.
				newEntry.EndIndex = myTextBox.SelectionStart + myTextBox.SelectedText.Length - 1;
				newEntry.Text = myTextBox.SelectedText;
				anEntry = newEntry;
				myMarkedObjs.Add(anEntry);
				myTextBox.SelectionBackColor = GetArgumentColor(checkedBtn);
				myParamsCount--;
			} else {
				myParamsCount++;
				//get the one fitting checked type of the reset arg button
				var outcome = myMarkedObjs.FirstOrDefault(x => x.Type == GetArgumentType(checkedBtn));
				if (outcome != null) {
					SetBackgroundRange(myTextBox, outcome.StartIndex, GetEntryLength(outcome), EditableColor);
					myMarkedObjs.Remove(outcome);
					anEntry = outcome;
				}
			}
			// For a Circle the count starts at 2. Two checks make it 0 and enable commit, and one
			// uncheck disables commit again.
			myCommitBtn.Enabled = myParamsCount == 0;
			// myUndoInActive keeps undo replays from pushing new entries.
			if (! myUndoInActive) {
				myUndoStack.Push(new KeyValuePair<object, MarkedEntry>(sender, anEntry));
			}
		}
		#endregion
	}
}
