/*
 * A dialog built on OperationView that shows the selected object's name read-only and edits its
 * colour and transparency, or switches to the default colour instead. The caller fills the dialog
 * through SetObjectName and the ObjectColor, ObjectTransparency and UseDefault properties, and
 * reads the same properties back. The colour is kept only as the colour button's background.
 * Clicking that button picks nothing here; it raises ColorPressed so a subscriber can choose a
 * colour and write it to ObjectColor.
 */
namespace GALDELIO.Core.UI
{
   using System;
   using System.Windows.Forms;
   using System.Drawing;
   using System.ComponentModel;

   using GALDELIO.Core.Utility;
   using GALDELIO.Core.UI.Common;
   using GALDELIO.Core.UI.Common.CoreResources;
   using GALDELIO.Core.UI.Common.CoreResources.Controls;

   /// <summary>
   /// Shows the selection by name and edits its colour and transparency or the default colour
   /// choice.
   /// </summary>
   public class FormVisualProperties : OperationView
   {
      #region Fields

      private IContainer components;
      private CProNumericUpDown myTranspSpn;
      private Button myColorBtn;
      private CProTextBox mySelectedEdt;
      private CProCheckBox myDefaultChk;

      #endregion Fields


      #region Methods

      /// <summary>
      /// Konstruktor
      /// </summary>
      public FormVisualProperties()
      {
         // InitializeComponent creates the controls and sets their LocKey values, so it runs
         // before LocalizeObject.
         this.InitializeComponent();

         this.LocalizeObject();

         this.myCloseBtn.PrimaryButton = true;
      }


      /// <summary>
      /// Set Object/Layer information
      /// </summary>
      /// <param name="description">Object name or layer description</param>
      public void SetObjectName(string description)
      {
         // The box is read-only, so this text can change only through this method.
         mySelectedEdt.Text = description;
      }


      /// <summary>
      /// Releases the designer container only on an explicit dispose, then lets the base form
      /// release its own resources.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && this.components != null)
         {
            this.components.Dispose();
         }

         base.Dispose(disposing);
      }


      /// <summary>
      /// Lays out a two-column table whose first column sizes to its labels and whose second
      /// stretches. The rows are the selection, the default checkbox spanning both columns, the
      /// colour, and the transparency, with a last row that takes the spare height. The spinner
      /// runs from 0 to 100 in steps of 10.
      /// </summary>
      private void InitializeComponent()
      {
         CProLabel myColorLbl;
         CProLabel myTranspLbl;
         TableLayoutPanel myTablePanel;
         CProLabel mySelectedLbl;

         this.mySelectedEdt = new CProTextBox();
         this.myColorBtn = new Button();
         this.myTranspSpn = new CProNumericUpDown();
         this.myDefaultChk = new CProCheckBox();
         myColorLbl = new CProLabel();
         myTranspLbl = new CProLabel();
         myTablePanel = new TableLayoutPanel();
         mySelectedLbl = new CProLabel();
         this.myMainPanel.SuspendLayout();
         myTablePanel.SuspendLayout();
         ((ISupportInitialize)this.myTranspSpn).BeginInit();
         this.SuspendLayout();
         //
         // myMainPanel
         //
         this.myMainPanel.Controls.Add(myTablePanel);
         this.myMainPanel.Size = new Size(419, 111);
         //
         // myUserBtnPanel
         //
         this.myUserBtnPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
         this.myUserBtnPanel.Dock = DockStyle.None;
         this.myUserBtnPanel.Location = new Point(0, 111);
         this.myUserBtnPanel.Size = new Size(0, 39);
         //
         // myBaseMainPanel
         //
         this.myBaseMainPanel.Size = new Size(424, 176);
         //
         // myColorLbl
         //
         myColorLbl.Anchor = AnchorStyles.Left;
         myColorLbl.AutoSize = true;
         myColorLbl.BackColor = Color.Transparent;
         myColorLbl.Font = new Font("Segoe UI", 9f);
         myColorLbl.ForeColor = Color.Black;
         myColorLbl.IsLocalizable = true;
         myColorLbl.LabelType = LabelType.Normal;
         myColorLbl.Location = new Point(3, 60);
         myColorLbl.LocKey = "myColorLbl";
         myColorLbl.Name = "myColorLbl";
         myColorLbl.Size = new Size(70, 15);
         myColorLbl.TabIndex = 65;
         myColorLbl.Text = "Color:";
         myColorLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         myColorLbl.UseScrollBar = false;
         myColorLbl.VisualTheme = StyleTheme.Light;
         //
         // myTranspLbl
         //
         myTranspLbl.Anchor = AnchorStyles.Left;
         myTranspLbl.AutoSize = true;
         myTranspLbl.BackColor = Color.Transparent;
         myTranspLbl.Font = new Font("Segoe UI", 9f);
         myTranspLbl.ForeColor = Color.Black;
         myTranspLbl.IsLocalizable = true;
         myTranspLbl.LabelType = LabelType.Normal;
         myTranspLbl.Location = new Point(3, 88);
         myTranspLbl.LocKey = "myTranspLbl";
         myTranspLbl.Name = "myTranspLbl";
         myTranspLbl.Size = new Size(120, 15);
         myTranspLbl.TabIndex = 66;
         myTranspLbl.Text = "Transparency [%]:";
         myTranspLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         myTranspLbl.UseScrollBar = false;
         myTranspLbl.VisualTheme = StyleTheme.Light;
         //
         // myTablePanel
         //
         myTablePanel.ColumnCount = 2;
         myTablePanel.ColumnStyles.Add(new ColumnStyle());
         myTablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
         myTablePanel.Controls.Add(mySelectedLbl, 0, 0);
         myTablePanel.Controls.Add(this.mySelectedEdt, 1, 0);
         myTablePanel.Controls.Add(myColorLbl, 0, 2);
         myTablePanel.Controls.Add(this.myColorBtn, 1, 2);
         myTablePanel.Controls.Add(myTranspLbl, 0, 3);
         myTablePanel.Controls.Add(this.myTranspSpn, 1, 3);
         myTablePanel.Controls.Add(this.myDefaultChk, 0, 1);
         myTablePanel.Dock = DockStyle.Fill;
         myTablePanel.Location = new Point(0, 0);
         myTablePanel.Name = "myTablePanel";
         myTablePanel.RowCount = 5;
         myTablePanel.RowStyles.Add(new RowStyle());
         myTablePanel.RowStyles.Add(new RowStyle());
         myTablePanel.RowStyles.Add(new RowStyle());
         myTablePanel.RowStyles.Add(new RowStyle());
         myTablePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
         myTablePanel.Size = new Size(419, 111);
         myTablePanel.TabIndex = 16;
         //
         // mySelectedLbl
         //
         mySelectedLbl.Anchor = AnchorStyles.Left;
         mySelectedLbl.AutoSize = true;
         mySelectedLbl.BackColor = Color.Transparent;
         mySelectedLbl.Font = new Font("Segoe UI", 9f);
         mySelectedLbl.ForeColor = Color.Black;
         mySelectedLbl.IsLocalizable = true;
         mySelectedLbl.LabelType = LabelType.Normal;
         mySelectedLbl.Location = new Point(3, 6);
         mySelectedLbl.LocKey = "mySelectedLbl";
         mySelectedLbl.Name = "mySelectedLbl";
         mySelectedLbl.Size = new Size(84, 15);
         mySelectedLbl.TabIndex = 67;
         mySelectedLbl.Text = "Selection:";
         mySelectedLbl.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
         mySelectedLbl.UseScrollBar = false;
         mySelectedLbl.VisualTheme = StyleTheme.Light;
         //
         // mySelectedEdt
         //
         this.mySelectedEdt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         this.mySelectedEdt.BackColor = Color.White;
         this.mySelectedEdt.Font = new Font("Segoe UI", 9f);
         this.mySelectedEdt.ForeColor = Color.Black;
         this.mySelectedEdt.Location = new Point(136, 3);
         this.mySelectedEdt.LocKey = "";
         this.mySelectedEdt.Margin = new Padding(10, 3, 10, 3);
         this.mySelectedEdt.Name = "mySelectedEdt";
         this.mySelectedEdt.ReadOnly = true;
         this.mySelectedEdt.Size = new Size(273, 22);
         this.mySelectedEdt.TabIndex = 68;
         //
         // myColorBtn
         //
         this.myColorBtn.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         this.myColorBtn.Location = new Point(136, 56);
         this.myColorBtn.Margin = new Padding(10, 3, 10, 3);
         this.myColorBtn.Name = "myColorBtn";
         this.myColorBtn.Size = new Size(273, 23);
         this.myColorBtn.TabIndex = 1;
         this.myColorBtn.UseVisualStyleBackColor = true;
         this.myColorBtn.Click += new EventHandler(this.OnColorBtnClick);
         //
         // myTranspSpn
         //
         this.myTranspSpn.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         this.myTranspSpn.BackColor = Color.White;
         this.myTranspSpn.Font = new Font("Segoe UI", 9f);
         this.myTranspSpn.ForeColor = Color.Black;
         this.myTranspSpn.Increment = 10d;
         this.myTranspSpn.Location = new Point(136, 85);
         this.myTranspSpn.Margin = new Padding(10, 3, 10, 3);
         this.myTranspSpn.Maximum = 100d;
         this.myTranspSpn.MeasureType = MeasureType.Percent;
         this.myTranspSpn.Minimum = 0d;
         this.myTranspSpn.Name = "myTranspSpn";
         this.myTranspSpn.Size = new Size(273, 22);
         this.myTranspSpn.TabIndex = 2;
         this.myTranspSpn.UserValue = 0d;
         this.myTranspSpn.ValueType = ValueRangeType.Percent;
         //
         // myDefaultChk
         //
         this.myDefaultChk.AutoSize = true;
         this.myDefaultChk.BackColor = Color.Transparent;
         this.myDefaultChk.ButtonCheckedColor = Color.FromArgb(222, 222, 222);
         this.myDefaultChk.ButtonContourColor = Color.FromArgb(165, 165, 165);
         myTablePanel.SetColumnSpan(this.myDefaultChk, 2);
         this.myDefaultChk.DisableForeColor = Color.FromArgb(204, 204, 204);
         this.myDefaultChk.Font = new Font("Segoe UI", 9f);
         this.myDefaultChk.ForeColor = Color.Black;
         this.myDefaultChk.GradientBottom = Color.FromArgb(22, 79, 142);
         this.myDefaultChk.GradientTop = Color.FromArgb(0, 157, 224);
         this.myDefaultChk.Location = new Point(3, 31);
         this.myDefaultChk.LocKey = "myDefaultChk";
         this.myDefaultChk.Name = "myDefaultChk";
         this.myDefaultChk.Size = new Size(125, 21);
         this.myDefaultChk.TabIndex = 69;
         this.myDefaultChk.Text = "Default color";
         this.myDefaultChk.UseVisualStyleBackColor = false;
         this.myDefaultChk.VisualTheme = StyleTheme.Light;
         this.myDefaultChk.CheckedChanged += new EventHandler(this.onDefaultChanged);
         //
         // FormVisualProperties
         //
         this.AutoScaleDimensions = new SizeF(6f, 13f);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CancelButton = this.myCancelBtn;
         this.ClientSize = new Size(430, 186);
         this.LocKey = "FormVisualProperties";
         this.MaximumSize = new Size(800, 186);
         this.Name = "FormVisualProperties";
         this.ShowDialogButtons = "Apply,Close";
         this.SizeGripStyle = SizeGripStyle.Show;
         this.myMainPanel.ResumeLayout(false);
         myTablePanel.ResumeLayout(false);
         myTablePanel.PerformLayout();
         ((ISupportInitialize)this.myTranspSpn).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion Methods


      #region Properties

      /// <summary>
      /// Currently selected color
      /// </summary>
      public System.Drawing.Color ObjectColor
      {
         get
         {
            // The chosen colour lives only in the button's BackColor; there is no separate field.
            return this.myColorBtn.BackColor;
         }
         set
         {
            this.myColorBtn.BackColor = value;
         }
      }


      /// <summary>
      /// Object transparency in 0 to 1
      /// </summary>
      public double ObjectTransparency
      {
         get
         {
            // The spinner holds percent (0 to 100) while this property uses 0 to 1, e.g. 25 shown
            // gives 0.25 and 0.4 set shows 40.
            return this.myTranspSpn.Value / 100d;
         }
         set
         {
            this.myTranspSpn.Value = value * 100d;
         }
      }


      /// <summary>
      /// Gets or sets DefaultOrUserDefinedColor
      /// </summary>
      public bool UseDefault
      {
         get
         {
            return this.myDefaultChk.Checked;
         }
         set
         {
            this.myDefaultChk.Checked = value;
            // Called directly so the enabled state of the colour and transparency controls follows
            // the value even when the assignment raises no CheckedChanged, for example when it
            // equals the current state.
            this.onDefaultChanged(this, EventArgs.Empty);
         }
      }

      #endregion Properties


      #region Events
      /// <summary>
      /// Raised on each colour button click; with no subscriber the click has no effect.
      /// </summary>
      public event EventHandler ColorPressed;
      #endregion Events


      #region EventHandlers

      private void OnColorBtnClick(object theSender, EventArgs theArgs)
      {
         if (this.ColorPressed != null)
         {
            // Forwards the button as sender, not the form.
            this.ColorPressed(theSender, theArgs);
         }
      }


      /// <summary>
      /// Enable color button and transparensy spin button
      /// </summary>
      private void onDefaultChanged(object sender, EventArgs e)
      {
         // A checked default box disables both colour and transparency input.
         bool isEnabled = !myDefaultChk.Checked;

         // Colour and transparency are enabled or disabled together.
         this.myColorBtn.Enabled = isEnabled;
         myTranspSpn.Enabled = isEnabled;
      }

      #endregion EventHandlers
   }
}
