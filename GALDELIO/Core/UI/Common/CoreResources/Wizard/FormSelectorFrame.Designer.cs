namespace GALDELIO.Core.UI.Common.CoreResources.Wizard
{
   #region Using directives

   using System.ComponentModel;
   using System.Drawing;
   using System.Drawing.Text;
   using System.Windows.Forms;
   using GALDELIO.Core.UI.Common.CoreResources;
   using GALDELIO.Core.UI.Common.CoreResources.Controls;

   #endregion

   /// <summary>
   /// The form selector frame.
   /// </summary>
   public partial class FormSelectorFrame
   {
      #region Private variables, properties and methods

      /// <summary>
      /// The components.
      /// </summary>
      private IContainer components;

      /// <summary>
      /// The titel.
      /// </summary>
      private CProLabel Titel;

      /// <summary>
      /// The FormFlowLayoutPanel.
      /// </summary>
      public FormFlowLayoutPanel myFlowPanel;

      /// <summary>
      /// The label selector frame subtitle.
      /// </summary>
      private CProLabel LabelSelectorFrameSubtitle;

      /// <summary>
      /// The table layout panel.
      /// </summary>
      private TableLayoutPanel tableLayoutPanel1;

      /// <summary>
      /// Dispose all components.
      /// </summary>
      /// <param name="disposing">
      /// If <b>true</b>, components should be disposed
      /// </param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && this.components != null)
         {
            this.components.Dispose();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// This method is required for Windows Forms designer support.
      /// Do not change the method contents inside the source code editor. The Forms designer might
      /// not be able to load this method if it was changed manually.
      /// </summary>
      private void InitializeComponent()
      {
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.Titel = new CProLabel();
         this.LabelSelectorFrameSubtitle = new CProLabel();
         this.myFlowPanel = new FormFlowLayoutPanel();
         this.tableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // tableLayoutPanel1
         // 
         this.tableLayoutPanel1.ColumnCount = 1;
         this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.Controls.Add(this.Titel, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.myFlowPanel, 0, 1);
         this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         this.tableLayoutPanel1.RowCount = 2;
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.Size = new System.Drawing.Size(473, 309);
         this.tableLayoutPanel1.TabIndex = 5;
         // 
         // Titel
         // 
         this.Titel.AutoSize = true;
         this.Titel.BackColor = System.Drawing.Color.Transparent;
         this.Titel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.Titel.Font = new System.Drawing.Font("CorpoS", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
         this.Titel.ForeColor = System.Drawing.Color.Black;
         this.Titel.LabelType = LabelType.Headline;
         this.Titel.Location = new System.Drawing.Point(30, 3);
         this.Titel.Margin = new System.Windows.Forms.Padding(30, 3, 3, 3);
         this.Titel.MinimumSize = new System.Drawing.Size(25, 25);
         this.Titel.Name = "Titel";
         this.Titel.Size = new System.Drawing.Size(440, 25);
         this.Titel.TabIndex = 0;
         this.Titel.Text = "Chapter Title";
         this.Titel.theTextRendering = TextRenderingHint.ClearTypeGridFit;
         this.Titel.VisualTheme = StyleTheme.Wizard;
         // 
         // LabelSelectorFrameSubtitle
         // 
         this.LabelSelectorFrameSubtitle.AutoSize = true;
         this.LabelSelectorFrameSubtitle.BackColor = System.Drawing.Color.Transparent;
         this.LabelSelectorFrameSubtitle.Font = new System.Drawing.Font("CorpoS", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
         this.LabelSelectorFrameSubtitle.ForeColor = System.Drawing.Color.Black;
         this.LabelSelectorFrameSubtitle.LabelType = LabelType.Small;
         this.LabelSelectorFrameSubtitle.Location = new System.Drawing.Point(27, 42);
         this.LabelSelectorFrameSubtitle.Name = "LabelSelectorFrameSubtitle";
         this.LabelSelectorFrameSubtitle.Size = new System.Drawing.Size(0, 17);
         this.LabelSelectorFrameSubtitle.TabIndex = 4;
         this.LabelSelectorFrameSubtitle.theTextRendering = TextRenderingHint.ClearTypeGridFit;
         this.LabelSelectorFrameSubtitle.VisualTheme = StyleTheme.Wizard;
         // 
         // myFlowPanel
         // 
         this.myFlowPanel.BackColor = System.Drawing.Color.White;
         this.myFlowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.myFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
         this.myFlowPanel.Location = new System.Drawing.Point(3, 34);
         this.myFlowPanel.Name = "myFlowPanel";
         this.myFlowPanel.Size = new System.Drawing.Size(467, 272);
         this.myFlowPanel.TabIndex = 3;
         this.myFlowPanel.TheTextBoxFont = new System.Drawing.Font("Calibri", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
         this.myFlowPanel.TheTextRendering = TextRenderingHint.ClearTypeGridFit;
         // 
         // FormSelectorFrame
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.Transparent;
         this.Controls.Add(this.tableLayoutPanel1);
         this.Controls.Add(this.LabelSelectorFrameSubtitle);
         this.Name = "FormSelectorFrame";
         this.Size = new System.Drawing.Size(473, 309);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion

      /// <summary>
      /// The chapter struct.
      /// </summary>
      private struct sChapter
      {
         #region Private variables, properties and methods

         /// <summary>
         /// The titel.
         /// </summary>
         public string titel;
         
         /// <summary>
         /// The direction.
         /// </summary>
         public FlowDirection direction;
         #endregion

         /// <summary>
         /// The chapter.
         /// </summary>
         public int chapter;
      }

      /// <summary>
      /// The section struct.
      /// </summary>
      private struct sSection
      {
         #region Public variables, properties and methods
         /// <summary>
         /// The chapter.
         /// </summary>
         public int chapter;

         /// <summary>
         /// The chapter index.
         /// </summary>
         public int chapterIndex;

         /// <summary>
         /// The a control.
         /// </summary>
         public Control aControl;

         /// <summary>
         /// The radio typ.
         /// </summary>
         public int radioTyp;

         /// <summary>
         /// The add text.
         /// </summary>
         public string addText;

         /// <summary>
         /// The is enabled.
         /// </summary>
         public bool isEnabled;
         #endregion
      }
   }
}
