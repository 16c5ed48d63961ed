/*
 * Keeps the aperture tool editor's buttons in step with the text box selection and with the
 * checked tool. When the selection changes, it is checked against the marked entries and against
 * its neighbouring characters. The result enables the text, skip, D-code and lettered argument
 * buttons, depending on the checked tool's aperture type. Undo pops a saved button and entry pair,
 * reselects that entry's text and replays the button's click. The checked tool is also written
 * into the template's draw and flash types, and SetAsMatched recolours matched lines and turns the
 * tool menu on or off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.ATE.Controls;
using GALDELIO.CPro2DBase.ATE.Core;
using static GALDELIO.CPro2DBase.ATE.Core.TemplateObject;
namespace GALDELIO.CPro2DBase.ATE.Controls
{
	public partial class ApertureToolListEditor : UserControl, GALDELIO.Core.Utility.ILocalizable
	{
		private void setTypesToTemplate()
		{
			if (myApertureTemplateFormat == null)
				return;
			// Both types are reset to None first, so any tool that sets only a flash type leaves
			// the draw type at None. Circle and Rectangle are the only types that set both, and a
			// type not listed leaves both at None.
			SetDrawType(myApertureTemplateFormat, ApertureType.None);
			SetFlashType(myApertureTemplateFormat, ApertureType.None);
			switch (myCheckedToolBtn.ToolType)
			{
				case (ApertureType.Circle):
					SetDrawType(myApertureTemplateFormat, ApertureType.Circle);
					SetFlashType(myApertureTemplateFormat, ApertureType.Circle);
					break;
				case (ApertureType.CircularDonut):
					SetFlashType(myApertureTemplateFormat, ApertureType.CircularDonut);
					break;
				case (ApertureType.Rectangle):
					SetDrawType(myApertureTemplateFormat, ApertureType.Rectangle);
					SetFlashType(myApertureTemplateFormat, ApertureType.Rectangle);
					break;
				case (ApertureType.Oval):
					SetFlashType(myApertureTemplateFormat, ApertureType.Oval);
					break;
				case (ApertureType.Thermal):
					SetFlashType(myApertureTemplateFormat, ApertureType.Thermal);
					break;
				case (ApertureType.AnnularRing):
					SetFlashType(myApertureTemplateFormat, ApertureType.AnnularRing);
					break;
				case (ApertureType.Moire):
					SetFlashType(myApertureTemplateFormat, ApertureType.Moire);
					break;
				case (ApertureType.Polygon):
					SetFlashType(myApertureTemplateFormat, ApertureType.Polygon);
					break;
				case (ApertureType.FormatType):
					SetFlashType(myApertureTemplateFormat, ApertureType.FormatType);
					break;
			}
		}

		private void onEraseClicked(object sender, EventArgs e)
		{
			myCheckedToolBtn.Checked = false;
		}


		private void onUndoClicked(object sender, EventArgs e)
		{
			ToolStripButton undoButton = null;
			// A null or empty stack makes undo do nothing.
			if (myUndoStack == null || myUndoStack.Count <= 0)
				return;
			try
			{
				// Each stack item is cast to a pair whose key is the button to replay and whose
				// value is the marked entry to reselect. Any exception raised during the replay is
				// caught and discarded.
				System.Collections.Generic.KeyValuePair<object, MarkedEntry> samplePair = (KeyValuePair<object, MarkedEntry>)myUndoStack.Pop();
				if (samplePair.Key == null)
					return;
				undoButton = (ToolStripButton)samplePair.Key;
				// The flag stays true only while the replayed click runs.
				myUndoInActive = true;
				if (samplePair.Value != null)
					myTextBox.Select(samplePair.Value.StartIndex, GetEntryLength(samplePair.Value));
				// ToolStripItem.PerformClick raises Click only on an enabled item, so the button
				// is enabled first.
				undoButton.Enabled = true;
				undoButton.PerformClick();
				myUndoInActive = false;
			}
			catch (Exception)
			{
			}
		}


		private void onSelectionChanged(object sender, EventArgs e)
		{
			if (isValidTextSelection())
			{
				enableArgumentMenuBySelection();
				return;
			}
			enableArgumentMenu(false, false);
		}

		/// <summary>
		/// A selection is valid only if it is non-empty, stays on one line and overlaps no marked
		/// entry.
		/// </summary>
		private bool isValidTextSelection()
		{
			if (hasSelectionIntersection())
				return false;
			if (string.IsNullOrEmpty(myTextBox.SelectedText))
				return false;
			if (myTextBox.SelectedText.Contains(Environment.NewLine))
				return false;
			return true;
		}

		private bool hasSelectionIntersection()
		{
			bool result;
			result = false;
			int startIndex = myTextBox.SelectionStart;
			// The end index is inclusive. A selection of 3 characters starting at 5 gives end 7,
			// and an empty selection gives start minus 1.
			int endIndex = myTextBox.SelectionStart + myTextBox.SelectedText.Length - 1;
			using (IEnumerator<MarkedEntry> enumerator = myMarkedObjs.GetEnumerator())
				while (enumerator.MoveNext())
				{
					MarkedEntry current = enumerator.Current;
					// There is a hit when the selection's start falls inside an entry, its end
					// falls inside one, or it fully contains one. For example, entry 4..6 against
					// selection 5..9 matches the first test.
					if (current.StartIndex <= startIndex && startIndex <= current.EndIndex || endIndex <= current.EndIndex && current.StartIndex <= endIndex
						|| startIndex <= current.StartIndex && current.EndIndex <= endIndex)
					{
						result = true;
						break;
					}
				}
			return result;
		}

		
		private void enableArgumentMenuBySelection()
		{
			myTextBtn.Enabled = mySkipBtn.Enabled = true;
			int selectionStart;
			selectionStart = myTextBox.SelectionStart;
			int selectionLength = myTextBox.SelectedText.Length;
			// The D-code button needs a selection that ends in a digit and has no digit on either
			// side of it.
			myDCodeBtn.Enabled = isDCode(selectionStart, selectionLength);
			if (isNumericArgument(selectionStart, selectionLength))
				enableNumericArgumentMenuBy(myCheckedToolBtn.ToolType);
			else
				enableNumericArgumentMenu(false);
		}

		private bool isDCode(int theStartInd, int theLenght)
		{
			if (theLenght <= 0)
				return false;
			// Only the last selected character must be a digit. Earlier characters are not
			// checked.
			if (!char.IsDigit(myTextBox.SelectedText[theLenght - 1]))
				return false;
			if (theStartInd != 0 && char.IsDigit(myTextBox.Text[theStartInd - 1]))
				return false;
			// A selection that reaches the end of the text has no right neighbour to reject it.
			if (theStartInd + theLenght >= myTextBox.TextLength)
				return true;
			return !char.IsDigit(myTextBox.Text[theStartInd + theLenght]);
		}

		private bool isNumericArgument(int theStartInd, int theLenght)
		{
			string sample = myTextBox.Text.Substring(theStartInd, theLenght);
			// AllowDecimalPoint with the invariant culture accepts "1.5" but rejects "-1", "1e3"
			// and " 1".
			if (!canParseToDouble(sample))
				return false;
			// A digit or '.' on the left rejects the selection. Selecting "5" in "1.5" fails here.
			if (theStartInd != 0 && (char.IsDigit(myTextBox.Text[theStartInd - 1]) || myTextBox.Text[theStartInd - 1] == '.'))
				return false;
			if (theStartInd + theLenght >= myTextBox.TextLength)
				return true;
			return !char.IsDigit(myTextBox.Text[theStartInd + theLenght]);
		}

		private bool canParseToDouble(string theString)
		{
			double sample;
			return double.TryParse(theString, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out sample);
		}

		/// <summary>
		/// AnnularRing, Moire and FormatType open all four argument buttons. CircularDonut and
		/// Thermal break out to enable A and B. Circle, Rectangle, Oval and Polygon enable only A.
		/// This method only enables buttons and never disables one.
		/// </summary>
		private void enableNumericArgumentMenuBy(ApertureType theApertureType)
		{
			switch (theApertureType)
			{
				case (ApertureType.AnnularRing):
				case (ApertureType.Moire):
				case (ApertureType.FormatType):
					enableNumericArgumentMenu(true);
					return;
				case (ApertureType.CircularDonut):
				case (ApertureType.Thermal):
					myAArgumentBtn.Enabled = true;
					break;
				case (ApertureType.Circle):
				case (ApertureType.Rectangle):
				case (ApertureType.Oval):
				case (ApertureType.Polygon):
					myAArgumentBtn.Enabled = true;
					return;
				default:
					return;
			}
			myBArgumentBtn.Enabled = true;
		}

		private void enableNumericArgumentMenu(bool theState)
		{
			// Checked argument buttons keep their current enabled state.
			if (!myAArgumentBtn.Checked)
				myAArgumentBtn.Enabled = theState;
			if (!myBArgumentBtn.Checked)
				myBArgumentBtn.Enabled = theState;
			if (!myCArgumentBtn.Checked)
				myCArgumentBtn.Enabled = theState;
			if (!myDArgumentBtn.Checked)
				myDArgumentBtn.Enabled = theState;
		}

		public void SetAsMatched(IList<int> theLineNumbers)
		{
			// The previously matched lines are restored to DefaultColor before the new set is
			// applied.
			myTextBox.ChangeLineBackground(myMatchedLines, DefaultColor);
			myMatchedLines = new List<int>();
			if (theLineNumbers != null && theLineNumbers.Count > 0)
			{
				// The caller's list itself is changed: only the first occurrence of the required
				// line is removed, so that line keeps its colour.
				if (theLineNumbers.Contains(myRequiredLineInd))
					theLineNumbers.RemoveAt(theLineNumbers.IndexOf(myRequiredLineInd));
				myTextBox.ChangeLineBackground(theLineNumbers, DisabledColor);
				myMatchedLines = new List<int>(theLineNumbers);
			}
			// The tool menu is enabled only when the current line is neither matched nor the
			// required line.
			bool result = !myMatchedLines.Contains(myCurrentLineInd) && !(myCurrentLineInd == myRequiredLineInd);
			enableToolMenu(result);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
