/*
 * Shows a dialog for editing a text object: its content and font, fill mode, character and line
 * spacing, position, alignment, rotation, mirroring and destination layer, all read and written
 * through properties that map onto the controls. Control change events go to three private
 * callbacks, which re-raise them as FontAttributesChanged, SizeChanged or PositionChanged, or
 * TextObjectChanged. They do this only while UserChange is true. Setters that fill controls from
 * code set UserChange false before and true after, so filling the form raises no events. In this
 * class the alignment combos get items only in UpdateLanguage, so it must run before Alignment or
 * BaseFont is assigned, because setting SelectedIndex 0 to 2 on an empty ComboBox throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using BaseDescriptorObject = GALDELIO.Core.Utility.BaseDescriptorObject;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Enables the user to define a certain text object
    /// </summary>
    public class FormDefineText : OperationView
    {
        #region Member Variables
        /// <summary>Integer that indicates the amount of user changes</summary>
        int myUserChange = 0;
        System.ComponentModel.IContainer components;
        CProNumericUpDown myCharSpacingSpn;
        /// <summary>
        /// Editable combo, not a DropDownList, so the user can type any angle; RotationAngle parses
        /// its Text.
        /// </summary>
        CProComboBox myRotateCombo;
        System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        CProNumericUpDown myPosXSpn;
        CProNumericUpDown myPosYSpn;
        CProComboBox myMirrorCombo;
        CProComboBox myModeCombo;
        GALDELIO.Core.UI.Common.ControlObjectComboBox myLayerCombo;
        ControlTextEditor myTextEditor;
        GALDELIO.Core.UI.Common.ControlObjectComboBox myObjectCombo;
        CProNumericUpDown myLineSpacingSpn;
        CProComboBox myAlignXCombo;
        CProComboBox myAlignYCombo;
        /// <summary>
        /// Created in the constructor and attached to myRotateCombo with the Angle360 range type.
        /// </summary>
        CProNumericValidator myAngleValidator;
        #endregion

        #region Events
        /// <summary>
        /// Occurs if any of the font attributes are changed
        /// </summary>
        public event System.EventHandler FontAttributesChanged;

        /// <summary>
        /// Occurs if the text position is changed
        /// </summary>
        public event System.EventHandler PositionChanged;

        /// <summary>
        /// Occurs if the text, the character spacing or the line spacing is changed
        /// </summary>
        public event EventHandler SizeChanged;

        /// <summary>
        /// Occurs if the attributes of an text object changed.
        /// </summary>
        public event System.EventHandler TextObjectChanged;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FormDefineText"/> class.
        /// </summary>
        public FormDefineText()
        {
            // Must run first: every control used below is created here.
            this.InitializeComponent();
            myCloseBtn.PrimaryButton = true;
            // Mirror selects by string, so the value it is given must equal one of these TextModel
            // strings to match an item.
            myMirrorCombo.Items.AddRange(TextModel.GetMirrorStrings());
            myTextEditor.FontAttributesChanged += new System.EventHandler(onFontAttributesChanged);

            // One handler is shared by all these controls; onPositionChanged looks at the sender
            // to decide between SizeChanged and PositionChanged.
            System.EventHandler aTextEvent = new System.EventHandler(onPositionChanged);

            myTextEditor.TextChanged += aTextEvent;
            myCharSpacingSpn.ValueChanged += aTextEvent;
            myLineSpacingSpn.ValueChanged += aTextEvent;
            myPosXSpn.ValueChanged += aTextEvent;
            myPosYSpn.ValueChanged += aTextEvent;
            // TextChanged rather than SelectedIndexChanged, so typed angles raise the event as
            // well as picks from the list.
            myRotateCombo.TextChanged += aTextEvent;
            myMirrorCombo.SelectedIndexChanged += aTextEvent;
            myAlignXCombo.SelectedIndexChanged += aTextEvent;
            myAlignYCombo.SelectedIndexChanged += aTextEvent;
            myAngleValidator = new CProNumericValidator();
            myAngleValidator.MeasureType = MeasureType.Angle;
            myAngleValidator.ValueType = ValueRangeType.Angle360;
            myAngleValidator.AttachToControl(myRotateCombo);
            // myModeCombo and myLayerCombo get no handler here, so changing fill mode or layer
            // raises none of this form's events.
            myObjectCombo.SelectedIndexChanged += new System.EventHandler(onTextObjectChanged);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether the current user change affects the TextObject
        /// </summary>
        public bool UserChange
        {
            // True only while the counter is zero. Each false assignment adds one suppression
            // level, so calls nest; for example, a caller at level 1 that sets TextPosition goes
            // to 2 and back to 1 and stays suppressed.
            get
            {
                return myUserChange == 0;
            }
            // Assigning false increments and true decrements, so every false must be paired with
            // exactly one true. An extra true makes the counter negative, and events then stay
            // suppressed until another false brings it back to zero.
            set
            {
                if (value)
                {
                    myUserChange--;
                }
                else
                {
                    myUserChange++;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initializes the UI components
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDefineText));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myLineSpacingSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myMirrorCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myRotateCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myCharSpacingSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myPosXSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myPosYSpn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown();
            this.myModeCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myLayerCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
            this.myTextEditor = new GALDELIO.CPro2DBase.UI.ControlTextEditor();
            this.myObjectCombo = new GALDELIO.Core.UI.Common.ControlObjectComboBox();
            this.myAlignXCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            this.myAlignYCombo = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox();
            var myConfigurationLabel = new CProLabel();
            var myCharacterSpacingLabel = new CProLabel();
            var myAngleLabel = new CProLabel();
            var myModeLabel = new CProLabel();
            var myTextPositionLabel = new CProLabel();
            var myXLabel = new CProLabel();
            var myYLabel = new CProLabel();
            var myDestinationLabel = new CProLabel();
            var myLineSpacingLabel = new CProLabel();
            var myTextAlignLabel = new CProLabel();
            var myAlignXLabel = new CProLabel();
            var myAlignYLabel = new CProLabel();
            this.myMainPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myLineSpacingSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myCharSpacingSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myPosXSpn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.myPosYSpn)).BeginInit();
            this.SuspendLayout();
            // 
            // myMainPanel
            // 
            this.myMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myMainPanel.Size = new System.Drawing.Size(490, 424);
            // 
            // myUserBtnPanel
            // 
            this.myUserBtnPanel.Location = new System.Drawing.Point(490, 78);
            this.myUserBtnPanel.Size = new System.Drawing.Size(184, 50);
            // 
            // myBaseMainPanel
            // 
            ((GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm)this).myBaseMainPanel.Size = new System.Drawing.Size(674, 450);
            // 
            // myConfigurationLabel
            // 
            myConfigurationLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myConfigurationLabel.AutoSize = true;
            myConfigurationLabel.BackColor = System.Drawing.Color.Transparent;
            myConfigurationLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myConfigurationLabel.ForeColor = System.Drawing.Color.Black;
            myConfigurationLabel.LabelType = LabelType.Normal;
            myConfigurationLabel.Location = new System.Drawing.Point(3, 191);
            myConfigurationLabel.Name = "myConfigurationLabel";
            myConfigurationLabel.Size = new System.Drawing.Size(104, 15);
            myConfigurationLabel.TabIndex = 1;
            myConfigurationLabel.LocKey = resources.GetString("myConfigurationLabel.LocKey");
            myConfigurationLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myConfigurationLabel.UseScrollBar = false;
            myConfigurationLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myCharacterSpacingLabel
            // 
            myCharacterSpacingLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myCharacterSpacingLabel.AutoSize = true;
            myCharacterSpacingLabel.BackColor = System.Drawing.Color.Transparent;
            myCharacterSpacingLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myCharacterSpacingLabel.ForeColor = System.Drawing.Color.Black;
            myCharacterSpacingLabel.LabelType = LabelType.Normal;
            myCharacterSpacingLabel.Location = new System.Drawing.Point(3, 281);
            myCharacterSpacingLabel.Name = "myCharacterSpacingLabel";
            myCharacterSpacingLabel.Size = new System.Drawing.Size(117, 15);
            myCharacterSpacingLabel.TabIndex = 7;
            myCharacterSpacingLabel.LocKey = resources.GetString("myCharacterSpacingLabel.LocKey");
            myCharacterSpacingLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myCharacterSpacingLabel.UseScrollBar = false;
            myCharacterSpacingLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myAngleLabel
            // 
            myAngleLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myAngleLabel.AutoSize = true;
            myAngleLabel.BackColor = System.Drawing.Color.Transparent;
            myAngleLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myAngleLabel.ForeColor = System.Drawing.Color.Black;
            myAngleLabel.LabelType = LabelType.Normal;
            myAngleLabel.Location = new System.Drawing.Point(3, 401);
            myAngleLabel.Name = "myAngleLabel";
            myAngleLabel.Size = new System.Drawing.Size(90, 15);
            myAngleLabel.TabIndex = 21;
            myAngleLabel.LocKey = resources.GetString("myAngleLabel.LocKey");
            myAngleLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myAngleLabel.UseScrollBar = false;
            myAngleLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myModeLabel
            // 
            myModeLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myModeLabel.AutoSize = true;
            myModeLabel.BackColor = System.Drawing.Color.Transparent;
            myModeLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myModeLabel.ForeColor = System.Drawing.Color.Black;
            myModeLabel.LabelType = LabelType.Normal;
            myModeLabel.Location = new System.Drawing.Point(3, 251);
            myModeLabel.Name = "myModeLabel";
            myModeLabel.Size = new System.Drawing.Size(65, 15);
            myModeLabel.TabIndex = 5;
            myModeLabel.LocKey = resources.GetString("myModeLabel.LocKey");
            myModeLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myModeLabel.UseScrollBar = false;
            myModeLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myTextPositionLabel
            // 
            myTextPositionLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myTextPositionLabel.AutoSize = true;
            myTextPositionLabel.BackColor = System.Drawing.Color.Transparent;
            myTextPositionLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myTextPositionLabel.ForeColor = System.Drawing.Color.Black;
            myTextPositionLabel.LabelType = LabelType.Normal;
            myTextPositionLabel.Location = new System.Drawing.Point(3, 341);
            myTextPositionLabel.Name = "myTextPositionLabel";
            myTextPositionLabel.Size = new System.Drawing.Size(84, 15);
            myTextPositionLabel.TabIndex = 11;
            myTextPositionLabel.LocKey = resources.GetString("myTextPositionLabel.LocKey");
            myTextPositionLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myTextPositionLabel.UseScrollBar = false;
            myTextPositionLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myXLabel
            // 
            myXLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myXLabel.BackColor = System.Drawing.Color.Transparent;
            myXLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myXLabel.ForeColor = System.Drawing.Color.Black;
            myXLabel.LabelType = LabelType.Normal;
            myXLabel.Location = new System.Drawing.Point(126, 340);
            myXLabel.Name = "myXLabel";
            myXLabel.Size = new System.Drawing.Size(14, 17);
            myXLabel.TabIndex = 12;
            myXLabel.LocKey = resources.GetString("myXLabel.LocKey");
            myXLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myXLabel.UseScrollBar = false;
            myXLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myYLabel
            // 
            myYLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myYLabel.BackColor = System.Drawing.Color.Transparent;
            myYLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myYLabel.ForeColor = System.Drawing.Color.Black;
            myYLabel.LabelType = LabelType.Normal;
            myYLabel.Location = new System.Drawing.Point(309, 340);
            myYLabel.Name = "myYLabel";
            myYLabel.Size = new System.Drawing.Size(14, 17);
            myYLabel.TabIndex = 14;
            myYLabel.LocKey = resources.GetString("myYLabel.LocKey");
            myYLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myYLabel.UseScrollBar = false;
            myYLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myDestinationLabel
            // 
            myDestinationLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myDestinationLabel.AutoSize = true;
            myDestinationLabel.BackColor = System.Drawing.Color.Transparent;
            myDestinationLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myDestinationLabel.ForeColor = System.Drawing.Color.Black;
            myDestinationLabel.LabelType = LabelType.Normal;
            myDestinationLabel.Location = new System.Drawing.Point(3, 221);
            myDestinationLabel.Name = "myDestinationLabel";
            myDestinationLabel.Size = new System.Drawing.Size(106, 15);
            myDestinationLabel.TabIndex = 3;
            myDestinationLabel.LocKey = resources.GetString("myDestinationLabel.LocKey");
            myDestinationLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myDestinationLabel.UseScrollBar = false;
            myDestinationLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myLineSpacingLabel
            // 
            myLineSpacingLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myLineSpacingLabel.AutoSize = true;
            myLineSpacingLabel.BackColor = System.Drawing.Color.Transparent;
            myLineSpacingLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myLineSpacingLabel.ForeColor = System.Drawing.Color.Black;
            myLineSpacingLabel.LabelType = LabelType.Normal;
            myLineSpacingLabel.Location = new System.Drawing.Point(3, 311);
            myLineSpacingLabel.Name = "myLineSpacingLabel";
            myLineSpacingLabel.Size = new System.Drawing.Size(109, 15);
            myLineSpacingLabel.TabIndex = 9;
            myLineSpacingLabel.LocKey = resources.GetString("myLineSpacingLabel.LocKey");
            myLineSpacingLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myLineSpacingLabel.UseScrollBar = false;
            myLineSpacingLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myTextAlignLabel
            // 
            myTextAlignLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myTextAlignLabel.AutoSize = true;
            myTextAlignLabel.BackColor = System.Drawing.Color.Transparent;
            myTextAlignLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myTextAlignLabel.ForeColor = System.Drawing.Color.Black;
            myTextAlignLabel.LabelType = LabelType.Normal;
            myTextAlignLabel.Location = new System.Drawing.Point(3, 371);
            myTextAlignLabel.Name = "myTextAlignLabel";
            myTextAlignLabel.Size = new System.Drawing.Size(98, 15);
            myTextAlignLabel.TabIndex = 16;
            myTextAlignLabel.LocKey = resources.GetString("myTextAlignLabel.LocKey");
            myTextAlignLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myTextAlignLabel.UseScrollBar = false;
            myTextAlignLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myAlignXLabel
            // 
            myAlignXLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myAlignXLabel.BackColor = System.Drawing.Color.Transparent;
            myAlignXLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myAlignXLabel.ForeColor = System.Drawing.Color.Black;
            myAlignXLabel.LabelType = LabelType.Normal;
            myAlignXLabel.Location = new System.Drawing.Point(126, 370);
            myAlignXLabel.Name = "myAlignXLabel";
            myAlignXLabel.Size = new System.Drawing.Size(14, 17);
            myAlignXLabel.TabIndex = 17;
            myAlignXLabel.LocKey = resources.GetString("myAlignXLabel.LocKey");
            myAlignXLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myAlignXLabel.UseScrollBar = false;
            myAlignXLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myAlignYLabel
            // 
            myAlignYLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            myAlignYLabel.BackColor = System.Drawing.Color.Transparent;
            myAlignYLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            myAlignYLabel.ForeColor = System.Drawing.Color.Black;
            myAlignYLabel.LabelType = LabelType.Normal;
            myAlignYLabel.Location = new System.Drawing.Point(309, 370);
            myAlignYLabel.Name = "myAlignYLabel";
            myAlignYLabel.Size = new System.Drawing.Size(14, 17);
            myAlignYLabel.TabIndex = 19;
            myAlignYLabel.LocKey = resources.GetString("myAlignYLabel.LocKey");
            myAlignYLabel.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            myAlignYLabel.UseScrollBar = false;
            myAlignYLabel.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(myAlignYLabel, 3, 7);
            this.tableLayoutPanel1.Controls.Add(myAlignXLabel, 1, 7);
            this.tableLayoutPanel1.Controls.Add(myTextAlignLabel, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.myLineSpacingSpn, 1, 5);
            this.tableLayoutPanel1.Controls.Add(myLineSpacingLabel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.myMirrorCombo, 3, 8);
            this.tableLayoutPanel1.Controls.Add(myConfigurationLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.myRotateCombo, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.myCharSpacingSpn, 1, 4);
            this.tableLayoutPanel1.Controls.Add(myAngleLabel, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.myPosXSpn, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.myPosYSpn, 4, 6);
            this.tableLayoutPanel1.Controls.Add(myTextPositionLabel, 0, 6);
            this.tableLayoutPanel1.Controls.Add(myXLabel, 1, 6);
            this.tableLayoutPanel1.Controls.Add(myYLabel, 3, 6);
            this.tableLayoutPanel1.Controls.Add(myCharacterSpacingLabel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(myModeLabel, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.myModeCombo, 1, 3);
            this.tableLayoutPanel1.Controls.Add(myDestinationLabel, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.myLayerCombo, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.myTextEditor, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.myObjectCombo, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.myAlignXCombo, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.myAlignYCombo, 4, 7);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 9;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(490, 424);
            this.tableLayoutPanel1.TabIndex = 34;
            // 
            // myLineSpacingSpn
            // 
            this.myLineSpacingSpn.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myLineSpacingSpn.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myLineSpacingSpn, 4);
            this.myLineSpacingSpn.Font = new System.Drawing.Font(DefaultFont.FontFamily, 10.25F);
            this.myLineSpacingSpn.ForeColor = System.Drawing.Color.Black;
            this.myLineSpacingSpn.Location = new System.Drawing.Point(126, 307);
            this.myLineSpacingSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Distance;
            this.myLineSpacingSpn.Name = "myLineSpacingSpn";
            this.myLineSpacingSpn.Size = new System.Drawing.Size(361, 24);
            this.myLineSpacingSpn.TabIndex = 10;
            this.myLineSpacingSpn.UserValue = 2D;
            this.myLineSpacingSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Double;
            this.myLineSpacingSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myMirrorCombo
            // 
            this.myMirrorCombo.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myMirrorCombo, 2);
            this.myMirrorCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myMirrorCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myMirrorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myMirrorCombo.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            this.myMirrorCombo.ForeColor = System.Drawing.Color.Black;
            this.myMirrorCombo.FormattingEnabled = true;
            this.myMirrorCombo.Location = new System.Drawing.Point(309, 397);
            this.myMirrorCombo.Name = "myMirrorCombo";
            this.myMirrorCombo.Size = new System.Drawing.Size(178, 24);
            this.myMirrorCombo.TabIndex = 23;
            this.myMirrorCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myRotateCombo
            // 
            this.myRotateCombo.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myRotateCombo, 2);
            this.myRotateCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myRotateCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myRotateCombo.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            this.myRotateCombo.ForeColor = System.Drawing.Color.Black;
            this.myRotateCombo.FormattingEnabled = true;
            this.myRotateCombo.Items.AddRange(new object[] {
            resources.GetString("myRotateCombo.Items"),
            resources.GetString("myRotateCombo.Items1"),
            resources.GetString("myRotateCombo.Items2"),
            resources.GetString("myRotateCombo.Items3")});
            this.myRotateCombo.Location = new System.Drawing.Point(126, 397);
            this.myRotateCombo.Name = "myRotateCombo";
            this.myRotateCombo.Size = new System.Drawing.Size(177, 24);
            this.myRotateCombo.TabIndex = 22;
            this.myRotateCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myCharSpacingSpn
            // 
            this.myCharSpacingSpn.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myCharSpacingSpn.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myCharSpacingSpn, 4);
            this.myCharSpacingSpn.Font = new System.Drawing.Font(DefaultFont.FontFamily, 10.25F);
            this.myCharSpacingSpn.ForeColor = System.Drawing.Color.Black;
            this.myCharSpacingSpn.Location = new System.Drawing.Point(126, 277);
            this.myCharSpacingSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Distance;
            this.myCharSpacingSpn.Name = "myCharSpacingSpn";
            this.myCharSpacingSpn.Size = new System.Drawing.Size(361, 24);
            this.myCharSpacingSpn.TabIndex = 8;
            this.myCharSpacingSpn.UserValue = 0.01;
            this.myCharSpacingSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Double;
            this.myCharSpacingSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myPosXSpn
            // 
            this.myPosXSpn.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myPosXSpn.BackColor = System.Drawing.Color.White;
            this.myPosXSpn.Font = new System.Drawing.Font(DefaultFont.FontFamily, 10.25F);
            this.myPosXSpn.ForeColor = System.Drawing.Color.Black;
            this.myPosXSpn.Increment = 0D;
            this.myPosXSpn.Location = new System.Drawing.Point(146, 337);
            this.myPosXSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Distance;
            this.myPosXSpn.Name = "myPosXSpn";
            this.myPosXSpn.Size = new System.Drawing.Size(157, 24);
            this.myPosXSpn.TabIndex = 13;
            this.myPosXSpn.UserValue = 0D;
            this.myPosXSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Position;
            this.myPosXSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myPosYSpn
            // 
            this.myPosYSpn.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myPosYSpn.BackColor = System.Drawing.Color.White;
            this.myPosYSpn.Font = new System.Drawing.Font(DefaultFont.FontFamily, 10.25F);
            this.myPosYSpn.ForeColor = System.Drawing.Color.Black;
            this.myPosYSpn.Increment = 0D;
            this.myPosYSpn.Location = new System.Drawing.Point(329, 337);
            this.myPosYSpn.MeasureType = GALDELIO.Core.Utility.MeasureType.Distance;
            this.myPosYSpn.Name = "myPosYSpn";
            this.myPosYSpn.Size = new System.Drawing.Size(158, 24);
            this.myPosYSpn.TabIndex = 15;
            this.myPosYSpn.UserValue = 0D;
            this.myPosYSpn.ValueType = GALDELIO.Core.Utility.ValueRangeType.Position;
            this.myPosYSpn.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myModeCombo
            // 
            this.myModeCombo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myModeCombo.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myModeCombo, 4);
            this.myModeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myModeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myModeCombo.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            this.myModeCombo.ForeColor = System.Drawing.Color.Black;
            this.myModeCombo.FormattingEnabled = true;
            this.myModeCombo.Items.AddRange(new object[] {
            resources.GetString("myModeCombo.Items"),
            resources.GetString("myModeCombo.Items1")});
            this.myModeCombo.Location = new System.Drawing.Point(126, 247);
            this.myModeCombo.Name = "myModeCombo";
            this.myModeCombo.Size = new System.Drawing.Size(361, 24);
            this.myModeCombo.TabIndex = 6;
            this.myModeCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myLayerCombo
            // 
            this.myLayerCombo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myLayerCombo.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myLayerCombo, 4);
            this.myLayerCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myLayerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myLayerCombo.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            this.myLayerCombo.ForeColor = System.Drawing.Color.Black;
            this.myLayerCombo.FormattingEnabled = true;
            this.myLayerCombo.Location = new System.Drawing.Point(126, 217);
            this.myLayerCombo.Name = "myLayerCombo";
            this.myLayerCombo.SelectedID = -1;
            this.myLayerCombo.Size = new System.Drawing.Size(361, 24);
            this.myLayerCombo.TabIndex = 4;
            this.myLayerCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myTextEditor
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.myTextEditor, 5);
            this.myTextEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTextEditor.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            this.myTextEditor.ForeColor = System.Drawing.Color.Black;
            this.myTextEditor.Location = new System.Drawing.Point(3, 3);
            this.myTextEditor.Name = "myTextEditor";
            this.myTextEditor.Size = new System.Drawing.Size(484, 178);
            this.myTextEditor.TabIndex = 0;
            // 
            // myObjectCombo
            // 
            this.myObjectCombo.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.myObjectCombo.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel1.SetColumnSpan(this.myObjectCombo, 4);
            this.myObjectCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myObjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myObjectCombo.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            this.myObjectCombo.ForeColor = System.Drawing.Color.Black;
            this.myObjectCombo.FormattingEnabled = true;
            this.myObjectCombo.Location = new System.Drawing.Point(126, 187);
            this.myObjectCombo.Name = "myObjectCombo";
            this.myObjectCombo.SelectedID = -1;
            this.myObjectCombo.Size = new System.Drawing.Size(361, 24);
            this.myObjectCombo.Sorted = true;
            this.myObjectCombo.TabIndex = 2;
            this.myObjectCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myAlignXCombo
            // 
            this.myAlignXCombo.BackColor = System.Drawing.Color.White;
            this.myAlignXCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myAlignXCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myAlignXCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myAlignXCombo.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            this.myAlignXCombo.ForeColor = System.Drawing.Color.Black;
            this.myAlignXCombo.FormattingEnabled = true;
            this.myAlignXCombo.Location = new System.Drawing.Point(146, 367);
            this.myAlignXCombo.Name = "myAlignXCombo";
            this.myAlignXCombo.Size = new System.Drawing.Size(157, 24);
            this.myAlignXCombo.TabIndex = 18;
            this.myAlignXCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // myAlignYCombo
            // 
            this.myAlignYCombo.BackColor = System.Drawing.Color.White;
            this.myAlignYCombo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myAlignYCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.myAlignYCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.myAlignYCombo.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9F);
            this.myAlignYCombo.ForeColor = System.Drawing.Color.Black;
            this.myAlignYCombo.FormattingEnabled = true;
            this.myAlignYCombo.Location = new System.Drawing.Point(329, 367);
            this.myAlignYCombo.Name = "myAlignYCombo";
            this.myAlignYCombo.Size = new System.Drawing.Size(158, 24);
            this.myAlignYCombo.TabIndex = 19;
            this.myAlignYCombo.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.Dark;
            // 
            // FormDefinedText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.myCloseBtn;
            this.ClientSize = new System.Drawing.Size(680, 460);
            this.MaximumSize = new System.Drawing.Size(1000, 512);
            this.Name = "FormDefinedText";
            this.Size = new System.Drawing.Size(550, 512);
            this.Resizable = false;
            this.ShowDialogButtons = resources.GetString("$this.ShowDialogButtons");
            this.LocKey = resources.GetString("$this.LocKey");
            this.myMainPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myLineSpacingSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myCharSpacingSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myPosXSpn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.myPosYSpn)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Cleans up the internal used resources.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it was created and only on explicit disposal; the
            // base form always gets its call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>Initializes the selectable text objects</summary>
        public void InitTextObjects(BaseDescriptorObject[] theObjects)
        {
            // Filling the list happens in ControlObjectComboBox; setting TextObjectID afterwards
            // selects an entry without raising TextObjectChanged.
            myObjectCombo.InitObjects(theObjects);
        }

        /// <summary>
        /// Replaces the display item of the selected entry in place. An entry must be selected,
        /// since RemoveAt(-1) throws.
        /// </summary>
        public void UpdateTextObjects(object theNewObjectName)
        {
            int anIndex = myObjectCombo.SelectedIndex;
            myObjectCombo.Items.RemoveAt(anIndex);
            myObjectCombo.Items.Insert(anIndex, theNewObjectName);
            // The list is Sorted, so Insert may place the new item at another index; IndexOf finds
            // where it actually landed.
            myObjectCombo.SelectedIndex = myObjectCombo.Items.IndexOf(theNewObjectName);
        }

        /// <summary>Initializes the selectable destination layers</summary>
        public void InitDestinationLayers(BaseDescriptorObject[] theObjects)
        {
            myLayerCombo.InitObjects(theObjects);
        }

        /// <summary>Gets or sets the currently rendered text</summary>
        public string DisplayedText
        {
            get { return myTextEditor.DisplayedText; }
            set
            {
                // Suppresses the editor's TextChanged so a programmatic text load raises no
                // SizeChanged.
                UserChange = false;
                myTextEditor.DisplayedText = value;
                UserChange = true;
            }
        }

        /// <summary>Gets or sets the currently selected font style</summary>
        public int TextObjectID
        {
            get { return myObjectCombo.SelectedID; }
            set
            {
                // Only selections made by the user reach TextObjectChanged; this assignment is
                // muted.
                UserChange = false;
                myObjectCombo.SelectedID = value;
                UserChange = true;
            }
        }

        /// <summary>Gets or sets the selected destination layout</summary>
        public int DestinationLayerID
        {
            get { return myLayerCombo.SelectedID; }
            // No suppression is needed: the layer combo has no change handler in this class.
            set { myLayerCombo.SelectedID = value; }
        }

        /// <summary>Gets or sets the font parameters of the textobjects</summary>
        public GALDELIO.Core.OCC.Common.FontParameters BaseFont
        {
            get
            {
                // Starts from the editor's font parameters and overlays every field this form
                // owns, so the controls win over whatever the editor holds.
                FontParameters aFontParameter = myTextEditor.BaseFont;
                aFontParameter.Alignment = Alignment;
                aFontParameter.Angle = RotationAngle;
                aFontParameter.CharSpacing = CharSpacing;
                // Mode index 0 means filled. With no selection (-1) this reports false, while
                // IsFilledArea reports true.
                aFontParameter.FillArea = myModeCombo.SelectedIndex == 0;
                aFontParameter.LineSpacing = LineSpacing;
                aFontParameter.Mirror = TextModel.GetMirrorValue(Mirror);
                return aFontParameter;
            }
            set
            {
                // A null value is ignored and the controls keep their current values.
                if (value != null)
                {
                    // All controls are set inside one suppression level; without it each spinner
                    // and combo change would raise its own SizeChanged or PositionChanged.
                    UserChange = false;
                    myTextEditor.BaseFont = value;
                    IsFilledArea = value.FillArea;
                    CharSpacing = value.CharSpacing;
                    LineSpacing = value.LineSpacing;
                    RotationAngle = value.Angle;
                    Mirror = TextModel.GetMirrorString(value.Mirror);
                    // Set last; its setter pushes the horizontal part into the editor through
                    // updateTextAlignment even while events are suppressed.
                    Alignment = value.Alignment;
                    UserChange = true;
                }
            }
        }

        /// <summary>Gets the base size of the text</summary>
        public double BaseSize
        {
            get { return myTextEditor.BaseTextSize; }
        }

        /// <summary>Gets or sets the mode of the text (filled / outline)</summary>
        public bool IsFilledArea
        {
            // Index 1 means outline. Any other index, including -1 for no selection, counts as
            // filled.
            get { return myModeCombo.SelectedIndex != 1; }
            set { myModeCombo.SelectedIndex = value ? 0 : 1; }
        }

        /// <summary>Gets or sets the character spacing</summary>
        public double CharSpacing
        {
            get { return myCharSpacingSpn.Value; }
            // Not suppressed: assigning from outside raises SizeChanged when UserChange is true.
            set { myCharSpacingSpn.Value = value; }
        }

        /// <summary>Gets or sets the line spacing</summary>
        public double LineSpacing
        {
            get { return myLineSpacingSpn.Value; }
            set { myLineSpacingSpn.Value = value; }
        }

        /// <summary>Gets or sets the text rotation angle in degrees</summary>
        public double RotationAngle
        {
            get
            {
                double aValue = 0.0;
                // Parses the typed text in user units; ConvertFromUserValue then turns it into the
                // internal angle unit.
                NumberProvider.StringToDouble(myRotateCombo.Text, out aValue);                
                aValue = UnitSystem.ConvertFromUserValue(aValue, MeasureType.Angle);
                return aValue;
            }

            set
            {
                // Changing Text raises the combo's TextChanged, which becomes PositionChanged
                // unless suppressed.
                myRotateCombo.Text = NumberProvider.DoubleToString(value, MeasureType.Angle);
            }
        }

        /// <summary>Gets or sets the position or reference point of the text in micrometers</summary>
        public Point2D TextPosition
        {
            get
            {
                return new Point2D(myPosXSpn.Value, myPosYSpn.Value);
            }
            set
            {
                // Without suppression, setting X and Y separately would raise PositionChanged
                // twice, the first time with a mixed old and new point.
                UserChange = false;
                myPosXSpn.Value = value.X;
                myPosYSpn.Value = value.Y;
                UserChange = true;
            }
        }

        /// <summary>Gets or sets the currently selected alignment</summary>
        public int Alignment
        {
            get
            {
                // Overwritten on every branch below; the combos are read as a 3x3 grid.
                int anAlignment = TextModel.ALIGN_BOTTOM_LEFT;
                // X index 0 is left and 1 is center. Anything else, including -1, is right. For Y,
                // 0 is top, 1 is middle, and any other index is bottom. Example: X=1, Y=2 gives
                // ALIGN_BOTTOM_CENTER.
                if (myAlignXCombo.SelectedIndex == 0)
                {
                    if (myAlignYCombo.SelectedIndex == 0)
                    {
                        anAlignment = TextModel.ALIGN_TOP_LEFT;
                    }
                    else if (myAlignYCombo.SelectedIndex == 1)
                    {
                        anAlignment = TextModel.ALIGN_MIDDLE_LEFT;
                    }
                    else
                    {
                        anAlignment = TextModel.ALIGN_BOTTOM_LEFT;
                    }
                }
                else if (myAlignXCombo.SelectedIndex == 1)
                {
                    if (myAlignYCombo.SelectedIndex == 0)
                    {
                        anAlignment = TextModel.ALIGN_TOP_CENTER;
                    }
                    else if (myAlignYCombo.SelectedIndex == 1)
                    {
                        anAlignment = TextModel.ALIGN_MIDDLE_CENTER;
                    }
                    else
                    {
                        anAlignment = TextModel.ALIGN_BOTTOM_CENTER;
                    }
                }
                else
                {
                    if (myAlignYCombo.SelectedIndex == 0)
                    {
                        anAlignment = TextModel.ALIGN_TOP_RIGHT;
                    }
                    else if (myAlignYCombo.SelectedIndex == 1)
                    {
                        anAlignment = TextModel.ALIGN_MIDDLE_RIGHT;
                    }
                    else
                    {
                        anAlignment = TextModel.ALIGN_BOTTOM_RIGHT;
                    }
                } 

                return anAlignment;
            }
            set
            {
                // Inverse of the getter. Values that are not one of the nine constants fall to
                // default, which is bottom-left, X=0 and Y=2.
                switch (value)
                {
                    case TextModel.ALIGN_TOP_LEFT:
                        myAlignXCombo.SelectedIndex = 0;
                        myAlignYCombo.SelectedIndex = 0;
                        break;

                    case TextModel.ALIGN_MIDDLE_LEFT:
                        myAlignXCombo.SelectedIndex = 0;
                        myAlignYCombo.SelectedIndex = 1;
                        break;

                    case TextModel.ALIGN_BOTTOM_LEFT:
                    default:
                        myAlignXCombo.SelectedIndex = 0;
                        myAlignYCombo.SelectedIndex = 2;
                        break;

                    case TextModel.ALIGN_TOP_CENTER:
                        myAlignXCombo.SelectedIndex = 1;
                        myAlignYCombo.SelectedIndex = 0;
                        break;

                    case TextModel.ALIGN_MIDDLE_CENTER:
                        myAlignXCombo.SelectedIndex = 1;
                        myAlignYCombo.SelectedIndex = 1;
                        break;

                    case TextModel.ALIGN_BOTTOM_CENTER:
                        myAlignXCombo.SelectedIndex = 1;
                        myAlignYCombo.SelectedIndex = 2;
                        break;

                    case TextModel.ALIGN_TOP_RIGHT:
                        myAlignXCombo.SelectedIndex = 2;
                        myAlignYCombo.SelectedIndex = 0;
                        break;

                    case TextModel.ALIGN_MIDDLE_RIGHT:
                        myAlignXCombo.SelectedIndex = 2;
                        myAlignYCombo.SelectedIndex = 1;
                        break;

                    case TextModel.ALIGN_BOTTOM_RIGHT:
                        myAlignXCombo.SelectedIndex = 2;
                        myAlignYCombo.SelectedIndex = 2;
                        break;
                }
                // Called unconditionally because the X combo's own handler updates the editor only
                // while UserChange is true, for example not inside BaseFont.
                updateTextAlignment();
            }
        }

        /// <summary>Gets or sets whether the text is mirrored or not</summary>
        public string Mirror
        {
            get
            {
                // With nothing selected, reports the string for TextModel.NO_MIRROR instead of
                // null.
                if(myMirrorCombo.SelectedItem != null)
                    return myMirrorCombo.SelectedItem.ToString();
                else
                    return TextModel.GetMirrorString(TextModel.NO_MIRROR);
            }

            set 
            { 
                myMirrorCombo.SelectedItem = value; 
            }
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Called if any of the font attributes are changed
        /// </summary>
        /// <param name="sender">The <see cref="object"/> that caused the event</param>
        /// <param name="e">Additional event parameters</param>
        private void onFontAttributesChanged(object sender, EventArgs e)
        {
            // Forwards the editor's font changes only when they come from the user and someone is
            // subscribed.
            if(UserChange && FontAttributesChanged != null)
            {
                FontAttributesChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called if the text position is changed
        /// </summary>
        /// <param name="sender">The <see cref="object"/> that caused the event</param>
        /// <param name="e">Additional event parameters</param>
        private void onPositionChanged(object sender, EventArgs e)
        {
            // Any change made while the counter is non-zero is dropped, and the editor alignment
            // is not updated either.
            if (!UserChange)
            {
                return;
            }

            // Spacing and text edits change the text's extent, so they raise SizeChanged.
            // Position, rotation, mirror and alignment raise PositionChanged. A size change with
            // no SizeChanged subscriber raises nothing.
            if ((sender == this.myLineSpacingSpn) || (sender == this.myCharSpacingSpn) || (sender == this.myTextEditor))
            {
                if (SizeChanged != null)
                {
                    SizeChanged(this, EventArgs.Empty);
                }
            }
            else if (PositionChanged != null)
            {
                PositionChanged(this, EventArgs.Empty);
            }

            // Only horizontal alignment is mirrored into the editor; vertical alignment has no
            // editor counterpart here.
            if (sender == this.myAlignXCombo)
            {
                updateTextAlignment();
            }
        }

        /// <summary>
        /// Raises <see cref="TextObjectChanged"/> if the displayed object is changed by the user.
        /// </summary>
        /// <param name="sender">The <see cref="object"/> that caused the event</param>
        /// <param name="e">Additional event parameters</param>
        private void onTextObjectChanged(object sender, EventArgs e)
        {
            // Programmatic selection through TextObjectID is muted by UserChange, so only user
            // picks raise this.
            if (TextObjectChanged != null && UserChange)
            {
                TextObjectChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Language UI
        /// <summary>
        /// Updates se strings in the user interface after language has been changed
        /// </summary>
        public void UpdateLanguage()
        {
            // Item order must stay Left, Center, Right and Top, Center, Bottom: Alignment and
            // updateTextAlignment rely on these indices.
            myAlignXCombo.Items.Clear();
            myAlignXCombo.Items.Add(TranslationController.tr("Left", this));
            myAlignXCombo.Items.Add(TranslationController.tr("Center", this));
            myAlignXCombo.Items.Add(TranslationController.tr("Right", this));
            // Refilling resets the selection to bottom-left, so any alignment set earlier is lost.
            // These selection changes go through onPositionChanged like user edits.
            myAlignXCombo.SelectedIndex = 0;

            myAlignYCombo.Items.Clear();
            myAlignYCombo.Items.Add(TranslationController.tr("Top", this));
            myAlignYCombo.Items.Add(TranslationController.tr("Center", this));
            myAlignYCombo.Items.Add(TranslationController.tr("Bottom", this));
            myAlignYCombo.SelectedIndex = 2;
        }

        /// <summary>
        /// Suppresses the return key while the text editor has the focus
        /// </summary>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            // Return is swallowed only while focus is inside the text editor. Skipping
            // base.OnKeyPress keeps the base class and this form's KeyPress subscribers from
            // seeing it.
            if (e.KeyChar == (char)Keys.Return)
            {
                if (myTextEditor.ContainsFocus)
                {
                    return;
                }
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Modes alignment depending on X and Y alignment.
        /// </summary>
        private void updateTextAlignment()
        {
            // Maps the X combo index onto the editor's HorizontalAlignment: 2 is right, 1 is
            // center, and any other index, including -1, is left. The Alignment getter treats -1
            // as right instead.
            HorizontalAlignment anAlign = HorizontalAlignment.Left;

            if (myAlignXCombo.SelectedIndex == 2)
            {
                anAlign = HorizontalAlignment.Right;
            }
            else if (myAlignXCombo.SelectedIndex == 1)
            {
                anAlign = HorizontalAlignment.Center;
            }
            else
            {
                anAlign = HorizontalAlignment.Left;
            }

            myTextEditor.TextAlignment = anAlign;
        }
        #endregion
    };
}
