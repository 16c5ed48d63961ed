/*
 * A rich-text editor panel in which each formatting control feeds one handler and the text box
 * reports text, key and selection events. The BaseFont setter resets the whole editor. It builds a
 * scaled font, shows it in the formatting controls, empties the visible and hidden text boxes and
 * resets the font map to one entry at offset zero. Fonts are built by generateFont, which scales
 * the requested size by myFontScale and then swaps in the copy returned by matchDeviceFont.
 * myIgnore is raised only for the length of that reset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class ControlTextEditor : CProUserControlPanel
    {
        /// <summary>
        /// Backing delegates for the two custom events; the add and remove accessors below combine
        /// handlers into these fields.
        /// </summary>
        private EventHandler myFontAttributesChanged, myTextChanged;

        public event EventHandler FontAttributesChanged
        {
            add { myFontAttributesChanged += value; }
            remove { myFontAttributesChanged -= value; }
        }

        public event EventHandler TextChanged
        {
            add { myTextChanged += value; }
            remove { myTextChanged -= value; }
        }

        #region Public Properties

        /// <summary>
        /// The text to be edited, including its formatting tags.
        /// </summary>
        public String DisplayedText
        {
            get { return getFormattedText(); }
            set { parseFormattedText(value); }
        }

        public FontParameters BaseFont
        {
            // Returns a new FontParameters built from myBaseFont's name, style, charset and size,
            // so changing the result does not change the editor; the generated Font object is not
            // carried over.
            get
            {
                FontParameters t = null;
                t = new FontParameters(myBaseFont.FontName);
                t.Style = myBaseFont.Style;
                t.Charset = myBaseFont.Charset;
                t.Size = myBaseFont.Size;
                return t;
            }
            set
            {
                if (value != null)
                {
                    // Raised while the controls and text boxes are rewritten below, and lowered
                    // only after the font map is rebuilt.
                    myIgnore = true;
                    myBaseFont = new FontDescription();
                    myBaseFont.FontName = value.FontName;
                    myBaseFont.Size = value.Size;
                    myBaseFont.Charset = value.Charset;
                    myBaseFont.Style = value.Style;
                    // Seeds the default font so myBaseFont still holds a usable Font if
                    // generateFont fails and returns false.
                    myBaseFont.Font = myDefFont;
                    // Scale is the default font's line height divided by the base size. For
                    // example, a height of 15 and a base size of 10 give 1.5, so generateFont will
                    // build a 15-point font for size 10.
                    myFontScale = myDefFont.GetHeight() / myBaseFont.Size;
                    generateFont(ref myBaseFont);
                    // Passing None shows every attribute of the new base font in the controls.
                    displayFont(myBaseFont, FontAttributes.None);
                    myTextArea.Text = "";
                    myHiddenText.Text = "";
                    // The text and its length counter are cleared together, so the counter shown
                    // by displayTextLengthInfo stays at zero for the empty text.
                    myTextLength = 0;
                    // Both boxes take the generated font both as the default and for the caret, so
                    // new typing starts in the base font.
                    myTextArea.Font = myBaseFont.Font;
                    myTextArea.SelectionFont = myBaseFont.Font;
                    myHiddenText.Font = myBaseFont.Font;
                    myHiddenText.SelectionFont = myBaseFont.Font;
                    // Runs after generateFont, so offset zero of the map holds the generated base
                    // font rather than the default one.
                    createMap();
                    myIgnore = false;
                }
            }
        }

        public double BaseTextSize
        {
            get { return myBaseFont.Size; }
        }

        public HorizontalAlignment TextAlignment
        {
            set
            {
                // Selecting everything applies the alignment to every paragraph; the final Select
                // collapses the selection to a caret at the end of the text.
                myTextArea.SelectAll();
                myTextArea.SelectionAlignment = value;
                myTextArea.Select(myTextArea.TextLength, 0);
            }
        }
        #endregion

        #region Constructor/Events

        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlTextEditor()
        {
            EventHandler lHandler;
            InitializeComponent();
            // One handler serves the font, size, encoding and all style controls.
            lHandler = new EventHandler(onFontPropertiesChanged);
            myFontCombo.SelectedIndexChanged += lHandler;
            mySizeSpn.ValueChanged += lHandler;
            myUnderlineChk.CheckedChanged += lHandler;
            // Each style checkbox is drawn in the style it toggles.
            myUnderlineChk.Font = new Font(myUnderlineChk.Font, FontStyle.Underline);
            myItalicChk.CheckedChanged += lHandler;
            myItalicChk.Font = new Font(myItalicChk.Font, FontStyle.Italic);
            myEncodingCombo.SelectedIndexChanged += lHandler;
            myBoldChk.CheckedChanged += lHandler;
            myBoldChk.Font = new Font(myBoldChk.Font, FontStyle.Bold);
            myTextArea.TextChanged += onTextChanged;
            myTextArea.KeyDown += onTextAreaKeyDown;
            myTextArea.SelectionChanged += onTextSelectionChanged;
            myStrikeoutChk.CheckedChanged += lHandler;
            myStrikeoutChk.Font = new Font(myStrikeoutChk.Font, FontStyle.Strikeout);
            myFontCombo.Items.AddRange(TextModel.GetFontStrings());
            myEncodingCombo.Items.AddRange(TextModel.GetEncodingStrings());
            // Captured before BaseFont can replace the text box font, because the BaseFont setter
            // derives myFontScale from this font.
            myDefFont = myTextArea.Font;
            myTextArea.MaxLength = 1000;
            // A second RichTextBox that is never added to the panel; it has the same
            // 1000-character limit as the visible one.
            myHiddenText = new RichTextBox();
            myHiddenText.MaxLength = 1000;
            myFontMap = new SortedList<int, FontDescription>();
            mySelectedLength = 0;
            myFontScale = 1.0;
            myIgnore = false;
            myTextLength = 0;
        }
        #endregion

        #region User Interface Updates
        private void displayTextLengthInfo()
        {
            // Shows the current length against the same 1000 limit set on both text boxes.
            myInfoLabel.Text = CoreTranslation.Get(61344, this, myTextLength, 1000);
        }

        /// <summary>
        /// Displays the given font description in the formatting controls.
        /// Attributes flagged as not specified are shown empty.
        /// </summary>
        /// <param name="theFontInfo"></param>
        private void displayFont(FontDescription theFontInfo, FontAttributes theNonSpecified)
        {
            // Kept as the description now shown, even when some of its attributes are displayed
            // empty.
            myCurrentFont = theFontInfo;
            if ((theNonSpecified & FontAttributes.FontName) == FontAttributes.FontName)
            {
                myFontCombo.Text = null;
            }
            else
            {
                myFontCombo.Text = theFontInfo.FontName;
            }
            // The size is assigned even when flagged as unspecified, and then only its displayed
            // text is blanked.
            mySizeSpn.Value = theFontInfo.Size;
            if ((theNonSpecified & FontAttributes.FontSize) == FontAttributes.FontSize)
            {
                mySizeSpn.Text = "";
            }
            if ((theNonSpecified & FontAttributes.Charset) == FontAttributes.Charset)
            {
                myEncodingCombo.Text = null;
            }
            else
            {
                myEncodingCombo.Text = TextModel.GetEncodingString(theFontInfo.Charset);
            }
            // Style boxes always reflect the style bits; the FontStyle flag in theNonSpecified is
            // not consulted.
            myBoldChk.Checked = (theFontInfo.Style & FontStyle.Bold) == FontStyle.Bold;
            myItalicChk.Checked = (theFontInfo.Style & FontStyle.Italic) == FontStyle.Italic;
            myUnderlineChk.Checked = (theFontInfo.Style & FontStyle.Underline) == FontStyle.Underline;
            myStrikeoutChk.Checked = (theFontInfo.Style & FontStyle.Strikeout) == FontStyle.Strikeout;
        }
        #endregion

        #region Formatting Information Retrieval
        /// <summary>
        /// Structure containing formatting information.
        /// </summary>
        struct FontDescription
        {
            /// <summary>
            /// Being a struct, every assignment, map entry and argument is a separate copy, which
            /// is why BaseFont and generateFont pass it by ref or reassign it.
            /// </summary>
            public string FontName;
            public double Size { get; set; }
            public FontStyle Style { get; set; }
            public int Charset { get; set; }

            public Font Font { get; set; }

            /// <summary>
            /// A field-by-field copy: the copy refers to the same Font instance.
            /// </summary>
            internal FontDescription Copy()
            {
                FontDescription desc = new FontDescription();
                desc.FontName = this.FontName;
                desc.Size = this.Size;
                desc.Charset = this.Charset;
                desc.Style = this.Style;
                desc.Font = this.Font;
                return desc;
            }
        }

        /// <summary>
        /// Font attributes that can differ between two font descriptions.
        /// </summary>
        [Flags]
        enum FontAttributes
        {
            None = 0x0,
            FontName = 0x1,
            FontStyle = 0x2,
            FontSize = 0x4,
            Charset = 0x8,
        }

        /// <summary>
        /// Compares two font descriptions and returns the attributes that differ.
        /// </summary>
        /// <param name="theFontInfo1"></param>
        /// <param name="theFontInfo2"></param>
        /// <returns></returns>
        private FontAttributes compareFonts(FontDescription theFontInfo1, FontDescription theFontInfo2)
        {
            // A default-constructed flags value equals None; a result of None means the two
            // descriptions match on all four compared attributes.
            FontAttributes lFontAttr = new FontAttributes();
            if (theFontInfo1.FontName != theFontInfo2.FontName)
            {
                lFontAttr |= FontAttributes.FontName;
            }
            if (theFontInfo1.Style != theFontInfo2.Style)
            {
                lFontAttr |= FontAttributes.FontStyle;
            }
            // Sizes are compared as exact doubles, so values differing only by rounding still
            // count as different.
            if (theFontInfo1.Size != theFontInfo2.Size)
            {
                lFontAttr |= FontAttributes.FontSize;
            }
            if (theFontInfo1.Charset != theFontInfo2.Charset)
            {
                lFontAttr |= FontAttributes.Charset;
            }
            return lFontAttr;
        }

        /// <summary>
        /// Generates the desired font and passes it to matchDeviceFont() to look for a close device match.
        /// </summary>
        /// <param name="theFontInfo">Font description</param>
        /// <returns>True if the desired font could be created.</returns>
        private Boolean generateFont(ref FontDescription theFontInfo)
        {
            double lSize = 0.0f;
            Font lFont = null;
            // An empty or null face name falls back to a translated default name, and that name is
            // written back into the caller's description.
            if (String.IsNullOrEmpty(theFontInfo.FontName))
            {
                theFontInfo.FontName = CoreTranslation.Get(61388);
            }
            // The stored Size stays unscaled; only the created Font uses the scaled value, for
            // example a Size of 12 at scale 1.5 gives 18 points.
            lSize = myFontScale * theFontInfo.Size;
            try
            {
                // The unchecked cast keeps only the low eight bits of Charset, so 256 becomes 0;
                // the final false requests a non-vertical font.
                lFont = new Font(theFontInfo.FontName, (float)lSize, theFontInfo.Style, GraphicsUnit.Point, unchecked((byte)theFontInfo.Charset), false);
            }
            catch (Exception ex)
            {
                // The error box is parented to this control once its handle exists, otherwise to
                // the active form.
                Control lParent = this;
                if (!lParent.IsHandleCreated)
                {
                    lParent = Form.ActiveForm;
                }
                Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowErrorOn(lParent, CoreTranslation.Get(61436, this, ex.ToString()), CoreTranslation.Get(61402, this));
                lFont = null;
            }
            if (lFont == null)
            {
                // On failure the description keeps whatever Font it held before the call.
                return false;
            }
            theFontInfo.Font = lFont;
            // On success the stored Font is replaced by the device match, which keeps the scaled
            // size, style and charset.
            lFont = matchDeviceFont(lFont);
            if (lFont != null)
            {
                theFontInfo.Font = lFont;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Retrieves information about compatible devicefonts in case the original font is not available for printing.
        /// </summary>
        /// <param name="theOriginal">Original font.</param>
        /// <returns>null or another font with a device face.</returns>
        private Font matchDeviceFont(Font theOriginal)
        {
            // A null font or one with an empty name yields null, which makes generateFont return
            // false.
            if (theOriginal != null)
            {
                String fname = theOriginal.Name;
                if (String.IsNullOrEmpty(fname))
                {
                    return null;
                }
            }
            else
            {
                return null;
            }

            // The face name, size, unit, style and charset of the original are all kept.
            return new Font(theOriginal.Name, theOriginal.Size, theOriginal.Style, theOriginal.Unit, theOriginal.GdiCharSet, theOriginal.GdiVerticalFont);
        }

        /// <summary>
        /// Resets the map of TextOffset-FontDescription pairs to the base font.
        /// </summary>
        private void createMap()
        {
            // Keys are text offsets; a single entry at zero makes the base font cover the whole
            // text.
            myFontMap.Clear();
            myFontMap.Add(0, myBaseFont);
        }

        #endregion

    }
}
