namespace GALDELIO.CPro2DBase.ATE
{
    using System;
    using System.Windows.Forms;
    using GALDELIO.Core;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.CPro2DBase.ATE.Controls;


    public partial class FormMain : CProBaseForm
    {
        private System.ComponentModel.IContainer components;
        private MenuStrip myMainMenu;
        private ToolStripContainer toolStripContainer2;
        private CProTreeView myTreeView;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private TableLayoutPanel myTablePanel;
        private CProToolStripMenuItem fileToolStripMenuItem1;
        private CProToolStripMenuItem myNewItem;
        private CProToolStripMenuItem myOpenMenuItem;
        private CProToolStripMenuItem mySaveMenuItem;
        private CProToolStripMenuItem mySaveAsMenuItem;
        private CProToolStripMenuItem myExitItem;
        private CProToolStripMenuItem editToolStripMenuItem2;
        private CProToolStripMenuItem myAddMenuItem;
        private CProToolStripMenuItem myDeleteMenuItem;
        private CProToolStripMenuItem helpToolStripMenuItem2;
        private CProToolStripMenuItem myAboutItem;
        private CProToolStripMenuItem myGuideItem;
        private CProLabel label9;
        private CProLabel label10;
        private CProGroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel4;
        private CProNumericUpDown myScale;
        private CProNumericUpDown myNDigits;
        private CProComboBox myCoordUnits;
        private CProNumericUpDown myMDigits;
        private CProComboBox myZeros;
        private CProComboBox myCoordMode;
        private CProLabel label2;
        private CProLabel label1;
        private CProLabel label3;
        private CProComboBox myConfig;
        private CProLabel label6;
        private CProLabel label5;
        private CProLabel label4;
        private CProComboBox myApertUnits;
        private CProLabel label7;
        private CProLabel label11;
        private CProLabel label12;
        private CProTextBox myTemplateName;
        private CProDataGridView myFormatTbl;
        private TableLayoutPanel tableLayoutPanel1;
        private CProButton myAddBtn;
        private CProButton myRemoveBtn;
        private CProLabel label8;
        private ApertureToolListEditor myApertureToolEditor;
        private CProDataGridViewComboBoxColumn myDrawMode;
        private CProDataGridViewComboBoxColumn myFlashMode;
        private CProDataGridViewTextBoxColumn myFormat;
        private CProTextBox myRequiredString;
        private CProTextBox myComment;
        private CProLabel label13;
        private CProComboBox myEncodingCombo;
        private string myDefTemplateFile;
        private EventHandler checkMatched;
        private EventHandler newDocumentPressed;
        private EventHandler openDocumentPressed;
        private EventHandler<SaveEventArgs> savePressed;
        private EventHandler exitPressed;
        private EventHandler apertureKeyPressed;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion
        
    }
}
