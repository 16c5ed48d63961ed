using GALDELIO.CAAManager.Properties;
using System.Windows.Forms;
namespace GALDELIO.CAAManager
{
    partial class ControlLayerSettings
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components= null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Remove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Down = new System.Windows.Forms.ToolStripButton();
            this.splitContainer_Main = new System.Windows.Forms.SplitContainer();
            this.propertyGrid_Layer = new System.Windows.Forms.PropertyGrid();
            this.listView_LayerSelection = new System.Windows.Forms.ListView();
            this.columnHeader_Number = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_IsActive = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Description = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1.SuspendLayout();
            this.splitContainer_Main.Panel1.SuspendLayout();
            this.splitContainer_Main.Panel2.SuspendLayout();
            this.splitContainer_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Remove,
            this.toolStripSeparator1,
            this.toolStripButtonUp,
            this.toolStripButton_Down});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(625, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton_Remove
            // 
            this.toolStripButton_Remove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Remove.Image = global::GALDELIO.CAAManager.Properties.Resources.DeleteHS;
            this.toolStripButton_Remove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Remove.Name = "toolStripButton_Remove";
            this.toolStripButton_Remove.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Remove.ToolTipText = "Remove Current Layer";
            this.toolStripButton_Remove.Click += new System.EventHandler(this.toolStripButton_Remove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonUp
            // 
            this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUp.Image = global::GALDELIO.CAAManager.Properties.Resources.FillUpHS;
            this.toolStripButtonUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            this.toolStripButtonUp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonUp.Text = "Up";
            this.toolStripButtonUp.ToolTipText = "Move Selected Item Up";
            this.toolStripButtonUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
            // 
            // toolStripButton_Down
            // 
            this.toolStripButton_Down.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_Down.Image = global::GALDELIO.CAAManager.Properties.Resources.FillDownHS;
            this.toolStripButton_Down.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Down.Name = "toolStripButton_Down";
            this.toolStripButton_Down.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_Down.Text = "Down";
            this.toolStripButton_Down.ToolTipText = "Move Selected Item Down";
            this.toolStripButton_Down.Click += new System.EventHandler(this.toolStripButton_Down_Click);
            // 
            // splitContainer_Main
            // 
            this.splitContainer_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Main.Location = new System.Drawing.Point(0, 25);
            this.splitContainer_Main.Name = "splitContainer_Main";
            // 
            // splitContainer_Main.Panel1
            // 
            this.splitContainer_Main.Panel1.Controls.Add(this.propertyGrid_Layer);
            // 
            // splitContainer_Main.Panel2
            // 
            this.splitContainer_Main.Panel2.Controls.Add(this.listView_LayerSelection);
            this.splitContainer_Main.Size = new System.Drawing.Size(625, 249);
            this.splitContainer_Main.SplitterDistance = 208;
            this.splitContainer_Main.TabIndex = 1;
            // 
            // propertyGrid_Layer
            // 
            this.propertyGrid_Layer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid_Layer.HelpVisible = false;
            this.propertyGrid_Layer.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid_Layer.Name = "propertyGrid_Layer";
            this.propertyGrid_Layer.Size = new System.Drawing.Size(208, 249);
            this.propertyGrid_Layer.TabIndex = 0;
            this.propertyGrid_Layer.ToolbarVisible = false;
            this.propertyGrid_Layer.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_Layer_PropertyValueChanged);
            // 
            // listView_LayerSelection
            // 
            this.listView_LayerSelection.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listView_LayerSelection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Number,
            this.columnHeader_IsActive,
            this.columnHeader_Description});
            this.listView_LayerSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_LayerSelection.FullRowSelect = true;
            this.listView_LayerSelection.HideSelection = false;
            this.listView_LayerSelection.Location = new System.Drawing.Point(0, 0);
            this.listView_LayerSelection.Name = "listView_LayerSelection";
            this.listView_LayerSelection.Size = new System.Drawing.Size(413, 249);
            this.listView_LayerSelection.TabIndex = 0;
            this.listView_LayerSelection.UseCompatibleStateImageBehavior = false;
            this.listView_LayerSelection.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_Number
            // 
            this.columnHeader_Number.Text = "Number";
            // 
            // columnHeader_IsActive
            // 
            this.columnHeader_IsActive.Text = "Is Active Layer";
            // 
            // columnHeader_Description
            // 
            this.columnHeader_Description.Text = "Description";
            // 
            // ControlLayerSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer_Main);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ControlLayerSettings";
            this.Size = new System.Drawing.Size(625, 274);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer_Main.Panel1.ResumeLayout(false);
            this.splitContainer_Main.Panel2.ResumeLayout(false);
            this.splitContainer_Main.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton_Remove;
        private System.Windows.Forms.SplitContainer splitContainer_Main;
        private System.Windows.Forms.PropertyGrid propertyGrid_Layer;
        private System.Windows.Forms.ListView listView_LayerSelection;
        private System.Windows.Forms.ColumnHeader columnHeader_Number;
        private System.Windows.Forms.ColumnHeader columnHeader_IsActive;
        private System.Windows.Forms.ColumnHeader columnHeader_Description;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonUp;
        private ToolStripButton toolStripButton_Down;
    }
}
