namespace GALDELIO.CPro2DBase.ATE.Controls
{
    #region Using Directives

    using System.ComponentModel;
    using System.Windows.Forms;

    using GALDELIO.Core.Utility;
    using GALDELIO.CPro2DBase.ATE;
    using GALDELIO.CPro2DBase.ATE.Core;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;

    #endregion

    partial class ApertureToolListEditor
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.myMenu = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStrip();
            this.myApertListOpenBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.myCircleBtn = new ToolTypedToolStripButton();
            this.myOvalBtn = new ToolTypedToolStripButton();
            this.mySquareBtn = new ToolTypedToolStripButton();
            this.myRectangleBtn = new ToolTypedToolStripButton();
            this.myRoundedRectBtn = new ToolTypedToolStripButton();
            this.myBeveledRectBtn = new ToolTypedToolStripButton();
            this.myOctagonBtn = new ToolTypedToolStripButton();
            this.myMarkerBtn = new ToolTypedToolStripButton();
            this.mySpecialBtn = new ToolTypedToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.myDCodeBtn = new ArgumentTypedToolStripButton();
            this.myAArgumentBtn = new ArgumentTypedToolStripButton();
            this.myBArgumentBtn = new ArgumentTypedToolStripButton();
            this.myCArgumentBtn = new ArgumentTypedToolStripButton();
            this.myDArgumentBtn = new ArgumentTypedToolStripButton();
            this.myTextBtn = new ArgumentTypedToolStripButton();
            this.mySkipBtn = new ArgumentTypedToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.myRequiredBtn = new ArgumentTypedToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.myCommitBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripButton();
            this.myEraseBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripButton();
            this.myUndoBtn = new GALDELIO.Core.UI.Common.CoreResources.Controls.CProToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.myToddler = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.myTextBox = new ATERichTextBox();
            this.richTextBoxDoubleClickSelectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panel1.SuspendLayout();
            this.myMenu.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myToddler)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.richTextBoxDoubleClickSelectionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 35);
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(658, 280);
            this.panel1.TabIndex = 37;
            // 
            // myMenu
            // 
            this.myMenu.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.myMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.myMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myApertListOpenBtn,
            this.toolStripSeparator1,
            this.myCircleBtn,
            this.myOvalBtn,
            this.mySquareBtn,
            this.myRectangleBtn,
            this.myRoundedRectBtn,
            this.myBeveledRectBtn,
            this.myOctagonBtn,
            this.myMarkerBtn,
            this.mySpecialBtn,
            this.toolStripSeparator2,
            this.myDCodeBtn,
            this.myAArgumentBtn,
            this.myBArgumentBtn,
            this.myCArgumentBtn,
            this.myDArgumentBtn,
            this.myTextBtn,
            this.mySkipBtn,
            this.toolStripSeparator3,
            this.myRequiredBtn,
            this.toolStripSeparator4,
            this.myCommitBtn,
            this.myEraseBtn,
            this.myUndoBtn});
            this.myMenu.Location = new System.Drawing.Point(0, 0);
            this.myMenu.Name = "myMenu";
            this.myMenu.Size = new System.Drawing.Size(658, 35);
            this.myMenu.TabIndex = 35;
            this.myMenu.Text = "myMenu";
            // 
            // myApertListOpenBtn
            // 
            this.myApertListOpenBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myApertListOpenBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.folder_open;
            this.myApertListOpenBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myApertListOpenBtn.Name = "myApertListOpenBtn";
            this.myApertListOpenBtn.Size = new System.Drawing.Size(32, 32);
            this.myApertListOpenBtn.Text = "toolStripButton1";
            this.myApertListOpenBtn.ToolTipText = "Open Aperture List";
            this.myApertListOpenBtn.Click += new System.EventHandler(this.onOpenClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 35);
            // 
            // myCircleBtn
            // 
            this.myCircleBtn.CheckOnClick = true;
            this.myCircleBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myCircleBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.circleAperture;
            this.myCircleBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.myCircleBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myCircleBtn.Name = "myCircleBtn";
            this.myCircleBtn.Size = new System.Drawing.Size(32, 32);
            this.myCircleBtn.ToolTipText = "Circle Aperture";
            this.myCircleBtn.ToolType = GALDELIO.CPro2DBase.ATE.Core.ApertureType.Round;
            // 
            // myOvalBtn
            // 
            this.myOvalBtn.CheckOnClick = true;
            this.myOvalBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myOvalBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.ovalAperture;
            this.myOvalBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myOvalBtn.Name = "myOvalBtn";
            this.myOvalBtn.Size = new System.Drawing.Size(32, 32);
            this.myOvalBtn.ToolTipText = "Oval Aperture";
            this.myOvalBtn.ToolType = GALDELIO.CPro2DBase.ATE.Core.ApertureType.Oval;
            // 
            // mySquareBtn
            // 
            this.mySquareBtn.CheckOnClick = true;
            this.mySquareBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mySquareBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.squareAperture;
            this.mySquareBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mySquareBtn.Name = "mySquareBtn";
            this.mySquareBtn.Size = new System.Drawing.Size(32, 32);
            this.mySquareBtn.ToolTipText = "Square Aperture";
            this.mySquareBtn.ToolType = GALDELIO.CPro2DBase.ATE.Core.ApertureType.Square;
            // 
            // myRectangleBtn
            // 
            this.myRectangleBtn.CheckOnClick = true;
            this.myRectangleBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myRectangleBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.rectAperture;
            this.myRectangleBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myRectangleBtn.Name = "myRectangleBtn";
            this.myRectangleBtn.Size = new System.Drawing.Size(32, 32);
            this.myRectangleBtn.ToolTipText = "Rectangle Aperture";
            this.myRectangleBtn.ToolType = GALDELIO.CPro2DBase.ATE.Core.ApertureType.Rectangle;
            // 
            // myRoundedRectBtn
            // 
            this.myRoundedRectBtn.CheckOnClick = true;
            this.myRoundedRectBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myRoundedRectBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.roundedRectAperture;
            this.myRoundedRectBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myRoundedRectBtn.Name = "myRoundedRectBtn";
            this.myRoundedRectBtn.Size = new System.Drawing.Size(32, 32);
            this.myRoundedRectBtn.ToolTipText = "Rounded Rectangle Aperture";
            this.myRoundedRectBtn.ToolType = GALDELIO.CPro2DBase.ATE.Core.ApertureType.RoundedRectangle;
            // 
            // myBeveledRectBtn
            // 
            this.myBeveledRectBtn.CheckOnClick = true;
            this.myBeveledRectBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myBeveledRectBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.bevelAperture;
            this.myBeveledRectBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myBeveledRectBtn.Name = "myBeveledRectBtn";
            this.myBeveledRectBtn.Size = new System.Drawing.Size(32, 32);
            this.myBeveledRectBtn.ToolTipText = "Beveled Rectangle Aperture";
            this.myBeveledRectBtn.ToolType = GALDELIO.CPro2DBase.ATE.Core.ApertureType.BeveledRectangle;
            // 
            // myOctagonBtn
            // 
            this.myOctagonBtn.CheckOnClick = true;
            this.myOctagonBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myOctagonBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.octagonAperture;
            this.myOctagonBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myOctagonBtn.Name = "myOctagonBtn";
            this.myOctagonBtn.Size = new System.Drawing.Size(32, 32);
            this.myOctagonBtn.ToolTipText = "Octagon Aperture";
            this.myOctagonBtn.ToolType = GALDELIO.CPro2DBase.ATE.Core.ApertureType.Octagon;
            // 
            // myMarkerBtn
            // 
            this.myMarkerBtn.CheckOnClick = true;
            this.myMarkerBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myMarkerBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.markerAperture;
            this.myMarkerBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myMarkerBtn.Name = "myMarkerBtn";
            this.myMarkerBtn.Size = new System.Drawing.Size(32, 32);
            this.myMarkerBtn.ToolTipText = "Marker Aperture";
            this.myMarkerBtn.ToolType = GALDELIO.CPro2DBase.ATE.Core.ApertureType.Marker;
            // 
            // mySpecialBtn
            // 
            this.mySpecialBtn.CheckOnClick = true;
            this.mySpecialBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mySpecialBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.specialAperture;
            this.mySpecialBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mySpecialBtn.Name = "mySpecialBtn";
            this.mySpecialBtn.Size = new System.Drawing.Size(32, 32);
            this.mySpecialBtn.ToolTipText = "Special Aperture";
            this.mySpecialBtn.ToolType = GALDELIO.CPro2DBase.ATE.Core.ApertureType.Special;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 35);
            // 
            // myDCodeBtn
            // 
            this.myDCodeBtn.CheckOnClick = true;
            this.myDCodeBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myDCodeBtn.Enabled = false;
            this.myDCodeBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.denotate;
            this.myDCodeBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myDCodeBtn.Name = "myDCodeBtn";
            this.myDCodeBtn.Size = new System.Drawing.Size(32, 32);
            this.myDCodeBtn.ToolTipText = "D-Code";
            this.myDCodeBtn.BackColor = System.Drawing.Color.PaleGreen;
            this.myDCodeBtn.Type = ArgumentTypedToolStripButton.ArgumentType.DCode;
            this.myDCodeBtn.CheckedChanged += new System.EventHandler(this.onArgumentBtnCheckedChanged);
            // 
            // myAArgumentBtn
            // 
            this.myAArgumentBtn.CheckOnClick = true;
            this.myAArgumentBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myAArgumentBtn.Enabled = false;
            this.myAArgumentBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.valueA;
            this.myAArgumentBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myAArgumentBtn.Name = "myAArgumentBtn";
            this.myAArgumentBtn.Size = new System.Drawing.Size(32, 32);
            this.myAArgumentBtn.ToolTipText = "A-Value";
            this.myAArgumentBtn.BackColor = System.Drawing.Color.LightBlue;
            this.myAArgumentBtn.Type = ArgumentTypedToolStripButton.ArgumentType.AArgument;
            this.myAArgumentBtn.CheckedChanged += new System.EventHandler(this.onArgumentBtnCheckedChanged);
            // 
            // myBArgumentBtn
            // 
            this.myBArgumentBtn.CheckOnClick = true;
            this.myBArgumentBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myBArgumentBtn.Enabled = false;
            this.myBArgumentBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.valueB;
            this.myBArgumentBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myBArgumentBtn.Name = "myBArgumentBtn";
            this.myBArgumentBtn.Size = new System.Drawing.Size(32, 32);
            this.myBArgumentBtn.ToolTipText = "B-Value";
            this.myBArgumentBtn.BackColor = System.Drawing.Color.LightCyan;
            this.myBArgumentBtn.Type = ArgumentTypedToolStripButton.ArgumentType.BArgument;
            this.myBArgumentBtn.CheckedChanged += new System.EventHandler(this.onArgumentBtnCheckedChanged);
            // 
            // myCArgumentBtn
            // 
            this.myCArgumentBtn.CheckOnClick = true;
            this.myCArgumentBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myCArgumentBtn.Enabled = false;
            this.myCArgumentBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.valueC;
            this.myCArgumentBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myCArgumentBtn.Name = "myCArgumentBtn";
            this.myCArgumentBtn.Size = new System.Drawing.Size(32, 32);
            this.myCArgumentBtn.ToolTipText = "C-Value";
            this.myCArgumentBtn.BackColor = System.Drawing.Color.LightYellow;
            this.myCArgumentBtn.Type = ArgumentTypedToolStripButton.ArgumentType.CArgument;
            this.myCArgumentBtn.CheckedChanged += new System.EventHandler(this.onArgumentBtnCheckedChanged);
            // 
            // myDArgumentBtn
            // 
            this.myDArgumentBtn.CheckOnClick = true;
            this.myDArgumentBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myDArgumentBtn.Enabled = false;
            this.myDArgumentBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.valueD;
            this.myDArgumentBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myDArgumentBtn.Name = "myDArgumentBtn";
            this.myDArgumentBtn.Size = new System.Drawing.Size(32, 32);
            this.myDArgumentBtn.ToolTipText = "D-Value";
            this.myDArgumentBtn.BackColor = System.Drawing.Color.Lavender;
            this.myDArgumentBtn.Type = ArgumentTypedToolStripButton.ArgumentType.DArgument;
            this.myDArgumentBtn.CheckedChanged += new System.EventHandler(this.onArgumentBtnCheckedChanged);
            // 
            // myTextBtn
            // 
            this.myTextBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myTextBtn.Enabled = false;
            this.myTextBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.description;
            this.myTextBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myTextBtn.Name = "myTextBtn";
            this.myTextBtn.Size = new System.Drawing.Size(32, 32);
            this.myTextBtn.ToolTipText = "Description";
            this.myTextBtn.BackColor = System.Drawing.Color.Wheat;
            this.myTextBtn.Type = ArgumentTypedToolStripButton.ArgumentType.Text;
            this.myTextBtn.Click += new System.EventHandler(this.onDescriptionOrSkipClicked);
            // 
            // mySkipBtn
            // 
            this.mySkipBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mySkipBtn.Enabled = false;
            this.mySkipBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.skip;
            this.mySkipBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mySkipBtn.Name = "mySkipBtn";
            this.mySkipBtn.Size = new System.Drawing.Size(32, 32);
            this.mySkipBtn.ToolTipText = "Skip";
            this.mySkipBtn.BackColor = System.Drawing.Color.LightGray;
            this.mySkipBtn.Type = ArgumentTypedToolStripButton.ArgumentType.Skip;
            this.mySkipBtn.Click += new System.EventHandler(this.onDescriptionOrSkipClicked);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 35);
            // 
            // myRequiredBtn
            // 
            this.myRequiredBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myRequiredBtn.Enabled = false;
            this.myRequiredBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.required;
            this.myRequiredBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myRequiredBtn.Name = "myRequiredBtn";
            this.Size = new System.Drawing.Size(32, 32);
            this.myRequiredBtn.ToolTipText = "Required";
            this.myRequiredBtn.BackColor = System.Drawing.Color.MistyRose;
            this.myRequiredBtn.Click += new System.EventHandler(this.onRequiredClicked);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 35);
            // 
            // myCommitBtn
            // 
            this.myCommitBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myCommitBtn.Enabled = false;
            this.myCommitBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.commit;
            this.myCommitBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myCommitBtn.Name = "myCommitBtn";
            this.myCommitBtn.Size = new System.Drawing.Size(32, 32);
            this.myCommitBtn.ToolTipText = "Commit";
            this.myCommitBtn.Click += new System.EventHandler(this.onCommitClicked);
            // 
            // myEraseBtn
            // 
            this.myEraseBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myEraseBtn.Enabled = false;
            this.myEraseBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.eraser;
            this.myEraseBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myEraseBtn.Name = "myEraseBtn";
            this.myEraseBtn.Size = new System.Drawing.Size(23, 4);
            this.myEraseBtn.ToolTipText = "Erase";
            this.myEraseBtn.Click += new System.EventHandler(this.onEraseClicked);
            // 
            // myUndoBtn
            // 
            this.myUndoBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.myUndoBtn.Enabled = false;
            this.myUndoBtn.Image = global::GALDELIO.CPro2DBase.ATE.CoreResources.undo;
            this.myUndoBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.myUndoBtn.Name = "myUndoBtn";
            this.myUndoBtn.Size = new System.Drawing.Size(32, 32);
            this.myUndoBtn.ToolTipText = "Undo";
            this.myUndoBtn.Click += new System.EventHandler(this.onUndoClicked);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.myToddler);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(15, 274);
            this.panel2.TabIndex = 37;
            // 
            // myToddler
            // 
            this.myToddler.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.myToddler.BackColor = System.Drawing.Color.LightSteelBlue;
            this.myToddler.Location = new System.Drawing.Point(3, 35);
            this.myToddler.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
            this.myToddler.Name = "myToddler";
            this.myToddler.Size = new System.Drawing.Size(10, 10);
            this.myToddler.TabIndex = 36;
            this.myToddler.TabStop = false;
            this.myToddler.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.myTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(658, 280);
            this.tableLayoutPanel1.TabIndex = 38;
            // 
            // myTextBox
            // 
            this.myTextBox.BackColor = System.Drawing.Color.White;
            this.myTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.myTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.myTextBox.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.myTextBox.Location = new System.Drawing.Point(21, 3);
            this.myTextBox.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.myTextBox.Name = "myTextBox";
            this.myTextBox.ReadOnly = true;
            this.myTextBox.Size = new System.Drawing.Size(634, 274);
            this.myTextBox.TabIndex = 36;
            this.myTextBox.Text = "";
            this.myTextBox.WordWrap = false;
            this.myTextBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.onMouseClick);
            this.myTextBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.onMouseMove);
            this.myTextBox.HScroll += new System.EventHandler(this.onScrolled);
            this.myTextBox.VScroll += new System.EventHandler(this.onScrolled);
            // 
            // ApertureToolListEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.myMenu);
            this.Name = "ApertureToolListEditor";
            this.Size = new System.Drawing.Size(658, 315);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.myMenu.ResumeLayout(false);
            this.myMenu.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.myToddler)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.richTextBoxDoubleClickSelectionBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
