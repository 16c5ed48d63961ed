namespace GALDELIO.CAAManager
{
    partial class ControlStatisticsForSelectedData
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.propertyGridStatistics = new System.Windows.Forms.PropertyGrid();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.listViewStatistics = new System.Windows.Forms.ListView();
            this.ID = new System.Windows.Forms.ColumnHeader();
            this.DeltaX = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDeltaY = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMeanX = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMeanY = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNumberPoints = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNumberOutOfRange = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNumberForMean = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMeasuredValues = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderCalibrationPoints = new System.Windows.Forms.ColumnHeader();
            this.splitContainerStatistics = new System.Windows.Forms.SplitContainer();
            this.propertyGridStatisticsInput = new System.Windows.Forms.PropertyGrid();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.splitContainerStatistics.Panel1.SuspendLayout();
            this.splitContainerStatistics.Panel2.SuspendLayout();
            this.splitContainerStatistics.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGridStatistics
            // 
            this.propertyGridStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridStatistics.HelpVisible = false;
            this.propertyGridStatistics.Location = new System.Drawing.Point(0, 0);
            this.propertyGridStatistics.Name = "propertyGridStatistics";
            this.propertyGridStatistics.Size = new System.Drawing.Size(148, 213);
            this.propertyGridStatistics.TabIndex = 0;
            this.propertyGridStatistics.ToolbarVisible = false;
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerStatistics);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.listViewStatistics);
            this.splitContainerMain.Size = new System.Drawing.Size(540, 307);
            this.splitContainerMain.SplitterDistance = 148;
            this.splitContainerMain.TabIndex = 1;
            // 
            // listViewStatistics
            // 
            this.listViewStatistics.AllowColumnReorder = true;
            this.listViewStatistics.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ID,
            this.DeltaX,
            this.columnHeaderDeltaY,
            this.columnHeaderMeanX,
            this.columnHeaderMeanY,
            this.columnHeaderNumberPoints,
            this.columnHeaderNumberOutOfRange,
            this.columnHeaderNumberForMean,
            this.columnHeaderMeasuredValues,
            this.columnHeaderCalibrationPoints});
            this.listViewStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewStatistics.GridLines = true;
            this.listViewStatistics.Location = new System.Drawing.Point(0, 0);
            this.listViewStatistics.Name = "listViewStatistics";
            this.listViewStatistics.Size = new System.Drawing.Size(388, 307);
            this.listViewStatistics.TabIndex = 0;
            this.listViewStatistics.UseCompatibleStateImageBehavior = false;
            this.listViewStatistics.View = System.Windows.Forms.View.Details;
            this.listViewStatistics.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewStatistics_ColumnClick);
            // 
            // ID
            // 
            this.ID.Name = "ID";
            this.ID.Text = "ID";
            // 
            // DeltaX
            // 
            this.DeltaX.Name = "DeltaX";
            this.DeltaX.Text = "DeltaX";
            // 
            // columnHeaderDeltaY
            // 
            this.columnHeaderDeltaY.Text = "DeltaY";
            // 
            // columnHeaderMeanX
            // 
            this.columnHeaderMeanX.Text = "Mean Value X";
            // 
            // columnHeaderMeanY
            // 
            this.columnHeaderMeanY.Text = "Mean Value Y";
            // 
            // columnHeaderNumberPoints
            // 
            this.columnHeaderNumberPoints.Text = "NumberOfPoints";
            // 
            // columnHeaderNumberOutOfRange
            // 
            this.columnHeaderNumberOutOfRange.Text = "# Out Of Range";
            // 
            // columnHeaderNumberForMean
            // 
            this.columnHeaderNumberForMean.Text = "# Points For Mean";
            // 
            // columnHeaderMeasuredValues
            // 
            this.columnHeaderMeasuredValues.Text = "MeasuredValues";
            // 
            // columnHeaderCalibrationPoints
            // 
            this.columnHeaderCalibrationPoints.Text = "CalibrationPoints";
            // 
            // splitContainerStatistics
            // 
            this.splitContainerStatistics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerStatistics.Location = new System.Drawing.Point(0, 0);
            this.splitContainerStatistics.Name = "splitContainerStatistics";
            this.splitContainerStatistics.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerStatistics.Panel1
            // 
            this.splitContainerStatistics.Panel1.Controls.Add(this.propertyGridStatistics);
            // 
            // splitContainerStatistics.Panel2
            // 
            this.splitContainerStatistics.Panel2.Controls.Add(this.propertyGridStatisticsInput);
            this.splitContainerStatistics.Size = new System.Drawing.Size(148, 307);
            this.splitContainerStatistics.SplitterDistance = 213;
            this.splitContainerStatistics.TabIndex = 1;
            // 
            // propertyGridStatisticsInput
            // 
            this.propertyGridStatisticsInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridStatisticsInput.HelpVisible = false;
            this.propertyGridStatisticsInput.Location = new System.Drawing.Point(0, 0);
            this.propertyGridStatisticsInput.Name = "propertyGridStatisticsInput";
            this.propertyGridStatisticsInput.Size = new System.Drawing.Size(148, 90);
            this.propertyGridStatisticsInput.TabIndex = 0;
            this.propertyGridStatisticsInput.ToolbarVisible = false;
            // 
            // ControlStatisticsForSelectedData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerMain);
            this.Name = "ControlStatisticsForSelectedData";
            this.Size = new System.Drawing.Size(540, 307);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerStatistics.Panel1.ResumeLayout(false);
            this.splitContainerStatistics.Panel2.ResumeLayout(false);
            this.splitContainerStatistics.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PropertyGrid propertyGridStatistics;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.ListView listViewStatistics;
        private System.Windows.Forms.ColumnHeader columnHeaderDeltaY;
        private System.Windows.Forms.ColumnHeader columnHeaderMeasuredValues;
        private System.Windows.Forms.ColumnHeader columnHeaderCalibrationPoints;
        private System.Windows.Forms.ColumnHeader columnHeaderNumberPoints;
        private System.Windows.Forms.ColumnHeader columnHeaderNumberOutOfRange;
        private System.Windows.Forms.ColumnHeader columnHeaderMeanX;
        private System.Windows.Forms.ColumnHeader columnHeaderMeanY;
        private System.Windows.Forms.ColumnHeader columnHeaderNumberForMean;
        private System.Windows.Forms.ColumnHeader ID;
        private System.Windows.Forms.ColumnHeader DeltaX;
        private System.Windows.Forms.SplitContainer splitContainerStatistics;
        private System.Windows.Forms.PropertyGrid propertyGridStatisticsInput;
        private GALDELIO.CAAManager.UI.ListViewItemComparer m_ListViewItemComparer;


    }
}
