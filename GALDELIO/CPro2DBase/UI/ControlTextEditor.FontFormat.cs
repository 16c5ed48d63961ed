/*
 * Converts between the editor's rich text and a plain string in which font changes are written as
 * tags such as "<f1Arial|h12.00|bs1>". fontFormatString builds one tag holding only the attribute
 * groups flagged as different. parseFormattedText clears the text area and runs createMap. It then
 * walks the string, inserting plain runs as text and passing each tag's content to
 * appendFontFormat. appendFontFormat takes the last font in myFontMap (or myBaseFont), applies the
 * flags, and records and selects the result. myIgnore stays true for the whole parse.
 */
namespace GALDELIO.CPro2DBase.UI
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Linq;

  using GALDELIO.Core.UI.Common.CoreResources.Controls;
  using GALDELIO.Core.Utility;

public partial class ControlTextEditor : CProUserControlPanel
  {
    /// <summary>
    /// Only groups set in theDifference are written. The name flag is "f2" for "Symbol" and "f1"
    /// otherwise, followed by the name. Each style bit is compared against thePrevious separately.
    /// For example, FontSize|FontStyle flagged with size 12 and bold newly on gives
    /// "&lt;h12.00|bs1&gt;".
    /// </summary>
    string fontFormatString(FontDescription theFontInfo, FontDescription thePrevious, FontAttributes theDifference)
    {
      List<string> aFontFlags;
      string aFormatString;

      aFontFlags = new List<string>();
      if ((theDifference & FontAttributes.FontName) != 0)
      {
        aFontFlags.Add(string.Format("f{1}{0}", theFontInfo.FontName, theFontInfo.FontName == @"Symbol" ? "2" : "1"));
      }

      if ((theDifference & FontAttributes.Charset) != 0)
      {
        aFontFlags.Add(string.Format("c{0}", theFontInfo.Charset));
      }

      if ((theDifference & FontAttributes.FontSize) != 0)
      {
        // Invariant culture keeps '.' as the decimal separator, which matches the invariant parse
        // in appendFontFormat; 10.5 becomes "10.50".
        aFontFlags.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "h{0:0.00}", theFontInfo.Size));
      }

      if ((theDifference & FontAttributes.FontStyle) != 0)
      {
        if ((theFontInfo.Style & FontStyle.Bold) != (thePrevious.Style & FontStyle.Bold))
        {
          aFontFlags.Add(string.Format("bs{0}", (theFontInfo.Style & FontStyle.Bold) == FontStyle.Bold ? "1" : "0"));
        }

        if ((theFontInfo.Style & FontStyle.Italic) != (thePrevious.Style & FontStyle.Italic))
        {
          aFontFlags.Add(string.Format("is{0}", (theFontInfo.Style & FontStyle.Italic) == FontStyle.Italic ? "1" : "0"));
        }

        if ((theFontInfo.Style & FontStyle.Underline) != (thePrevious.Style & FontStyle.Underline))
        {
          aFontFlags.Add(string.Format("us{0}", (theFontInfo.Style & FontStyle.Underline) == FontStyle.Underline ? "1" : "0"));
        }

        if ((theFontInfo.Style & FontStyle.Strikeout) != (thePrevious.Style & FontStyle.Strikeout))
        {
          aFontFlags.Add(string.Format("st{0}", (theFontInfo.Style & FontStyle.Strikeout) == FontStyle.Strikeout ? "1" : "0"));
        }
      }

      if (aFontFlags.Count > 0)
      {
        // Aggregate throws on an empty sequence, hence the count check; '|' is the separator
        // appendFontFormat splits on.
        aFormatString = string.Format("<{0}>", aFontFlags.Aggregate((a, b) => a + '|' + b));
      }
      else
      {
        aFormatString = string.Empty;
      }

      return aFormatString;
    }
    /// <summary>
    /// For "ab&lt;h12.00&gt;cd", "ab" is inserted, "h12.00" goes to appendFontFormat, then "cd" is
    /// inserted.
    /// </summary>
    void parseFormattedText(string theString)
    {
      int aCurrentPosition, aFormatStart, aFormatEnd;

      myIgnore = true;
      myTextArea.Text = "";
      createMap();
      if (!string.IsNullOrEmpty(theString))
      {
        aCurrentPosition = 0;
        while (aCurrentPosition < theString.Length)
        {
          aFormatStart = theString.IndexOf("<", aCurrentPosition); // find next format start
          if (aFormatStart < 0)
          { // no further format, append rest
            myTextArea.SelectedText = theString.Substring(aCurrentPosition);
            break;
          }

          // A tag right at the current position has no text before it, so nothing is inserted.
          if (aFormatStart > aCurrentPosition)
          {
            myTextArea.SelectedText = theString.Substring(aCurrentPosition, aFormatStart - aCurrentPosition); // append normal text
          }

          // The search for '>' starts one character past '<', which is not part of the payload
          // passed on. A format with no closing '>' drops the rest of the string.
          aFormatEnd = theString.IndexOf(">", aFormatStart + 1); // find next format end
          if (aFormatEnd < 0)
          { // bad format, not found
            break;
          }

          // format found
          appendFontFormat(theString.Substring(aFormatStart + 1, aFormatEnd - aFormatStart - 1));
          aCurrentPosition = aFormatEnd + 1; // place position behind format end
        }
      }

      // Taken after every insertion, so it counts only the visible text without tags.
      myTextLength = myTextArea.TextLength;
      displayTextLengthInfo();
      myIgnore = false;
    }

    /// <summary>
    /// Flags are applied left to right, so a later flag of the same kind overrides an earlier one;
    /// an empty payload such as "&lt;&gt;" changes nothing.
    /// </summary>
    void appendFontFormat(string theFontString)
    {
      bool aFontChange;
      FontDescription aNewFont, aCurrentFont;
      string[] aFlags;
      string aFlag;
      double aFontSize;
      int aCharset;

      if (string.IsNullOrEmpty(theFontString))
      {
        return;
      }

      // Before the first tag the map is empty and the base font is the starting point.
      aCurrentFont = myBaseFont;
      if (myFontMap.Count > 0)
      {
        aCurrentFont = myFontMap.Values[myFontMap.Count - 1];
      }

      // Works on a copy so the font already stored in the map is not altered.
      aNewFont = aCurrentFont.Copy();
      aFontChange = false;
      aFlags = theFontString.Split('|');
      foreach (string aFlagEntry in aFlags)
      {
        aFlag = aFlagEntry;
        if (aFlag.StartsWith(@"f1") || aFlag.StartsWith(@"f2")) // font flag
        {
          aNewFont.FontName = aFlag.Substring(2); // get font name
          aFontChange = true;
        }

        if (aFlag.StartsWith(@"c")) // charset flag
        {
          // A value that does not parse as an int is skipped without marking a change.
          if (int.TryParse(aFlag.Substring(1), out aCharset)) // check if value parseable as int
          {
            aNewFont.Charset = aCharset;
            aFontChange = true;
          }
        }

        if (aFlag.StartsWith(@"h")) // font height flag
        {
          if (double.TryParse(aFlag.Substring(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out aFontSize)) // check if font size is double
          {
            aNewFont.Size = aFontSize; // set new font size
            aFontChange = true;
          }
        }

        if (aFlag.StartsWith(@"b") && aFlag.Length == 3) // bold flag
        {
          // Any third character other than '1' clears the bit, so "bsx" acts like "bs0".
          if (aFlag[2] == '1')
          {
            aNewFont.Style = aNewFont.Style | FontStyle.Bold;
          }
          else
          {
            aNewFont.Style = aNewFont.Style & ~FontStyle.Bold;
          }
        }

        if (aFlag.StartsWith(@"i") && aFlag.Length == 3) // italic flag
        {
          if (aFlag[2] == '1')
          {
            aNewFont.Style = aNewFont.Style | FontStyle.Italic;
          }
          else
          {
            aNewFont.Style = aNewFont.Style & ~FontStyle.Italic;
          }
        }

        if (aFlag.StartsWith(@"u") && aFlag.Length == 3) // underline flag
        {
          if (aFlag[2] == '1')
          {
            aNewFont.Style = aNewFont.Style | FontStyle.Underline;
          }
          else
          {
            aNewFont.Style = aNewFont.Style & ~FontStyle.Underline;
          }
        }

        if (aFlag.StartsWith(@"s") && aFlag.Length == 3) // strikeout flag
        {
          if (aFlag[2] == '1')
          {
            aNewFont.Style = aNewFont.Style | FontStyle.Strikeout;
          }
          else
          {
            aNewFont.Style = aNewFont.Style & ~FontStyle.Strikeout;
          }
        }

        // Style flags mark a change only through this comparison; turning bold on and then off
        // within one tag leaves the style equal and marks nothing.
        if (aNewFont.Style != aCurrentFont.Style)
        {
          aFontChange = true;
        }
      }

      // generateFont receives the font by ref and must return true. The entry is keyed by the
      // current text length, so two tags at the same position leave only the later font.
      if (aFontChange && generateFont(ref aNewFont))
      {
        myFontMap[myTextArea.TextLength] = aNewFont;
        myTextArea.SelectionFont = aNewFont.Font;
      }
    }
  }
}
