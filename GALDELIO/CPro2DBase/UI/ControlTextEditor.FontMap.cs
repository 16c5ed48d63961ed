/*
 * Keeps a sorted map from character offsets to FontDescription in step with the rich text box.
 * Each key is the offset where a run of one font begins, and the run lasts until the next key.
 * onTextChanged turns each edit into a deletion, an insertion or both, and passes them to
 * resizeFontMap, which shifts, splits and merges runs. updateMap applies a font change to the
 * selection, and getFontInfo reports the font at the caret or selection and which attributes vary
 * inside it. myIgnore keeps the handlers from re-entering, and mySelectedLength carries the
 * selection length over to the next text change.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.FaultMonitor;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI {
    public partial class ControlTextEditor : CProUserControlPanel {
        #region private methods

        /// <summary>
        /// Rewrites the map over the range from SelectionStart to SelectionStart+SelectionLength.
        /// Each run overlapping that range gets getModifiedFont of its own old font, the text after
        /// the range keeps its font under a new key, and equal neighbours are merged. Example: map
        /// {0:A,10:B} with text length 20 and selection 5..15 gives {0:A,5:A',10:B',15:B}.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateMap(FontDescription theNewFont, FontAttributes theModified, FontStyle theNewStyle, bool theAppend) {
            if (myTextArea.SelectionLength == 0) {
                return;
            }

            // Find start and end position of the selected text
            int startPos = myTextArea.SelectionStart;
            int endPos = startPos + myTextArea.SelectionLength;

            // Find the map entry the start position lies in
            int pos = 0;
            // pos ends as the count of keys at or below startPos, so the entry before it is the
            // run holding startPos; if no key is that low, the first entry is used.
            while (pos < myFontMap.Count && myFontMap.Keys[pos] <= startPos) {
                pos++;
            }
            int startIndex = Math.Max(pos - 1, 0);
            FontDescription oldFont = myFontMap.Values[startIndex];
            // Adds a key at startPos to split the run, or replaces the run that already starts
            // there.
            myFontMap[startPos] = getModifiedFont(oldFont, theNewFont, theModified, theNewStyle, theAppend);

            // Update all following entries within the selection
            int lastPos = startPos;
            for (pos = startIndex + 1; pos < myFontMap.Count; pos++) {
                int curPos = myFontMap.Keys[pos];
                // If startPos was just added, it is the entry at startIndex+1, and it is skipped
                // here.
                if (curPos <= startPos) {
                    continue;
                }
                if (curPos >= endPos) {
                    break;
                }
                checkCodePage(myFontMap[lastPos], oldFont, lastPos, curPos);
                // oldFont keeps the unmodified font of the last run entered, which is the font the
                // text after the selection must keep.
                oldFont = myFontMap.Values[pos];
                myFontMap[curPos] = getModifiedFont(oldFont, theNewFont, theModified, theNewStyle, theAppend);
                lastPos = curPos;
            }

            if (lastPos < endPos) {
                checkCodePage(myFontMap[lastPos], oldFont, lastPos, endPos);
            }

            // Keep the original font behind the selection
            if (!myFontMap.ContainsKey(endPos) && endPos < myTextLength) {
                // Without this key, the text from endPos to the next run would take the modified
                // font. At the text end no key is needed.
                myFontMap[endPos] = oldFont;
            }

            // Remove entries that equal their predecessor
            if (myFontMap.Keys[startIndex] == startPos) {
                // When the selection starts on an existing key, the modified run must also be
                // compared with the run before it.
                startIndex = Math.Max(startIndex - 1, 0);
            }
            FontDescription prevFont = myFontMap.Values[startIndex];
            for (pos = startIndex + 1; pos < myFontMap.Count; pos++) {
                // Only entries up to endPos can have become equal to their predecessor.
                if (myFontMap.Keys[pos] > endPos) {
                    return;
                }
                FontDescription curFont = myFontMap.Values[pos];
                if (compareFonts(prevFont, curFont) == FontAttributes.None) {
                    // Removing the entry merges it into the previous run, and pos-- revisits the
                    // index that now holds the next entry.
                    myFontMap.RemoveAt(pos);
                    pos--;
                }
                prevFont = curFont;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkCodePage(FontDescription theNewFont, FontDescription theOldFont, int theStartPos, int theEndPos) {
        }

        /// <summary>
        /// Copies theOriginal and overwrites only the attributes flagged in theModified. The flags
        /// in theNewStyle are added when theAppend is true and cleared otherwise, so clearing Bold
        /// on a Bold|Italic run leaves Italic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FontDescription getModifiedFont(FontDescription theOriginal, FontDescription theNewFont, FontAttributes theModified, FontStyle theNewStyle, bool theAppend) {
            FontDescription result = theOriginal.Copy();
            if ((theModified & FontAttributes.FontName) == FontAttributes.FontName) {
                result.FontName = theNewFont.FontName;
            }
            if ((theModified & FontAttributes.FontSize) == FontAttributes.FontSize) {
                result.Size = theNewFont.Size;
            }
            if ((theModified & FontAttributes.Charset) == FontAttributes.Charset) {
                result.Charset = theNewFont.Charset;
            }
            if ((theModified & FontAttributes.FontStyle) == FontAttributes.FontStyle) {
                if (theAppend) {
                    result.Style = result.Style | theNewStyle;
                } else {
                    result.Style = result.Style & ~(theNewStyle);
                }
            }
            // If generateFont reports failure, the copy keeps its changed attributes but reuses
            // the original Font object.
            if (!generateFont(ref result)) {
                result.Font = theOriginal.Font;
            }

            return result;
        }

        /// <summary>
        /// Resizes the FontMap
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void resizeFontMap(int theStartPos, int theTextLength) {
            // Find the map entry the start position lies in
            int i = 0;
            // A positive theTextLength means that many characters were inserted at theStartPos. A
            // negative one means the range from theStartPos+theTextLength up to theStartPos was
            // deleted, so theStartPos is the end of that range.
            while (i < myFontMap.Count && myFontMap.Keys[i] <= theStartPos) {
                i++;
            }
            int curIndex = Math.Max(i - 1, 0);

            if (theTextLength > 0) {
                // handle text insertion case
                if (myFontMap.Keys[curIndex] == theStartPos) {
                    // A run that starts exactly at the insert point moves behind the inserted
                    // text, so the run before it is the one the insertion extends.
                    curIndex = Math.Max(curIndex - 1, 0);
                }

                // Move all following entries behind the inserted text
                for (i = myFontMap.Count - 1; i > curIndex; i--) {
                    // Walks from the last entry down, so each moved key lands above every entry
                    // not yet moved and the lower indexes stay valid.
                    int key = myFontMap.Keys[i];
                    FontDescription font = myFontMap.Values[i];
                    myFontMap.RemoveAt(i);
                    myFontMap[key + theTextLength] = font;
                }

                FontDescription originalFont = myFontMap.Values[curIndex];
                // Inserted text in the same font as its run only lengthens that run.
                if (compareFonts(originalFont, myCurrentFont) == FontAttributes.None) {
                    return;
                }

                // Keep the original font behind the inserted text
                int endPos = theStartPos + theTextLength;
                // myTextLength still holds the length from before the edit, so an insertion at the
                // old end needs no run behind it.
                if (!myFontMap.ContainsKey(endPos) && theStartPos < myTextLength) {
                    myFontMap[endPos] = originalFont;
                }
                // If the run after the insertion already has the current font, its key is dropped
                // so that run merges with the inserted text.
                if (curIndex + 1 < myFontMap.Count && compareFonts(myCurrentFont, myFontMap.Values[curIndex + 1]) == FontAttributes.None) {
                    myFontMap.RemoveAt(curIndex + 1);
                }
                myFontMap[theStartPos] = myCurrentFont;
                return;
            }

            // handle text deletion case
            int deleteStart = theStartPos + theTextLength;
            // deleteStart is the first deleted offset. The loop walks back to firstIndex, the run
            // that contains it.
            i = curIndex;
            while (i >= 0 && myFontMap.Keys[i] > deleteStart) {
                i--;
            }
            int firstIndex = Math.Max(i, 0);

            if (curIndex > firstIndex) {
                // Remove all entries within the deleted text
                i = firstIndex + 1;
                // Drops every key strictly inside the deleted range. curIndex falls by one each
                // time until it equals firstIndex+1.
                while (i < curIndex) {
                    myFontMap.RemoveAt(i);
                    curIndex--;
                }

                // lastFont is the run covering the end of the deletion; its surviving text now
                // starts at deleteStart.
                FontDescription lastFont = myFontMap.Values[curIndex];
                FontAttributes difference = compareFonts(myFontMap.Values[firstIndex], lastFont);
                myFontMap.RemoveAt(curIndex);
                curIndex--;

                if (difference != FontAttributes.None) {
                    // Keep the font of the text behind the deleted text
                    myFontMap[deleteStart] = lastFont;
                    // If deleteStart already had a key, the assignment overwrote firstIndex;
                    // otherwise the new key sits after it and curIndex moves onto it.
                    if (deleteStart != myFontMap.Keys[firstIndex]) {
                        curIndex++;
                    }
                    if (curIndex > 0 && compareFonts(lastFont, myFontMap.Values[curIndex - 1]) == FontAttributes.None) {
                        myFontMap.RemoveAt(curIndex);
                        curIndex--;
                    }
                }
            }

            // Move all following entries
            for (i = curIndex + 1; i < myFontMap.Count; i++) {
                // Example: map {0:A,5:B,10:C} and deleting 3..7 (theStartPos 7, theTextLength -4)
                // removes key 5 and adds 3:B. Shifting 10 to 6 then gives {0:A,3:B,6:C}. Ascending
                // order works because each moved key stays above deleteStart and every earlier
                // key.
                int key = myFontMap.Keys[i];
                FontDescription font = myFontMap.Values[i];
                myFontMap.RemoveAt(i);
                myFontMap[key + theTextLength] = font;
            }
        }

        /// <summary>
        /// Returns a copy of the font of the run where the range starts. theDifference is set to
        /// the OR of compareFonts across each run boundary inside the range, so the caller can tell
        /// which attributes are mixed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FontDescription getFontInfo(int theStartIndex, int theLength, out FontAttributes theDifference) {
            // Init
            int end;
            int nextPos;

            FontDescription curFont;
            int start = theStartIndex;

            // With a caret at offset 0 this gives -1, which resolves to the first entry; at the
            // text end the last run is found without stepping back.
            if (theLength == 0 && start < myTextLength) {
                // If no designated text the font description before the current cursor position will be used
                start--;
            }

            // Determine start index in map
            nextPos = 0;
            while (nextPos < myFontMap.Count) {
                if (myFontMap.Keys[nextPos] > start) {
                    break;
                }
                nextPos++;
            }
            int startIndex = Math.Max(nextPos - 1, 0);
            curFont = myFontMap.Values[startIndex].Copy();

            // Combine fonts
            theDifference = FontAttributes.None;
            // A bare caret reports no difference.
            if (theLength <= 0) {
                return curFont;
            }

            // Determine end index in map
            end = theStartIndex + theLength;

            for (nextPos = startIndex + 1; nextPos < myFontMap.Count; nextPos++) {
                // Runs starting at or after end lie outside the range.
                if (myFontMap.Keys[nextPos] >= end) {
                    break;
                }
                theDifference |= compareFonts(myFontMap.Values[nextPos - 1], myFontMap.Values[nextPos]);
            }

            return curFont;
        }

        #endregion private methods

        #region event handling

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onTextSelectionChanged(object sender, EventArgs e) {
            // Ignore call from updating the textbox contents
            if (myIgnore) {
                return;
            }

            // Only handle selection changes without modified text
            if (myTextArea.TextLength != myTextLength) {
                // While the lengths differ, the change is a text edit that onTextChanged still has
                // to fold into the map.
                return;
            }

            // myIgnore stays set while displayFont runs, so changes it makes to the text box are
            // not handled here again.
            myIgnore = true;
            FontAttributes oldFontDesc = FontAttributes.None;
            FontDescription currentFont = getFontInfo(myTextArea.SelectionStart, myTextArea.SelectionLength, out oldFontDesc);
            displayFont(currentFont, oldFontDesc);
            // Remembered so the next text change knows how much selected text it replaced.
            mySelectedLength = myTextArea.SelectionLength;
            myIgnore = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onTextChanged(object sender, EventArgs e) {
            // Ignore call from updating the textbox contents
            if (myIgnore) {
                return;
            }

            if (myTextArea.TextLength != myTextLength) {
                int lengthDiff = myTextArea.TextLength - myTextLength;
                // Maps the caret after the edit to the offset where the changed range ended before
                // the edit. Example: 4 characters selected at 10 and replaced by one typed
                // character give lengthDiff -3, caret 11 and selStart 14. The selection is deleted
                // as 10..14, then the insertion runs with selStart 10 and lengthDiff 1.
                int selStart = myTextArea.SelectionStart - lengthDiff;

                // Remove the replaced selection
                if (mySelectedLength > 0) {
                    resizeFontMap(selStart, -mySelectedLength);
                    selStart -= mySelectedLength;
                    lengthDiff += mySelectedLength;
                }

                // Update font map
                if (lengthDiff != 0) {
                    resizeFontMap(selStart, lengthDiff);
                }

                // Set only after resizing, because resizeFontMap reads the old length.
                myTextLength = myTextArea.TextLength;
                mySelectedLength = 0;

                // Text typed next continues in myCurrentFont.
                if (myTextArea.SelectionFont != myCurrentFont.Font) {
                    myTextArea.SelectionFont = myCurrentFont.Font;
                }

                // Update FontSizeInfo
                displayTextLengthInfo();
            }

            // myTextChanged is raised on every text change that myIgnore does not block, even when the length
            // stays the same.
            if (myTextChanged != null) {
                myTextChanged(this, EventArgs.Empty);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onTextAreaKeyDown(object sender, KeyEventArgs e) {
            // Stop the default and special implementation of the RTB to paste style and non-style contents of the clipboard
            // Instead always paste raw text
            if (e.KeyCode == Keys.V && e.Modifiers == Keys.Control) {
                // Stops the RichTextBox from pasting on its own. Only Control alone matches, so
                // Ctrl+Shift+V is not caught here.
                e.SuppressKeyPress = true;
                pasteFromClipboard();
            }
        }
        #endregion event handling
    }
}
