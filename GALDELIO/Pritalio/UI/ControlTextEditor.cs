/*
 * Provides a rich-text editing control whose toolbar sets font name, size, encoding and bold,
 * italic, underline and strikeout on the selection or at the caret, and which reads and writes its
 * content as plain text with inline font markers. Formatting lives in a sorted map from character
 * offset to font description, each entry starting a run that lasts until the next key. Edits,
 * typing, pastes and toolbar changes first rewrite this map, then push its fonts into the visible
 * box through a hidden RichTextBox whose Rtf is copied back. Sizes are kept in user units and
 * shown scaled so that the base size appears at the text area's designer font size. A shared flag
 * silences the control's own handlers while it changes text, selection or toolbar values, and the
 * tracked text and selection lengths let the text-changed handler work out which range an edit
 * replaced.
 */
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
  public class ControlTextEditor : UserControl
  {
    #region FontDescription

    /// <summary>
    /// Font settings of one formatting run: Size is in the size spinner's units, and Font holds the
    /// GDI font built from them at the scaled display size.
    /// </summary>
    private struct FontDescription
    {
      internal FontDescription Copy()
      {
        return new FontDescription
                 {
                   FontName = FontName,
                   Size = Size,
                   Charset = Charset,
                   Style = Style,
                   Font = Font
                 };
      }

      #region Overrides of ValueType

      public override String ToString()
      {
        return String.Format("Name=\"{0}\" Size={1:0.###} Charset={2} Style={3}", FontName, Size, Charset, Style);
      }

      #endregion

      public String FontName;
      public Double Size;
      public Int32 Charset;
      public FontStyle Style;
      public Font Font;
    }

    #endregion

    #region FontAttributes enum

    /// <summary>
    /// Used three ways: the attributes compareFonts finds different, the attributes a toolbar
    /// change modifies, and the attributes that vary over a selection, which displayFont blanks.
    /// </summary>
    [Flags]
    private enum FontAttributes
    {
      None = 0x0000,
      FontName = 0x0001,
      FontSize = 0x0002,
      Charset = 0x0004,
      FontStyle = 0x0008,
    }

    #endregion

    /// <summary>
    /// Serves as the character limit of both text boxes and as the millimetre maximum of the size
    /// spinner.
    /// </summary>
    private const int MaxLength = 1000;

    private IContainer components;
    private CProComboBox myFontCombo;
    private CProNumericUpDown mySizeSpn;
    private CProComboBox myEncodingCombo;
    private CProCheckBox myBoldChk;
    private CProCheckBox myItalicChk;
    private CProCheckBox myUnderlineChk;
    private CProCheckBox myStrikeoutChk;
    private TableLayoutPanel myMainTableLayout;
    private CProRichTextBox myTextArea;
    private CProLabel myInfoLabel;

    /// <summary>
    /// Off-screen scratch box: the visible Rtf is copied in, fonts are applied to ranges here, and
    /// the Rtf is copied back.
    /// </summary>
    private RichTextBox myHiddenText;
    /// <summary>
    /// Key is the character offset where a run begins, value its font; the font at a position is
    /// the value of the greatest key not above it. createMap seeds it with the base font at 0.
    /// </summary>
    private SortedList<Int32, FontDescription> myFontMap;
    /// <summary>
    /// Font of text no other run covers, and the reference for both the display scale and the
    /// exported markers.
    /// </summary>
    private FontDescription myBaseFont;
    /// <summary>
    /// Font shown in the toolbar and given to newly typed text; resizeFontMap assigns it to
    /// inserted ranges.
    /// </summary>
    private FontDescription myCurrentFont;
    /// <summary>
    /// Text length as of the last processed change; comparing it with the box's length tells
    /// onTextChanged how many characters were added or removed.
    /// </summary>
    private Int32 myTextLength;
    /// <summary>
    /// Selection length before the latest edit, so onTextChanged can treat a replacing keystroke as
    /// a deletion followed by an insertion.
    /// </summary>
    private Int32 mySelectedLength;
    /// <summary>
    /// Display points per size unit, chosen so the base size shows at the default font's point
    /// size.
    /// </summary>
    private Double myFontScale;
    /// <summary>
    /// The text area's designer font: the reference size for myFontScale and the fallback GDI font
    /// of a fresh base font.
    /// </summary>
    private Font myDefFont;
    /// <summary>
    /// Set while the control changes its own text, selection or toolbar, so the handlers this
    /// triggers return at once.
    /// </summary>
    private Boolean myIgnore;

    // Events
    public event EventHandler FontAttributesChanged;
    /// <summary>
    /// Hides the inherited event; raised from onTextChanged after the font map has been kept in
    /// step with the edit.
    /// </summary>
    public new event EventHandler TextChanged;

    #region Properties

    /// <summary>
    /// Content as text with inline markers of the form {\token|token}, each giving the attributes
    /// that change at that point.
    /// </summary>
    public String DisplayedText
    {
      set { parseFormattedText(value); }
      get { return getFormattedText(); }
    }

    /// <summary>
    /// Setting resets the editor: the text is cleared and the map holds only the new base font. A
    /// null value is ignored.
    /// </summary>
    public FontParameters BaseFont
    {
      set
      {
        if ((null != value))
        {
          myIgnore = true;
          myBaseFont = new FontDescription
                         {
                           FontName = value.FontName,
                           Size = value.Size,
                           Charset = value.Encoding,
                           Style = TextModel.ConvertFontFlags(value.FontFlags),
                           Font = myDefFont
                         };
          // Computed before generateFont, which multiplies by it; e.g. a 9 pt default font and a
          // base size of 2.5 give a scale of 3.6, so base text shows at 9 pt.
          myFontScale = myDefFont.SizeInPoints / myBaseFont.Size;

          // The result is not checked; if creation fails, Font keeps myDefFont as set above.
          generateFont(ref myBaseFont);
          displayFont(myBaseFont, FontAttributes.None);
          myTextArea.Text = "";
          myHiddenText.Text = "";
          myTextLength = 0;

          myTextArea.Font = myBaseFont.Font;
          myTextArea.SelectionFont = myBaseFont.Font;
          myHiddenText.Font = myBaseFont.Font;
          myHiddenText.SelectionFont = myBaseFont.Font;

          createMap();

          myIgnore = false;
        }
      }

      get
      {
        // Converts the stored description back, passing the style flags through TextModel in the
        // reverse direction.
        return new FontParameters(myBaseFont.FontName)
               {
                 Encoding = myBaseFont.Charset,
                 FontFlags = TextModel.ConvertFontFlags(myBaseFont.Style),
                 Size = myBaseFont.Size
               };
      }
    }

    public Double BaseTextSize
    {
      get { return myBaseFont.Size; }
    }

    public HorizontalAlignment TextAlignment
    {
      set
      {
        // Selecting all text applies the alignment to every paragraph; the caret is then put at
        // the end, which drops the selection.
        myTextArea.SelectAll();
        myTextArea.SelectionAlignment = value;
        myTextArea.Select(myTextArea.TextLength, 0);
      }
    }

    #endregion

    public ControlTextEditor()
    {
      InitializeComponent();

      // font size
      mySizeSpn.SetRangeForUnit(LengthUnits.MilliMeter, 0.01, MaxLength, 0.001, true);
      mySizeSpn.SetRangeForUnit(LengthUnits.Inch, 0.001, 100, 0.0001, true);
      // Each style toggle is drawn in the style it switches, as a preview.
      myBoldChk.Font = new Font(myBoldChk.Font, FontStyle.Bold);
      myItalicChk.Font = new Font(myItalicChk.Font, FontStyle.Italic);
      myUnderlineChk.Font = new Font(myUnderlineChk.Font, FontStyle.Underline);
      myStrikeoutChk.Font = new Font(myStrikeoutChk.Font, FontStyle.Strikeout);

      myFontCombo.Items.AddRange(TextModel.GetFontStrings());
      myEncodingCombo.Items.AddRange(TextModel.GetEncodingStrings());

      myTextArea.TextChanged += onTextChanged;
      myTextArea.SelectionChanged += onTextSelectionChanged;
      myTextArea.KeyDown += onTextAreaKeyDown;

      // All toolbar controls share one handler, which tells them apart by sender.
      EventHandler f = onFontPropertiesChanged;
      myFontCombo.SelectedIndexChanged += f;
      mySizeSpn.ValueChanged += f;
      myEncodingCombo.SelectedIndexChanged += f;
      myBoldChk.CheckedChanged += f;
      myItalicChk.CheckedChanged += f;
      myUnderlineChk.CheckedChanged += f;
      myStrikeoutChk.CheckedChanged += f;

      myTextArea.MaxLength = MaxLength;
      // The scratch box gets the same limit so copied Rtf holds the same text; it is not added to
      // Controls.
      myHiddenText = new RichTextBox {MaxLength = MaxLength};
      myFontMap = new SortedList<Int32, FontDescription>();
      myTextLength = 0;
      mySelectedLength = 0;
      myFontScale = 1.0;
      // Captured after InitializeComponent, so this is the designer font of the text area.
      myDefFont = myTextArea.Font;
      myIgnore = false;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Lays out a seven-column first row with the font, size and encoding pickers and four style
    /// toggles; the text area and the length label each span all columns below, and the text area's
    /// row takes all spare height.
    /// </summary>
    private void InitializeComponent()
    {
      myMainTableLayout = new TableLayoutPanel();
      myFontCombo = new CProComboBox();
      mySizeSpn = new CProNumericUpDown();
      myEncodingCombo = new CProComboBox();
      myBoldChk = new CProCheckBox();
      myItalicChk = new CProCheckBox();
      myUnderlineChk = new CProCheckBox();
      myStrikeoutChk = new CProCheckBox();
      myTextArea = new CProRichTextBox();
      myInfoLabel = new CProLabel();
      myMainTableLayout.SuspendLayout();
      ((ISupportInitialize)(mySizeSpn)).BeginInit();
      SuspendLayout();
      // 
      // myMainTableLayout
      // 
      myMainTableLayout.AutoSize = true;
      myMainTableLayout.ColumnCount = 7;
      myMainTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 37F));
      myMainTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 23F));
      myMainTableLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
      myMainTableLayout.ColumnStyles.Add(new ColumnStyle());
      myMainTableLayout.ColumnStyles.Add(new ColumnStyle());
      myMainTableLayout.ColumnStyles.Add(new ColumnStyle());
      myMainTableLayout.ColumnStyles.Add(new ColumnStyle());
      myMainTableLayout.Controls.Add(myFontCombo, 0, 0);
      myMainTableLayout.Controls.Add(mySizeSpn, 1, 0);
      myMainTableLayout.Controls.Add(myEncodingCombo, 2, 0);
      myMainTableLayout.Controls.Add(myBoldChk, 3, 0);
      myMainTableLayout.Controls.Add(myItalicChk, 4, 0);
      myMainTableLayout.Controls.Add(myUnderlineChk, 5, 0);
      myMainTableLayout.Controls.Add(myStrikeoutChk, 6, 0);
      myMainTableLayout.Controls.Add(myTextArea, 0, 1);
      myMainTableLayout.Controls.Add(myInfoLabel, 0, 2);
      myMainTableLayout.Dock = DockStyle.Fill;
      myMainTableLayout.Location = new Point(0, 0);
      myMainTableLayout.Margin = new Padding(0);
      myMainTableLayout.Name = "myMainTableLayout";
      myMainTableLayout.RowCount = 3;
      myMainTableLayout.RowStyles.Add(new RowStyle());
      myMainTableLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      myMainTableLayout.RowStyles.Add(new RowStyle());
      myMainTableLayout.Size = new Size(505, 285);
      myMainTableLayout.TabIndex = 35;
      // 
      // myFontCombo
      // 
      myFontCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      myFontCombo.BackColor = Color.White;
      myFontCombo.DrawMode = DrawMode.OwnerDrawVariable;
      myFontCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      myFontCombo.Font = new Font("Segoe UI", 9F);
      myFontCombo.ForeColor = Color.Black;
      myFontCombo.FormattingEnabled = true;
      myFontCombo.Location = new Point(3, 3);
      myFontCombo.Name = "myFontCombo";
      myFontCombo.Size = new Size(155, 24);
      myFontCombo.TabIndex = 0;
      myFontCombo.VisualTheme = StyleTheme.Light;
      // 
      // mySizeSpn
      // 
      mySizeSpn.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      mySizeSpn.BackColor = Color.White;
      mySizeSpn.Font = new Font("Tahoma", 10.25F);
      mySizeSpn.ForeColor = Color.Black;
      mySizeSpn.Increment = 0.001;
      mySizeSpn.Location = new Point(164, 3);
      mySizeSpn.Maximum = 1000;
      mySizeSpn.MeasureType = MeasureType.Length;
      mySizeSpn.Minimum = 0.01;
      mySizeSpn.Name = "mySizeSpn";
      mySizeSpn.Size = new Size(82, 24);
      mySizeSpn.TabIndex = 1;
      mySizeSpn.UserUnit = null;
      mySizeSpn.UserValue = 10;
      // 
      // myEncodingCombo
      // 
      myEncodingCombo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      myEncodingCombo.BackColor = Color.White;
      myEncodingCombo.DrawMode = DrawMode.OwnerDrawVariable;
      myEncodingCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      myEncodingCombo.Font = new Font("Segoe UI", 9F);
      myEncodingCombo.ForeColor = Color.Black;
      myEncodingCombo.FormattingEnabled = true;
      myEncodingCombo.Location = new Point(252, 3);
      myEncodingCombo.Name = "myEncodingCombo";
      myEncodingCombo.Size = new Size(128, 24);
      myEncodingCombo.TabIndex = 2;
      myEncodingCombo.VisualTheme = StyleTheme.Light;
      // 
      // myBoldChk
      // 
      myBoldChk.Anchor = AnchorStyles.Left;
      myBoldChk.Appearance = Appearance.Button;
      myBoldChk.BackColor = Color.Transparent;
      myBoldChk.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
      myBoldChk.ButtonContourColor = Color.FromArgb(165, 165, 165);
      myBoldChk.DisableForeColor = Color.FromArgb(204, 204, 204);
      myBoldChk.Font = new Font("Segoe UI", 9F);
      myBoldChk.ForeColor = Color.Black;
      myBoldChk.GradientBottom = Color.FromArgb(22, 79, 142);
      myBoldChk.GradientTop = Color.FromArgb(0, 157, 224);
      myBoldChk.Location = new Point(386, 3);
      myBoldChk.Name = "myBoldChk";
      myBoldChk.Size = new Size(24, 24);
      myBoldChk.TabIndex = 3;
      myBoldChk.Text = "LBL_B";
      myBoldChk.TextAlign = ContentAlignment.MiddleCenter;
      myBoldChk.UseVisualStyleBackColor = false;
      myBoldChk.VisualTheme = StyleTheme.Light;
      // 
      // myItalicChk
      // 
      myItalicChk.Anchor = AnchorStyles.Left;
      myItalicChk.Appearance = Appearance.Button;
      myItalicChk.BackColor = Color.Transparent;
      myItalicChk.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
      myItalicChk.ButtonContourColor = Color.FromArgb(165, 165, 165);
      myItalicChk.DisableForeColor = Color.FromArgb(204, 204, 204);
      myItalicChk.Font = new Font("Segoe UI", 9F);
      myItalicChk.ForeColor = Color.Black;
      myItalicChk.GradientBottom = Color.FromArgb(22, 79, 142);
      myItalicChk.GradientTop = Color.FromArgb(0, 157, 224);
      myItalicChk.Location = new Point(416, 3);
      myItalicChk.Name = "myItalicChk";
      myItalicChk.Size = new Size(24, 24);
      myItalicChk.TabIndex = 4;
      myItalicChk.Text = "LBL_I";
      myItalicChk.TextAlign = ContentAlignment.MiddleCenter;
      myItalicChk.UseVisualStyleBackColor = false;
      myItalicChk.VisualTheme = StyleTheme.Light;
      // 
      // myUnderlineChk
      // 
      myUnderlineChk.Anchor = AnchorStyles.Left;
      myUnderlineChk.Appearance = Appearance.Button;
      myUnderlineChk.BackColor = Color.Transparent;
      myUnderlineChk.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
      myUnderlineChk.ButtonContourColor = Color.FromArgb(165, 165, 165);
      myUnderlineChk.DisableForeColor = Color.FromArgb(204, 204, 204);
      myUnderlineChk.Font = new Font("Segoe UI", 9F);
      myUnderlineChk.ForeColor = Color.Black;
      myUnderlineChk.GradientBottom = Color.FromArgb(22, 79, 142);
      myUnderlineChk.GradientTop = Color.FromArgb(0, 157, 224);
      myUnderlineChk.Location = new Point(446, 3);
      myUnderlineChk.Name = "myUnderlineChk";
      myUnderlineChk.Size = new Size(24, 24);
      myUnderlineChk.TabIndex = 5;
      myUnderlineChk.Text = "LBL_U";
      myUnderlineChk.TextAlign = ContentAlignment.MiddleCenter;
      myUnderlineChk.UseVisualStyleBackColor = false;
      myUnderlineChk.VisualTheme = StyleTheme.Light;
      // 
      // myStrikeoutChk
      // 
      myStrikeoutChk.Anchor = AnchorStyles.Left;
      myStrikeoutChk.Appearance = Appearance.Button;
      myStrikeoutChk.BackColor = Color.Transparent;
      myStrikeoutChk.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
      myStrikeoutChk.ButtonContourColor = Color.FromArgb(165, 165, 165);
      myStrikeoutChk.DisableForeColor = Color.FromArgb(204, 204, 204);
      myStrikeoutChk.Font = new Font("Segoe UI", 9F);
      myStrikeoutChk.ForeColor = Color.Black;
      myStrikeoutChk.GradientBottom = Color.FromArgb(22, 79, 142);
      myStrikeoutChk.GradientTop = Color.FromArgb(0, 157, 224);
      myStrikeoutChk.Location = new Point(476, 3);
      myStrikeoutChk.Name = "myStrikeoutChk";
      myStrikeoutChk.Size = new Size(24, 24);
      myStrikeoutChk.TabIndex = 6;
      myStrikeoutChk.Text = "LBL_S";
      myStrikeoutChk.TextAlign = ContentAlignment.MiddleCenter;
      myStrikeoutChk.UseVisualStyleBackColor = false;
      myStrikeoutChk.VisualTheme = StyleTheme.Light;
      // 
      // myTextArea
      // 
      myTextArea.BackColor = Color.White;
      myMainTableLayout.SetColumnSpan(myTextArea, 7);
      myTextArea.DetectUrls = false;
      myTextArea.Dock = DockStyle.Fill;
      myTextArea.Font = new Font("Segoe UI", 9F);
      myTextArea.ForeColor = Color.Black;
      myTextArea.HideSelection = false;
      myTextArea.Location = new Point(3, 33);
      myTextArea.MaxLength = MaxLength;
      myTextArea.Name = "myTextArea";
      myTextArea.Size = new Size(499, 234);
      myTextArea.TabIndex = 7;
      myTextArea.Text = "";
      myTextArea.VisualTheme = StyleTheme.Light;
      myTextArea.WordWrap = false;
      // 
      // myInfoLabel
      // 
      myInfoLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      myInfoLabel.AutoSize = true;
      myInfoLabel.BackColor = Color.Transparent;
      myMainTableLayout.SetColumnSpan(myInfoLabel, 7);
      myInfoLabel.Font = new Font("Segoe UI", 9F);
      myInfoLabel.ForeColor = Color.Black;
      myInfoLabel.LabelType = default(LabelType);
      myInfoLabel.Location = new Point(3, 270);
      myInfoLabel.Name = "myInfoLabel";
      myInfoLabel.Size = new Size(499, 15);
      myInfoLabel.TabIndex = 8;
      myInfoLabel.Text = "Number of characters";
      myInfoLabel.TextAlign = ContentAlignment.MiddleRight;
      myInfoLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      myInfoLabel.UseScrollBar = false;
      myInfoLabel.VisualTheme = StyleTheme.Light;
      // 
      // ControlTextEditor
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = Color.Transparent;
      Controls.Add(myMainTableLayout);
      Name = "ControlTextEditor";
      Size = new Size(505, 285);
      myMainTableLayout.ResumeLayout(false);
      myMainTableLayout.PerformLayout();
      ((ISupportInitialize)(mySizeSpn)).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion

    private void displayTextLengthInfo()
    {
      // The translated template receives the current length and the limit as its first two
      // arguments.
      myInfoLabel.Text = string.Format(TranslationController.tr("LBL_TEXT_LENGTH_INFO", this), myTextLength, MaxLength);
    }

    /// <summary>
    /// Loads a description into the toolbar and makes it the current font. Attributes flagged in
    /// theNonSpecified vary across the selection, so their controls are blanked instead; the style
    /// toggles always follow theFontInfo. Callers set myIgnore so these assignments don't reach
    /// onFontPropertiesChanged.
    /// </summary>
    private void displayFont(FontDescription theFontInfo, FontAttributes theNonSpecified)
    {
      myCurrentFont = theFontInfo;
      if ((theNonSpecified & FontAttributes.FontName) != FontAttributes.FontName)
      {
        myFontCombo.SelectedItem = theFontInfo.FontName;
      }
      else
      {
        myFontCombo.SelectedItem = null;
      }
      // The value is set first so the spinner holds a number even when its text is then cleared;
      // empty text later tells onFontPropertiesChanged not to apply a size.
      mySizeSpn.Value = theFontInfo.Size;
      if ((theNonSpecified & FontAttributes.FontSize) == FontAttributes.FontSize)
      {
        mySizeSpn.Text = "";
      }
      if ((theNonSpecified & FontAttributes.Charset) != FontAttributes.Charset)
      {
        myEncodingCombo.SelectedItem = TextModel.GetEncodingString(theFontInfo.Charset);
      }
      else
      {
        myEncodingCombo.SelectedItem = null;
      }
      myBoldChk.Checked = ((theFontInfo.Style & FontStyle.Bold) == FontStyle.Bold);
      myItalicChk.Checked = ((theFontInfo.Style & FontStyle.Italic) == FontStyle.Italic);
      myUnderlineChk.Checked = ((theFontInfo.Style & FontStyle.Underline) == FontStyle.Underline);
      myStrikeoutChk.Checked = ((theFontInfo.Style & FontStyle.Strikeout) == FontStyle.Strikeout);
    }

    /// <summary>
    /// Returns the set of differing attributes, or None when both describe the same settings. The
    /// Font objects are not compared, and sizes are compared exactly.
    /// </summary>
    private FontAttributes compareFonts(FontDescription theFontInfo1, FontDescription theFontInfo2)
    {
      var f = FontAttributes.None;

      if ((theFontInfo1.FontName != theFontInfo2.FontName))
      {
        f |= FontAttributes.FontName;
      }
      if ((theFontInfo1.Size != theFontInfo2.Size))
      {
        f |= FontAttributes.FontSize;
      }
      if ((theFontInfo1.Charset != theFontInfo2.Charset))
      {
        f |= FontAttributes.Charset;
      }
      if ((theFontInfo1.Style != theFontInfo2.Style))
      {
        f |= FontAttributes.FontStyle;
      }

      return f;
    }

    /// <summary>
    /// Builds the GDI font at myFontScale times the size in points, using Arial for an empty name.
    /// On failure a warning is shown and Font is left as it was; on success Font is set, then
    /// replaced by the device-matched font when one is returned. The result is true only when that
    /// last step yields a font.
    /// </summary>
    private bool generateFont(ref FontDescription theFontInfo)
    {
      if ((string.IsNullOrEmpty(theFontInfo.FontName)))
      {
        theFontInfo.FontName = "Arial";
      }
      // E.g. size 5 with a scale of 3.6 gives 18 pt.
      var s = myFontScale * theFontInfo.Size;
      Font f = null;
      try
      {
        f = new Font(theFontInfo.FontName, (float)s, theFontInfo.Style, GraphicsUnit.Point, (byte)theFontInfo.Charset, false);
      }
      catch (Exception x)
      {
        // While the control is hidden the warning is shown on the main frame instead.
        Control w = this;
        if (!Visible)
        {
          w = UILogicController.MainFrame;
        }
        CProMessageBox.ShowWarningOn(w, TranslationController.tr("CAPTION_WARNING", this), String.Format(TranslationController.tr("MSG_FAILED_CREATE_FONT", this), x.Message));
        f = null;
      }

      if ((null != f))
      {
        theFontInfo.Font = f;
        f = matchDeviceFont(f);
        if ((null != f))
        {
          theFontInfo.Font = f;
        }
      }

      return (null != f);
    }

    /// <summary>
    /// Asks TextModel for a font matched to the text area's device; reading Handle creates the
    /// handle if it does not yet exist.
    /// </summary>
    private Font matchDeviceFont(Font theOriginal)
    {
      if ((null == theOriginal))
      {
        return null;
      }

      var s = theOriginal.OriginalFontName;
      if ((string.IsNullOrEmpty(s)))
      {
        s = theOriginal.Name;
      }
      return TextModel.GetDeviceFont(theOriginal, myTextArea.Handle);
    }

    /// <summary>
    /// Resets the map to a single run: the base font from offset 0.
    /// </summary>
    private void createMap()
    {
      myFontMap.Clear();
      myFontMap.Add(0, myBaseFont);
    }

    /// <summary>
    /// Applies a toolbar change to every run in the selection [s, e), each run keeping its other
    /// attributes. Keys are written at s and, when text follows, at e so the text after the
    /// selection keeps its old font; runs inside are changed in place and equal neighbours merged.
    /// E.g. runs {0:A, 5:B} in a 10-character text with 2..8 made bold become {0:A, 2:A bold, 5:B
    /// bold, 8:B}.
    /// </summary>
    private void updateMap(FontDescription theNewFont, FontAttributes theModified, FontStyle theNewStyle, Boolean theAppend)
    {
      if ((0 == myTextArea.SelectionLength))
      {
        return;
      }

      var s = myTextArea.SelectionStart;
      var e = s + myTextArea.SelectionLength;

      // Find first...
      var i = 0;
      for (; i < myFontMap.Count; i++)
      {
        if ((myFontMap.Keys[i] > s))
        {
          break;
        }
      }
      // k is the run that contains s: the last key not greater than s, or the first entry when
      // none is.
      var k = Math.Max(i - 1, 0);
      var j1 = myFontMap.Values[k];

      // ... create new ...
      myFontMap[s] = getModifiedFont(j1, theNewFont, theModified, theNewStyle, theAppend);

      var j = s;
      for (i = k + 1; i < myFontMap.Count; i++)
      {
        var l = myFontMap.Keys[i];
        // Keys not above s are skipped, including the entry just written at s, which may now sit
        // at k + 1.
        if ((l > s))
        {
          if ((l >= e))
          {
            break;
          }
          checkCodePage(myFontMap[j], j1, j, l);
          // j1 keeps the unmodified font of the latest run, which is the font that continues after
          // e.
          j1 = myFontMap.Values[i];
          myFontMap[l] = getModifiedFont(j1, theNewFont, theModified, theNewStyle, theAppend);
          j = l;
        }
      }
      if ((j < e))
      {
        checkCodePage(myFontMap[j], j1, j, e);
      }
      // No key is added at the very end of the text, where no run would start.
      if (!myFontMap.ContainsKey(e) && (e < myTextLength))
      {
        myFontMap[e] = j1;
      }

      // ... clean up.
      if ((myFontMap.Keys[k] == s))
      {
        // When s was already a key, stepping back makes the merge pass compare the run at s with
        // its predecessor.
        k = Math.Max(k - 1, 0);
      }
      var j2 = myFontMap.Values[k];

      // Merge pass up to and including key e: an entry whose font equals the one before it starts
      // no new formatting and is removed.
      for (i = k + 1; i < myFontMap.Count; i++)
      {
        var l = myFontMap.Keys[i];
        if (l > e)
        {
          break;
        }
        var j3 = myFontMap.Values[i];
        var f = compareFonts(j2, j3);

        if (FontAttributes.None == f)
        {
          myFontMap.RemoveAt(i);
          i--;
        }
        j2 = j3;
      }
    }

    private void checkCodePage(FontDescription theNewFont, FontDescription theOldFont, Int32 theStartPos, Int32 theEndPos)
    {
    }

    /// <summary>
    /// Copies theOriginal and overwrites only the attributes flagged in theModified with those of
    /// theNewFont. Style changes bit by bit: theAppend adds theNewStyle, otherwise it is removed,
    /// so Italic appended to Bold gives Bold|Italic and Bold removed from Bold gives Regular.
    /// </summary>
    private FontDescription getModifiedFont(FontDescription theOriginal, FontDescription theNewFont, FontAttributes theModified, FontStyle theNewStyle, Boolean theAppend)
    {
      var _newFont = theOriginal.Copy();
      if ((theModified & FontAttributes.FontName) == FontAttributes.FontName)
      {
        _newFont.FontName = theNewFont.FontName;
      }
      if ((theModified & FontAttributes.FontSize) == FontAttributes.FontSize)
      {
        _newFont.Size = theNewFont.Size;
      }
      if ((theModified & FontAttributes.Charset) == FontAttributes.Charset)
      {
        _newFont.Charset = theNewFont.Charset;
      }
      if ((theModified & FontAttributes.FontStyle) == FontAttributes.FontStyle)
      {
        if ((theAppend))
        {
          _newFont.Style |= theNewStyle;
        }
        else
        {
          _newFont.Style &= ~theNewStyle;
        }
      }

      // If no font can be built the new settings stay in the description, but it keeps the
      // original's GDI font.
      if ((!generateFont(ref _newFont)))
      {
        _newFont.Font = theOriginal.Font;
      }
      return _newFont;
    }

    /// <summary>
    /// Moves run keys after an edit at theStartPos: a positive theTextLength inserts that many
    /// characters there, a negative one removes the range ending at theStartPos. Runs after the
    /// edit shift by theTextLength so offsets keep pointing at the same characters.
    /// </summary>
    private void resizeFontMap(Int32 theStartPos, Int32 theTextLength)
    {
      // Find first...
      var i = 0;
      for (; i < myFontMap.Count; i++)
      {
        if ((myFontMap.Keys[i] > theStartPos))
        {
          break;
        }
      }
      var k = Math.Max(i - 1, 0);
      var a = theTextLength > 0;

      if ((a))
      {
        // Inserted text first joins the run before theStartPos, so a run that begins exactly there
        // is shifted too.
        if ((myFontMap.Keys[k] == theStartPos))
        {
          k = Math.Max(k - 1, 0);
        }

        // ... resize...
        i = myFontMap.Count - 1;
        // Keys move from the highest down, so a shifted key never lands on one not yet moved.
        for (; i > k; i--)
        {
          Int32 j = myFontMap.Keys[i];
          var l = myFontMap.Values[i];
          myFontMap.RemoveAt(i);
          myFontMap[j + theTextLength] = l;
        }

        // ... left over insert
        var m = myFontMap.Values[k];
        // Where the run holding the new text differs from the current font, the inserted range
        // gets myCurrentFont and the old run resumes at its end. E.g. {0:A, 5:B} with three
        // characters typed at 5 in font C becomes {0:A, 5:C, 8:B}.
        var c = compareFonts(m, myCurrentFont);
        if ((FontAttributes.None != c))
        {
          var d = theStartPos + theTextLength;
          // theStartPos < myTextLength means text followed the insertion point; myTextLength still
          // holds the length before the edit here.
          if (!myFontMap.ContainsKey(d) && theStartPos < myTextLength)
          {
            myFontMap[d] = m;
          }
          if ((k + 1 < myFontMap.Count))
          {
            var f = myFontMap.Values[k + 1];
            // A following run already in the current font would repeat the entry written at
            // theStartPos, so it is dropped.
            if (FontAttributes.None == compareFonts(myCurrentFont, f))
            {
              myFontMap.RemoveAt(k + 1);
            }
          }

          // ... and right header.
          myFontMap[theStartPos] = myCurrentFont;
        }
      }
      else
      {
        // d is where the removed range begins.
        var d = theStartPos + theTextLength;

        // ... clean up.
        i = k;
        // f is the run holding d; runs from f + 1 to k start inside the removed range.
        for (; i >= 0; i--)
        {
          if ((myFontMap.Keys[i] <= d))
          {
            break;
          }
        }
        var f = Math.Max(i, 0);
        if ((k > f))
        {
          // ... remove.
          i = f + 1;
          // Removes the runs strictly between f and k; k counts down so that it ends pointing at
          // the former run k.
          for (; i < k; k--)
          {
            myFontMap.RemoveAt(i);
          }
          // j1 is the font of the text that follows the removed range, j2 the font before it.
          var j1 = myFontMap.Values[k];
          var j2 = myFontMap.Values[f];
          var j3 = compareFonts(j2, j1);

          myFontMap.RemoveAt(k);
          k--;

          // ... left over insert
          if ((FontAttributes.None != j3))
          {
            // If they differ, the following text's font resumes at d; when d equals f's key, f's
            // now-empty run is overwritten.
            myFontMap[d] = j1;
            if ((d != myFontMap.Keys[f]))
            {
              k++;
            }
            // A run equal to its predecessor is merged into it.
            if ((k > 0))
            {
              var c = myFontMap.Values[k - 1];
              if ((FontAttributes.None == compareFonts(j1, c)))
              {
                myFontMap.RemoveAt(k);
                k--;
              }
            }
          }
        }

        // ... resize...
        i = k + 1;
        // Shifts the remaining keys down by the removed length, lowest first, so each reinserted
        // key lands back at index i. E.g. {0:A, 3:B, 6:C} with 2..4 removed (theStartPos 5, length
        // -3) becomes {0:A, 2:B, 3:C}.
        for (; i < myFontMap.Count; i++)
        {
          var j = myFontMap.Keys[i];
          var j1 = myFontMap.Values[i];
          myFontMap.RemoveAt(i);
          myFontMap[j + theTextLength] = j1;
        }
      }
    }

    /// <summary>
    /// Returns a copy of the font at theStartIndex and, through theDifference, the attributes that
    /// change between runs starting inside the selection. For a caret inside the text the character
    /// to its left is used; at offset 0 the first run is taken.
    /// </summary>
    private FontDescription getFontInfo(Int32 theStartIndex, Int32 theLength, out FontAttributes theDifference)
    {
      var i = theStartIndex;
      if ((0 == theLength) && (i < myTextLength))
      {
        i--;
      }
      var j = 0;
      for (; j < myFontMap.Count; j++)
      {
        if (myFontMap.Keys[j] > i)
        {
          break;
        }
      }
      var k = Math.Max(j - 1, 0);
      var f = myFontMap.Values[k];
      theDifference = FontAttributes.None;

      if ((theLength > 0))
      {
        i = theStartIndex + theLength;
        j = k + 1;
        for (; j < myFontMap.Count; j++)
        {
          if ((myFontMap.Keys[j] >= i))
          {
            break;
          }
          theDifference |= compareFonts(myFontMap.Values[j - 1], myFontMap.Values[j]);
        }
      }

      return f.Copy();
    }

    private void onTextSelectionChanged(object sender, EventArgs e)
    {
      if ((myIgnore))
      {
        return;
      }

      // Returns while the box length differs from myTextLength, since the map has not yet been
      // moved to match a pending edit.
      if ((myTextArea.TextLength != myTextLength))
      {
        return;
      }

      myIgnore = true;
      FontAttributes a;
      var f = getFontInfo(myTextArea.SelectionStart, myTextArea.SelectionLength, out a);
      displayFont(f, a);

      // Remembered for onTextChanged, which needs it when the next edit replaces this selection.
      mySelectedLength = myTextArea.SelectionLength;
      myIgnore = false;
    }

    /// <summary>
    /// Works out the edited range from the length change and the caret. E.g. old length 10 with
    /// 2..4 selected and one character typed: new length 8, caret at 3, so textLen is -2 and
    /// startIndex 5; the map first loses the range ending at 5 (length -3), then gains one
    /// character at 2.
    /// </summary>
    private void onTextChanged(object sender, EventArgs e)
    {
      if (myIgnore)
      {
        return;
      }

      if ((myTextArea.TextLength != myTextLength))
      {
        var textLen = myTextArea.TextLength - myTextLength;
        var startIndex = myTextArea.SelectionStart - textLen;
        if (0 < mySelectedLength)
        {
          resizeFontMap(startIndex, -mySelectedLength);
          startIndex -= mySelectedLength;
          textLen += mySelectedLength;
        }
        if (textLen != 0)
        {
          resizeFontMap(startIndex, textLen);
        }
        myTextLength = myTextArea.TextLength;
        mySelectedLength = 0;

        displayTextLengthInfo();
      }

      // Raised for every change not made under myIgnore, including ones that left the length
      // unchanged.
      if (null != TextChanged)
        TextChanged(this, EventArgs.Empty);
    }

    private void onTextAreaKeyDown(object sender, KeyEventArgs e)
    {
      // Only Ctrl+V with no other modifier is taken over; suppressing the key stops the box's own
      // paste.
      if ((Keys.V == e.KeyCode) && (Keys.Control == e.Modifiers))
      {
        e.SuppressKeyPress = true;
        pasteFromClipboard();
      }
    }

    /// <summary>
    /// With RTF on the clipboard, the plain text is inserted and the per-character fonts read from
    /// the RTF are rebuilt as runs; otherwise the box pastes normally and onTextChanged updates the
    /// map.
    /// </summary>
    private void pasteFromClipboard()
    {
      if ((Clipboard.ContainsText(TextDataFormat.Rtf)))
      {
        var rtf = Clipboard.GetText(TextDataFormat.Rtf);
        var txt = Clipboard.GetText(TextDataFormat.UnicodeText);
        myHiddenText.Rtf = rtf;
        var n = myHiddenText.TextLength;
        var i = myTextArea.SelectionStart;
        var l = myTextArea.SelectionLength;

        // Clips the paste to fit the limit; e.g. length 990 with 5 selected and 30 pasted leaves
        // room for 15.
        if (myTextLength - l + n > MaxLength)
        {
          n = MaxLength + l - myTextLength;
          txt = txt.Substring(0, n);
        }

        Int32 j;
        var f = myHiddenText.Font;
        var k = 0.0f;
        // Finds the smallest point size in the pasted text; f ends as the last character's font.
        for (j = 0; j < n; j++)
        {
          myHiddenText.Select(j, 1);
          f = myHiddenText.SelectionFont;
          if ((0 == j) || f.SizeInPoints < k)
          {
            k = f.SizeInPoints;
          }
        }

        // Replacing all text, including pasting into an empty box, makes the last pasted
        // character's name, charset and style the new base font at the old base size.
        if ((myTextArea.SelectionLength == myTextLength))
        {
          // create new font
          var f2 = new FontDescription
                   {
                     FontName = f.OriginalFontName,
                     Charset = f.GdiCharSet,
                     Size = myBaseFont.Size,
                     Style = f.Style
                   };
          if ((string.IsNullOrEmpty(f2.FontName)))
          {
            f2.FontName = f.Name;
          }

          if ((generateFont(ref f2)))
          {
            myBaseFont = f2;
            myTextArea.Font = myBaseFont.Font;
            myTextArea.SelectionFont = myBaseFont.Font;

            createMap();
          }
        }
        else
        {
          // Otherwise the map drops the selected range, given by its end and a negative length,
          // and opens n characters at i.
          if (0 < l)
          {
            resizeFontMap(i + l, -l);
          }
          resizeFontMap(i, n);
        }

        // myIgnore keeps onTextChanged from moving the map again for this insertion.
        myIgnore = true;
        myTextArea.SelectedText = txt;
        myTextLength = myTextArea.TextLength;

        // update
        j = 0;
        for (; j < myFontMap.Count; j++)
        {
          if (myFontMap.Keys[j] > i)
          {
            break;
          }
        }
        // o is the run at the insertion point and s its size; g is the font before it, the
        // reference for deciding where pasted runs start.
        var m = ((j > 0) ? j - 1 : 0);
        var o = myFontMap.Values[m];
        var s = o.Size;
        FontDescription f1;
        var g = o;
        if (myFontMap.Keys[m] == i)
        {
          if ((m > 0))
          {
            g = myFontMap.Values[m - 1];
          }
          else
          {
            g = myBaseFont;
          }
        }

        // Pasted sizes keep their ratio to the smallest one, scaled to s and rounded to the
        // spinner's decimals; e.g. s = 2.5 with 10 pt and 20 pt text gives 2.5 and 5. A key is
        // written only where a character's font differs from the one before.
        for (j = 0; j < n; j++)
        {
          myHiddenText.Select(j, 1);
          f = myHiddenText.SelectionFont;

          f1 = new FontDescription
               {
                 FontName = f.OriginalFontName,
                 Charset = f.GdiCharSet,
                 Size = Math.Round(s * f.SizeInPoints / k, mySizeSpn.DecimalPlaces),
                 Style = f.Style
               };
          if ((string.IsNullOrEmpty(f1.FontName)))
          {
            f1.FontName = f.Name;
          }

          if ((FontAttributes.None != compareFonts(f1, g)))
          {
            // If no font can be built no run starts here, but g still advances.
            if (generateFont(ref f1))
            {
              myFontMap[i + j] = f1;
            }
            g = f1;
          }
        }

        var e = i + n;
        // When text follows and the last pasted font differs, the run from the insertion point
        // resumes after the paste.
        if ((myTextLength > e) && (!myFontMap.ContainsKey(e)) && (FontAttributes.None != compareFonts(g, o)))
        {
          myFontMap[e] = o;
        }

        // Sync the local rtf-string
        myHiddenText.Rtf = myTextArea.Rtf;
        // The fonts of the pasted range are applied in a scratch copy of the current Rtf, which
        // then replaces the visible content.
        updateText(i, e);
        myTextArea.Rtf = myHiddenText.Rtf;
        displayTextLengthInfo();
        myIgnore = false;

        // Reassigning Rtf resets the caret, so it is put after the pasted text; the direct
        // onTextChanged call finds the lengths equal and only raises TextChanged.
        myTextArea.Select(e, 0);
        onTextChanged(this, EventArgs.Empty);
      }
      else
      {
        myTextArea.Paste();
      }
    }

    /// <summary>
    /// Turns one toolbar change into a partial font: only the sender's attribute is filled in and
    /// flagged. A blank size or an empty combo selection, as shown for mixed selections, flags
    /// nothing; a style toggle flags its style bit and adds or removes it by its checked state.
    /// </summary>
    private void onFontPropertiesChanged(object sender, EventArgs e)
    {
      if ((myIgnore))
      {
        return;
      }

      myIgnore = true;
      FontDescription _newFont;
      _newFont = new FontDescription();
      FontAttributes _modifiedAttributes = FontAttributes.None;
      FontStyle _style = FontStyle.Regular;
      Boolean _apnd = true;

      if ((sender == myFontCombo) && (null != myFontCombo.SelectedItem))
      {
        _newFont.FontName = myFontCombo.SelectedItem.ToString();
        _modifiedAttributes |= FontAttributes.FontName;
      }
      if ((sender == mySizeSpn) && (!String.IsNullOrEmpty(mySizeSpn.Text)))
      {
        _newFont.Size = mySizeSpn.Value;
        _modifiedAttributes |= FontAttributes.FontSize;
      }
      if ((sender == myEncodingCombo) && (null != myEncodingCombo.SelectedItem))
      {
        _newFont.Charset = TextModel.GetEncodingValue(myEncodingCombo.SelectedItem.ToString());
        _modifiedAttributes |= FontAttributes.Charset;
      }
      if ((sender == myBoldChk))
      {
        _modifiedAttributes |= FontAttributes.FontStyle;
        _style |= FontStyle.Bold;
        _apnd = myBoldChk.Checked;
      }
      if ((sender == myItalicChk))
      {
        _modifiedAttributes |= FontAttributes.FontStyle;
        _style |= FontStyle.Italic;
        _apnd = myItalicChk.Checked;
      }
      if ((sender == myUnderlineChk))
      {
        _modifiedAttributes |= FontAttributes.FontStyle;
        _style |= FontStyle.Underline;
        _apnd = myUnderlineChk.Checked;
      }
      if ((sender == myStrikeoutChk))
      {
        _modifiedAttributes |= FontAttributes.FontStyle;
        _style |= FontStyle.Strikeout;
        _apnd = myStrikeoutChk.Checked;
      }

      // With all text selected, or the text empty, the base font changes too. A new size resets
      // the scale before the base font is regenerated, so base text keeps the default display
      // size; e.g. a 9 pt default and size 3 give a scale of 3.
      if ((myTextArea.SelectionLength == myTextLength))
      {
        if ((_modifiedAttributes & FontAttributes.FontSize) == FontAttributes.FontSize)
        {
          myFontScale = myDefFont.SizeInPoints / _newFont.Size;
        }
        myBaseFont = getModifiedFont(myBaseFont, _newFont, _modifiedAttributes, _style, _apnd);
      }
      // The current font takes the change whether or not there is a selection.
      myCurrentFont = getModifiedFont(myCurrentFont, _newFont, _modifiedAttributes, _style, _apnd);

      // Rewriting the Rtf resets the selection, so its bounds are saved and restored.
      if ((0 < myTextArea.SelectionLength))
      {
        myHiddenText.Rtf = myTextArea.Rtf;

          Int32 startSel;
          Int32 lenSel;
          updateMap(_newFont, _modifiedAttributes, _style, _apnd);

          startSel = myTextArea.SelectionStart;
          lenSel = myTextArea.SelectionLength;

          updateText(startSel, startSel + lenSel);

        myTextArea.Rtf = myHiddenText.Rtf;
        myTextArea.Select(startSel, lenSel);
      }
      else
      {
        // With no selection only the typing font changes; empty text also resets the map to the
        // possibly changed base font.
        myTextArea.SelectionFont = myCurrentFont.Font;
        if ((0 == myTextLength))
        {
          createMap();
        }
      }
      myIgnore = false;

      if (null != FontAttributesChanged)
        FontAttributesChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Applies the map's fonts to the range [theStartPos, theNextPos) of the hidden box, clipping
    /// each run to that range; _oldFonInfo is the font of the run ending at position. E.g. {0:A,
    /// 4:B} with range 2..6 sets 2..4 to A inside the loop and 4..6 to B after it, since B's run
    /// has no end key.
    /// </summary>
    private void updateText(Int32 theStartPos, Int32 theNextPos)
    {
      FontDescription _fontInfo;
      var _oldFonInfo = myBaseFont;

      var _lastPosition = 0;

      for (var i = 0; i < myFontMap.Count; i++)
      {
        _fontInfo = myFontMap.Values[i];
        var position = myFontMap.Keys[i];

        if (position > theStartPos)
        {
          if ((_lastPosition < theStartPos))
          {
            _lastPosition = theStartPos;
          }
          if (position > theNextPos)
          {
            position = theNextPos;
          }
          myHiddenText.Select(_lastPosition, position - _lastPosition);
          myHiddenText.SelectionFont = _oldFonInfo.Font;
        }

        _oldFonInfo = _fontInfo;
        _lastPosition = position;

        if (_lastPosition >= theNextPos)
        {
          break;
        }
      }

      if ((_lastPosition < theNextPos))
      {
        if ((_lastPosition < theStartPos))
        {
          _lastPosition = theStartPos;
        }
        myHiddenText.Select(_lastPosition, theNextPos - _lastPosition);
        myHiddenText.SelectionFont = _oldFonInfo.Font;
      }
    }

    /// <summary>
    /// Inserts a marker at each run start whose font differs from the previous one; the first run
    /// is compared with the base font, so base-font text gets no marker. _offset shifts later
    /// positions past markers already inserted; e.g. "Hello" with bold from 2 gives He{\b1}llo.
    /// </summary>
    private String getFormattedText()
    {
      var s = myTextArea.Text;
      var d = s;
      FontDescription c;
      var thePrevious = myBaseFont;
      FontAttributes _diff = FontAttributes.None;
      var _offset = 0;

      for (var i = 0; i < myFontMap.Count; i++)
      {
        c = myFontMap.Values[i];
        _diff = compareFonts(c, thePrevious);

        if (_diff != FontAttributes.None)
        {
          var fontFormat = fontFormatString(c, thePrevious, _diff);
          d = d.Insert(myFontMap.Keys[i] + _offset, fontFormat);
          _offset += fontFormat.Length;
        }

        thePrevious = c;
      }

      return d;
    }

    /// <summary>
    /// Tokens: fn with the name plus fm with its family, en with the charset, size with up to three
    /// decimals in invariant culture, and b, i, u, s followed by 1 or 0 for each style bit that
    /// changed. Returns an empty string when no token applies.
    /// </summary>
    private String fontFormatString(FontDescription theFontInfo, FontDescription thePrevious, FontAttributes theDifference)
    {
      var l = new List<string>();

      if ((theDifference & FontAttributes.FontName) != 0)
      {
        l.Add(String.Format("fn{0}|fm{1}", theFontInfo.FontName, TextModel.GetFontFamily(theFontInfo.FontName)));
      }
      if ((theDifference & FontAttributes.Charset) != 0)
      {
        l.Add(String.Format("en{0}", theFontInfo.Charset));
      }
      if ((theDifference & FontAttributes.FontSize) != 0)
      {
        l.Add(String.Format(System.Globalization.CultureInfo.InvariantCulture, "size{0:0.###}", theFontInfo.Size));
      }
      if ((theDifference & FontAttributes.FontStyle) != 0)
      {
        // Masks 1, 2, 4 and 8 are the FontStyle values of Bold, Italic, Underline and Strikeout.
        if (((int)theFontInfo.Style & 0x1) != ((int)thePrevious.Style & 0x1))
        {
          l.Add(String.Format("b{0}", ((theFontInfo.Style & FontStyle.Bold) == FontStyle.Bold) ? "1" : "0"));
        }
        if (((int)theFontInfo.Style & 0x2) != ((int)thePrevious.Style & 0x2))
        {
          l.Add(String.Format("i{0}", ((theFontInfo.Style & FontStyle.Italic) == FontStyle.Italic) ? "1" : "0"));
        }
        if (((int)theFontInfo.Style & 0x4) != ((int)thePrevious.Style & 0x4))
        {
          l.Add(String.Format("u{0}", ((theFontInfo.Style & FontStyle.Underline) == FontStyle.Underline) ? "1" : "0"));
        }
        if (((int)theFontInfo.Style & 0x8) != ((int)thePrevious.Style & 0x8))
        {
          l.Add(String.Format("s{0}", ((theFontInfo.Style & FontStyle.Strikeout) == FontStyle.Strikeout) ? "1" : "0"));
        }
      }

      var s = String.Empty;
      if (l.Count > 0)
      {
        s = @"{\" + String.Join("|", l.ToArray()) + "}";
      }

      return s;
    }

    /// <summary>
    /// Resets text and map, then appends the plain parts and turns each marker into a run at the
    /// end of the text appended so far. A marker without a closing brace ends parsing and the rest
    /// is dropped.
    /// </summary>
    private void parseFormattedText(String theString)
    {
      myIgnore = true;
      myTextArea.Text = "";
      createMap();
      String s;

      if (!String.IsNullOrEmpty(theString))
      {
        for (var i = 0; i < theString.Length;)
        {
          var j = theString.IndexOf(@"{\", i);
          if (j < 0)
          {
            myTextArea.AppendText(theString.Substring(i));
            break;
          }

          if ((j > i))
          {
            myTextArea.AppendText(theString.Substring(i, j - i));
          }
          var k = theString.IndexOf("}", j + 2);
          if (k < 0)
          {
            break;
          }

          s = theString.Substring(j + 2, k - j - 2);
          appendFontFormat(s);
          i = k + 1;
        }
      }
      myTextLength = myTextArea.TextLength;
      displayTextLengthInfo();
      myIgnore = false;
    }

    /// <summary>
    /// Starts from the last run's font, applies each token, and keys the result at SelectionStart,
    /// which after AppendText is the end of the text; setting SelectionFont makes the following
    /// text use it. Unknown tokens such as fm are ignored, and size is not taken as a style token
    /// because those must be two characters long.
    /// </summary>
    private void appendFontFormat(String theFontString)
    {
      if ((String.IsNullOrEmpty(theFontString)))
      {
        return;
      }

      var font = myBaseFont;
      if ((myFontMap.Count > 0))
      {
        font = myFontMap.Values[myFontMap.Count - 1];
      }

      var checkFont = font.Copy();
      var alter = false;

      var l = theFontString.Split('|');

      foreach (var s in l)
      {
        if ((s.StartsWith("fn")))
        {
          checkFont.FontName = s.Substring(2);
          alter = true;
        }
        int i;
        if ((s.StartsWith("en")) && (Int32.TryParse(s.Substring(2), out i)))
        {
          checkFont.Charset = i;
          alter = true;
        }
        double d;
        if ((s.StartsWith("size")) && (Double.TryParse(s.Substring(4), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)))
        {
          checkFont.Size = d;
          alter = true;
        }
        if ((s.StartsWith("b")) && (2 == s.Length))
        {
          if (s[1] == '1')
          {
            checkFont.Style |= FontStyle.Bold;
          }
          else
          {
            checkFont.Style &= ~FontStyle.Bold;
          }
        }
        if ((s.StartsWith("i")) && (2 == s.Length))
        {
          if (s[1] == '1')
          {
            checkFont.Style |= FontStyle.Italic;
          }
          else
          {
            checkFont.Style &= ~FontStyle.Italic;
          }
        }
        if ((s.StartsWith("u")) && (2 == s.Length))
        {
          if (s[1] == '1')
          {
            checkFont.Style |= FontStyle.Underline;
          }
          else
          {
            checkFont.Style &= ~FontStyle.Underline;
          }
        }
        if ((s.StartsWith("s")) && (2 == s.Length))
        {
          if (s[1] == '1')
          {
            checkFont.Style |= FontStyle.Strikeout;
          }
          else
          {
            checkFont.Style &= ~FontStyle.Strikeout;
          }
        }

        // Style tokens count as a change only when the resulting style differs from the starting
        // font's.
        if (checkFont.Style != font.Style)
        {
          alter = true;
        }
      }

      if ((alter))
      {
        // A font that cannot be built adds no run.
        if ((generateFont(ref checkFont)))
        {
          myFontMap[myTextArea.SelectionStart] = checkFont;
          myTextArea.SelectionFont = checkFont.Font;
        }
      }
    }
  }
}
