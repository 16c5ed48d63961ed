/*
 * Lets the user mark character ranges of an edit line in a rich text box with argument types, take
 * those marks back, pick a required line, and on commit turn the marks into a quoted format string
 * stored in a new template aperture format. A click on a typed tool button either records the
 * current selection as a MarkedEntry, colored and pushed on the undo stack, or, while undo is
 * active, removes the entry matching the selection and restores its background. Commit sorts the
 * entries by start, groups them by the words of the edit line, fills unmarked gaps with skip
 * entries and renders each word as tokens joined by the word separator. The required line is kept
 * as a line index; setting it recolors lines, enables or disables the tool menu and raises the
 * change event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.ATE.Controls;
using static GALDELIO.CPro2DBase.ATE.Core.TemplateObject;

namespace GALDELIO.CPro2DBase.ATE.Controls
{
    public partial class ApertureToolListEditor : UserControl, ILocalizable
    {
        /// <summary>
        /// Shared handler of the typed tool buttons, with two modes chosen by myUndoInActive:
        /// removing a mark that matches the selection, or adding a mark for the selection with the
        /// button's type and color.
        /// </summary>
        private void onDescriptionOrSkipClicked(object sender, EventArgs e)
        {
            ArgumentTypedToolStripButton aCheckedBtn = sender as ArgumentTypedToolStripButton;

            if (myUndoInActive)
            {
                // No matching entry gives null, and then nothing is taken back.
                MarkedEntry aMarked = myMarkedObjs.FirstOrDefault(x => widthIn(x) || intendEnd(x));

                if (aMarked != null)
                {
                    myTextBox.ChangeBackground(aMarked.StartIndex, aMarked.Length, EditableColor);

                    myMarkedObjs.Remove(aMarked);
                }
            }
            else if (myTextBox.SelectedText != null)
            {
                MarkedEntry aMarked = new MarkedEntry();

                aMarked.Type = aCheckedBtn.Type;
                aMarked.StartIndex = myTextBox.SelectionStart;
                // EndIndex is inclusive: a selection starting at 4 with 3 characters gives
                // StartIndex 4 and EndIndex 6.
                aMarked.EndIndex = myTextBox.SelectionStart + myTextBox.SelectedText.Length - 1;
                aMarked.Text = myTextBox.SelectedText;

                myMarkedObjs.Add(aMarked);

                myTextBox.SelectionBackColor = aCheckedBtn.Color;

                // The button is pushed with the entry so a later undo step knows both the mark and
                // the button that made it.
                myUndoStack.Push(new KeyValuePair<object, MarkedEntry>(sender, aMarked));
            }
        }

        // The undo step selects the range of the entry it takes back: the entry lies within the
        // selection or ends where the selection ends.
        private bool widthIn(MarkedEntry theEntry)
        {
            // The entry's end is compared with the first index past the selection: entry 4..6 lies
            // within a selection at 4 of length 3, since 6 < 7.
            return theEntry.StartIndex >= myTextBox.SelectionStart && theEntry.EndIndex < myTextBox.SelectionStart + myTextBox.SelectionLength;
        }

        private bool intendEnd(MarkedEntry theEntry)
        {
            // Matches entries whose last character is the last selected one, whatever their start;
            // a selection at 4 of length 3 matches any entry with EndIndex 6.
            return theEntry.EndIndex == myTextBox.SelectionStart + myTextBox.SelectionLength - 1;
        }

        /// <summary>
        /// Makes the current line the required one, asking first only when another line already
        /// holds that role; with no required line yet the default Yes applies without a prompt.
        /// </summary>
        private void onRequiredClicked(object sender, EventArgs e)
        {
            System.Windows.Forms.DialogResult aResult = System.Windows.Forms.DialogResult.Yes;

            if (myRequiredLineInd != UIController.InvalidInd && myCurrentLineInd != myRequiredLineInd)
                aResult = System.Windows.Forms.MessageBox.Show(Strings.THE_EDITED_APERTURE + "./" + Strings.OVERWRITE_REQUIRED, Strings.ERROR_DESCRIPTION, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

            if (aResult == System.Windows.Forms.DialogResult.Yes)
                RequiredString = myTextBox.Lines[myCurrentLineInd];
        }
        
        public string RequiredString
        {
            get
            {
                string aRequiredString;

                // With no required line the getter yields an empty string, not null.
                if (myRequiredLineInd != UIController.InvalidInd)
                    aRequiredString = myTextBox.Lines[myRequiredLineInd];
                else
                    aRequiredString = String.Empty;

                return aRequiredString;
            }
            set
            {
                // The old required line is reset to the default color before the index changes,
                // since afterwards its position is no longer known.
                myTextBox.ChangeLineBackground(myRequiredLineInd, DefaultColor);

                // The line is found by its text, so the index comes from FindLineIndex rather than
                // from the caller's current line.
                myRequiredLineInd = myTextBox.FindLineIndex(value);

                // The required line gets no tool, as a click on it shows: the tool menu is disabled
                // when the current line becomes the required one, its checked tool released first,
                // and enabled on any other current line, also when no line is required any more.
                bool editingEnabled = myRequiredLineInd != myCurrentLineInd;

                if (!editingEnabled && myCheckedToolBtn != null)
                    myCheckedToolBtn.Checked = false;

                enableToolMenu(editingEnabled);

                // Runs after the index update, so the new required line is the one colored.
                myTextBox.ChangeLineBackground(myRequiredLineInd, RequiredStringColor);

                if (requiredStringChangedHandler != null)
                    requiredStringChangedHandler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Each commit starts from a fresh TemplateApertureFormat, fills its format and then its
        /// types, raises the commit event, and finally unchecks the checked tool button.
        /// </summary>
        private void onCommitClicked(object sender, EventArgs e)
        {
            myApertureTemplateFormat = new TemplateApertureFormat();

            setFormatToTemplate();

            setTypesToTemplate();

            if (commitClickedHandler != null)
                commitClickedHandler(sender, e);

            myCheckedToolBtn.Checked = false;
        }

        private void setFormatToTemplate()
        {
            if (myApertureTemplateFormat == null)
                return;

            #region Getting the format out of marked entries

            // The list is passed by ref, so myMarkedObjs is replaced by the sorted list as a side
            // effect.
            Dictionary<ATERichTextBox.TextWord, IList<MarkedEntry>> aWordsAndEntries = sortByWords(ref myMarkedObjs);
            IList<IList<MarkedEntry>> aMarkedEntries = new List<IList<MarkedEntry>>();

            #region Inserting the undifined gaps

            foreach (KeyValuePair<ATERichTextBox.TextWord, IList<MarkedEntry>> aWordAndEntries in aWordsAndEntries)
            {
                IList<MarkedEntry> aWordEntires = aWordAndEntries.Value;

                // Words without any marks arrive with a null list and come back as one skip entry
                // covering the whole word.
                markNotIndicated(aWordAndEntries.Key, ref aWordEntires);

                aMarkedEntries.Add(aWordEntires);
            }

            #endregion

            String aTextInLine = null;

            foreach (IList<MarkedEntry> aConcatenationEntires in aMarkedEntries)
                aTextInLine += LocalizableStrings.WORD_SEPARATOR + generateFormatString(aConcatenationEntires);

            // The loop puts a separator before every word, including the first; dropping the first
            // character removes that leading one.
            aTextInLine = aTextInLine.Remove(0, 1); // Removing the leading separator

            myApertureTemplateFormat.SetValue("\"" + aTextInLine + "\"");

            #endregion
        }

        /// <summary>
        /// Turns one word's sorted marks into a gapless cover of the word from StartInd to EndInd.
        /// For a word 10..17 with one mark 12..14 the result is Skip 10..11, the mark, then Skip
        /// 15..17; if the mark ended at 17, no trailing skip would be added.
        /// </summary>
        private void markNotIndicated(ATERichTextBox.TextWord aWord, ref IList<MarkedEntry> aMarkedEntries)
        {
            IList<MarkedEntry> aNewMarkedEntries = new List<MarkedEntry>();
            MarkedEntry aFormatStr, aMarkL;
            int i = 0;
            int aIndex = aWord.StartInd;

            while (aIndex <= aWord.EndInd)
            {
                if (aMarkedEntries != null && i < aMarkedEntries.Count)
                {
                    aMarkL = aMarkedEntries[i];

                    // A positive difference means unmarked characters lie between the current
                    // position and this mark; they become a skip entry.
                    if (aMarkL.StartIndex - aIndex > 0)
                    {
                        aFormatStr = new MarkedEntry();
                        aFormatStr.Type = ArgumentTypedToolStripButton.ArgumentType.Skip;
                        aFormatStr.StartIndex = aIndex;
                        aFormatStr.EndIndex = aMarkL.StartIndex - 1;
                        aFormatStr.Text = myTextBox.Text.Substring(aIndex, aMarkL.StartIndex - aIndex);

                        aNewMarkedEntries.Add(aFormatStr);
                    }

                    // Moves past the mark's inclusive end, so the next gap is measured from the
                    // character after it.
                    aIndex = aMarkedEntries[i].EndIndex + 1;
                    i++;
                }
                else
                {
                    // Once the marks are used up, or none exist, the rest of the word becomes a
                    // single skip entry and the loop ends.
                    aMarkL = new MarkedEntry();
                    aMarkL.Type = ArgumentTypedToolStripButton.ArgumentType.Skip;
                    aMarkL.StartIndex = aIndex;
                    aMarkL.EndIndex = aWord.EndInd;
                    aMarkL.Text = myTextBox.Text.Substring(aIndex, aWord.EndInd - aIndex + 1);

                    aIndex = aWord.EndInd + 1;
                }

                aNewMarkedEntries.Add(aMarkL);
            }

            aMarkedEntries = aNewMarkedEntries;
        }

        private Dictionary<ATERichTextBox.TextWord, IList<MarkedEntry>> sortByWords (ref IList<MarkedEntry> theEntries)
        {
            #region Instantiation and initialization of the sorting-structures (dicionaries and lists)

            Dictionary<ATERichTextBox.TextWord, IList<MarkedEntry>> aWordsAndEntries;
            // Only the line at myEditLineInd is split into words; each word starts as a key with a
            // null list.
            IList<ATERichTextBox.TextWord> aWords = myTextBox.GetWords(myEditLineInd);

            aWordsAndEntries = new Dictionary<ATERichTextBox.TextWord,IList<MarkedEntry>>(aWords.Count);

              foreach (ATERichTextBox.TextWord aWord in aWords)
                  aWordsAndEntries.Add(aWord, null);
            
            #endregion

            sortByStartIndex(ref theEntries);

            #region Partitioning of entries in word-clusters of the format-string

            // Since entries are sorted by start, j is never reset: each entry's search starts at
            // the word where the previous entry was placed. An entry goes to the first such word
            // containing its StartIndex.
            for (int i = 0, j = 0 ; i < theEntries.Count; i++)
            {
                for (; j < aWords.Count; j++)
                {
                    if (aWords[j].Contains(theEntries[i].StartIndex))
                    {
                        if (aWordsAndEntries[aWords[j]] == null)
                            aWordsAndEntries[aWords[j]] = new List<MarkedEntry>();

                        aWordsAndEntries[aWords[j]].Add(theEntries[i]);

                        break;
                    }
                }
            }

            #endregion

            return aWordsAndEntries;
        }

        private void sortByStartIndex(ref IList<MarkedEntry> theObjectsList)
        {
            SortedDictionary<Int32, MarkedEntry> aSortedObjects = new SortedDictionary<int, MarkedEntry>();

            #region Sorting objects via start-index

            // Keys are start indexes, so two entries with the same start make SortedDictionary.Add
            // throw an ArgumentException.
            foreach (MarkedEntry aMark in theObjectsList)
                aSortedObjects.Add(aMark.StartIndex, aMark);

            theObjectsList = aSortedObjects.Values.ToList();

            #endregion
        }

        /// <summary>
        /// Renders one word's entries in order: argument types as their format tokens, text as
        /// itself, skips in brackets. Entries Skip "ab", AArgument, Skip "x" give "[ab]" + A_FORMAT
        /// + "[x]".
        /// </summary>
        private string generateFormatString(IList<MarkedEntry> theMarkedEntries)
        {
            String aFormatString = null;
            int aSkipStrLength;

            foreach (MarkedEntry aMark in theMarkedEntries)
            {
                switch (aMark.Type)
                {
                    case ArgumentTypedToolStripButton.ArgumentType.AArgument: { aFormatString += LocalizableStrings.A_FORMAT; break; }
                    case ArgumentTypedToolStripButton.ArgumentType.BArgument: { aFormatString += LocalizableStrings.B_FORMAT; break; }
                    case ArgumentTypedToolStripButton.ArgumentType.CArgument: { aFormatString += LocalizableStrings.C_FORMAT; break; }
                    case ArgumentTypedToolStripButton.ArgumentType.DArgument: { aFormatString += LocalizableStrings.D_FORMAT; break; }
                    case ArgumentTypedToolStripButton.ArgumentType.DCode:
                        {
                            #region Calc the start of the number for giving it through

                            aSkipStrLength = aMark.Length;
                            // Counts back over trailing digits: for text "R15" the length drops
                            // from 3 to 1, so "R" is kept and the digits are replaced by
                            // D_CODE_FORMAT.
                            while ( aSkipStrLength > 0 && Char.IsDigit(aMark.Text[aSkipStrLength - 1]) )
                                aSkipStrLength--;

                            #endregion

                            aFormatString += aMark.Text.Substring(0, aSkipStrLength) + LocalizableStrings.D_CODE_FORMAT;
                            break;
                        }
                    case ArgumentTypedToolStripButton.ArgumentType.Text: { aFormatString += aMark.Text; break; }
                    case ArgumentTypedToolStripButton.ArgumentType.Skip:
                        {
                            // A word that is a single skip entry, for example one with no marks,
                            // is written as the filler character instead of its bracketed text.
                            aFormatString += theMarkedEntries.Count == 1 ? LocalizableStrings.FILLER_CHAR.ToString() : "[" + aMark.Text + "]";
                            break;
                        }
                }
            }

            return aFormatString;
        }
    }
}
