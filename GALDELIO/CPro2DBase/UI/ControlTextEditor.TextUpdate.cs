/*
 * Keeps a rich text box and a font map in step while the user pastes or changes font attributes,
 * and turns the map into marked-up text. The map's keys are character positions where a new font
 * starts, and text before the first key uses the base font. Pasting and font edits first update
 * the map, then copy the visible box's RTF into the hidden box, let updateText reapply the fonts
 * there, and copy the result back. The myIgnore flag is set around these writes so that events
 * they raise do not run the font handler again.
 */
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using System;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.OCC;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI {
  public partial class ControlTextEditor : CProUserControlPanel {
    private void pasteFromClipboard() {
      // Without RTF on the clipboard, the box's own paste is used and the font map is left as it
      // is.
      if (!Clipboard.ContainsText(TextDataFormat.Rtf)) {
        myTextArea.Paste();
        return;
      }
      var aRtf = Clipboard.GetText(TextDataFormat.Rtf);
      var aText = Clipboard.GetText(TextDataFormat.UnicodeText);
      myHiddenText.Rtf = aRtf;
      // The hidden box holds the parsed RTF, so its length is the number of pasted characters.
      int aLenDiff = myHiddenText.TextLength;
      int aStart = myTextArea.SelectionStart;
      int aLen = myTextArea.SelectionLength;
      // The total length is capped at 1000: with 990 characters, nothing selected and 20 pasted,
      // aLenDiff becomes 10 and only 10 characters are inserted.
      if (myTextLength - aLen + aLenDiff > 1000) {
        aLenDiff = 1000 + aLen - myTextLength;
        aText = aText.Substring(0, aLenDiff);
      }

      Font aRefFont = myHiddenText.Font;
      float aMinSize = 0f;
      // Finds the smallest pasted font size; aRefFont ends as the last pasted character's font.
      for (int i = 0; i < aLenDiff; ++i) {
        myHiddenText.Select(i, 1);
        aRefFont = myHiddenText.SelectionFont;
        if (i == 0 || aRefFont.Size < aMinSize)
          aMinSize = aRefFont.Size;
      }

      // When the whole text is replaced, the pasted font becomes the new base font but keeps the
      // old base size, and the map is rebuilt.
      if (myTextArea.SelectionLength == myTextLength) {
        var aNewFont = new FontDescription();
        aNewFont.FontName = aRefFont.OriginalFontName;
        if (string.IsNullOrEmpty(aNewFont.FontName))
          aNewFont.FontName = aRefFont.Name;
        aNewFont.Charset = aRefFont.GdiCharSet;
        aNewFont.Size = myBaseFont.Size;
        aNewFont.Style = aRefFont.Style;
        if (generateFont(ref aNewFont)) {
          myBaseFont = aNewFont;
          myTextArea.Font = myBaseFont.Font;
          myTextArea.SelectionFont = myBaseFont.Font;
          createMap();
        }
      } else {
        // Otherwise the map is adjusted for the removed selection first, then for the inserted
        // length at the same start.
        if (aLen > 0)
          resizeFontMap(aStart + aLen, -aLen);
        resizeFontMap(aStart, aLenDiff);
      }

      myIgnore = true;
      myTextArea.SelectedText = aText;
      myTextLength = myTextArea.TextLength;

      // Finds the map entry in effect at the insertion point; aFont2 is the font just before it,
      // so the first pasted character gets an entry only if it differs.
      int aIndex = 0;
      for (; aIndex < myFontMap.Count; ++aIndex) {
        if (myFontMap.Keys[aIndex] > aStart) break;
      }
      int aOldIndex = aIndex > 0 ? aIndex - 1 : 0;
      FontDescription aOldFont = myFontMap.Values[aOldIndex];
      double aRefSize = aOldFont.Size;
      FontDescription aFont2 = aOldFont;
      if (myFontMap.Keys[aOldIndex] == aStart) {
        if (aOldIndex > 0)
          aFont2 = myFontMap.Values[aOldIndex - 1];
        else
          aFont2 = myBaseFont;
      }

      for (int i = 0; i < aLenDiff; ++i) {
        myHiddenText.Select(i, 1);
        Font aCharFont = myHiddenText.SelectionFont;
        var aFontDesc = new FontDescription();
        aFontDesc.FontName = aCharFont.OriginalFontName;
        if (string.IsNullOrEmpty(aFontDesc.FontName))
          aFontDesc.FontName = aCharFont.Name;
        aFontDesc.Charset = aCharFont.GdiCharSet;
        // Sizes are scaled so the smallest pasted font takes the size at the insertion point: with
        // aRefSize 3.5 and pasted sizes 10 and 20, the results are 3.5 and 7.
        aFontDesc.Size = Math.Round(aRefSize * aCharFont.Size / aMinSize, NumberProvider.GetDefaultPrecision(LengthUnits.Millimeter));
        aFontDesc.Style = aCharFont.Style;
        if (compareFonts(aFontDesc, aFont2) != FontAttributes.None) {
          if (generateFont(ref aFontDesc))
            myFontMap[aStart + i] = aFontDesc;
          aFont2 = aFontDesc;
        }
      }

      int aEnd = aStart + aLenDiff;
      // If text follows the paste and the last pasted font differs, the old font is restored at
      // aEnd so the following text keeps it.
      if (myTextLength > aEnd && !myFontMap.ContainsKey(aEnd) && compareFonts(aFont2, aOldFont) != FontAttributes.None) {
        myFontMap[aEnd] = aOldFont;
      }

      myHiddenText.Rtf = myTextArea.Rtf;
      updateText(aStart, aEnd);
      myTextArea.Rtf = myHiddenText.Rtf;
      displayTextLengthInfo();
      myIgnore = false;
      // Places the caret after the pasted text before the change is reported.
      myTextArea.Select(aEnd, 0);
      onTextChanged(this, EventArgs.Empty);
    }

    private void onFontPropertiesChanged(object sender, EventArgs e) {
      if (myIgnore) return;
      myIgnore = true;
      FontDescription aNewFont = new FontDescription();
      FontAttributes aChanges = FontAttributes.None;
      FontStyle aStyle = FontStyle.Regular;
      // aOff holds the check box state for a style toggle and stays true for the other controls.
      bool aOff = true;

      // Only the attribute of the control that raised the event is set, and aChanges flags it for
      // getModifiedFont.
      if (sender == myFontCombo && myFontCombo.SelectedItem != null){
        aNewFont.FontName = myFontCombo.SelectedItem.ToString();
        aChanges |= FontAttributes.FontName;
      } else if (sender == mySizeSpn && !string.IsNullOrEmpty(mySizeSpn.Text)){
        aNewFont.Size = mySizeSpn.RealValue;
        aChanges |= FontAttributes.FontSize;
      } else if (sender == myEncodingCombo && myEncodingCombo.SelectedItem != null){
        aNewFont.Charset = TextModel.GetEncodingValue(myEncodingCombo.SelectedItem.ToString());
        aChanges |= FontAttributes.Charset;
      } else if (sender == myBoldChk){
        aChanges |= FontAttributes.FontStyle;
        aStyle |= FontStyle.Bold;
        aOff = myBoldChk.Checked;
      } else if (sender == myItalicChk){
        aChanges |= FontAttributes.FontStyle;
        aStyle |= FontStyle.Italic;
        aOff = myItalicChk.Checked;
      } else if (sender == myUnderlineChk){
        aChanges |= FontAttributes.FontStyle;
        aStyle |= FontStyle.Underline;
        aOff = myUnderlineChk.Checked;
      } else if (sender == myStrikeoutChk){
        aChanges |= FontAttributes.FontStyle;
        aStyle |= FontStyle.Strikeout;
        aOff = myStrikeoutChk.Checked;
      }

      if (myTextArea.SelectionLength == myTextLength) {
        if ((aChanges & FontAttributes.FontSize) == FontAttributes.FontSize) {
          // Changing the size with all text selected also sets the scale: a default size of 10 and
          // a new size of 5 give 2.
          myFontScale = myDefFont.Size / aNewFont.Size;
        }
        myBaseFont = getModifiedFont(myBaseFont, aNewFont, aChanges, aStyle, aOff);
      }
      myCurrentFont = getModifiedFont(myCurrentFont, aNewFont, aChanges, aStyle, aOff);

      if (myTextArea.SelectionLength > 0) {
        myHiddenText.Rtf = myTextArea.Rtf;
        updateMap(aNewFont, aChanges, aStyle, aOff);
        int aStart = myTextArea.SelectionStart;
        int aLen = myTextArea.SelectionLength;
        updateText(aStart, aStart + aLen);
        myTextArea.Rtf = myHiddenText.Rtf;
        myTextArea.Select(aStart, aLen);
      } else {
        myTextArea.SelectionFont = myCurrentFont.Font;
        if (myTextLength == 0) {
          createMap();
        }
      }
      myIgnore = false;
      if (myFontAttributesChanged != null) {
        myFontAttributesChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Reapplies mapped fonts to the hidden box between theStartPos and theNextPos; each segment
    /// runs from one key to the next and uses the font of the earlier entry. With keys 5 and 10 and
    /// a range from 3 to 12, positions 3 to 5 get the base font, 5 to 10 the first entry's font and
    /// 10 to 12 the second's.
    /// </summary>
    private void updateText(int theStartPos, int theNextPos) {
      FontDescription aFontDesc = myBaseFont;
      int aStart = 0;

      for (int aCurrent = 0; aCurrent < myFontMap.Count; ++aCurrent) {
        FontDescription aNextDesc = myFontMap.Values[aCurrent];
        int aEnd = myFontMap.Keys[aCurrent];

        if (aEnd > theStartPos) {
          if (aStart < theStartPos)
            aStart = theStartPos;
          if (aEnd > theNextPos)
            aEnd = theNextPos;
          myHiddenText.Select(aStart, aEnd - aStart);
          myHiddenText.SelectionFont = aFontDesc.Font;
        }
        aFontDesc = aNextDesc;
        aStart = aEnd;
        // The early exit relies on keys being in ascending order.
        if (aStart >= theNextPos) break;
      }
      // Covers the tail after the last key with the last mapped font.
      if (aStart < theNextPos) {
        if (aStart < theStartPos)
          aStart = theStartPos;
        myHiddenText.Select(aStart, theNextPos - aStart);
        myHiddenText.SelectionFont = aFontDesc.Font;
      }
    }

    /// <summary>
    /// Inserts a format string wherever a map entry changes the font from the previous one.
    /// </summary>
    private string getFormattedText() {
      string aFontString, aText = myTextArea.Text;
      int aPos = 0;
      var aPrevFont = myBaseFont;
      FontAttributes aChanges = FontAttributes.None;

      for (int i = 0; i < myFontMap.Count; ++i) {
        var aFontDef = myFontMap.Values[i];
        aChanges = compareFonts(aFontDef, aPrevFont);
        if (aChanges != FontAttributes.None) {
          aFontString = fontFormatString(aFontDef, aPrevFont, aChanges);
          aText = aText.Insert(myFontMap.Keys[i] + aPos, aFontString);
          // Keys count plain-text positions, so later inserts are shifted by all earlier inserts:
          // a 3-character string at key 3 moves key 7 to position 10.
          aPos += aFontString.Length;
        }
        aPrevFont = aFontDef;
      }

      return aText;
    }
  }
}
