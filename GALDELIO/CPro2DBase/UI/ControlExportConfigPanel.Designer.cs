using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

namespace GALDELIO.CPro2DBase.UI {
    public partial class ControlExportConfigPanel : CProUserControlPanel {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel tableLayoutPanel1;
        private CProLabel label1;
        private CProTextBox myConfigFileEdt;
        private CProButton myBrowseBtn;
        private TableLayoutPanel tableLayoutPanel2;
        private CProGroupBox groupBox1;
        private CProGroupBox myParamGroup;
        private TableLayoutPanel tableLayoutPanel3;
        private CProButton myAddBtn;
        private CProButton myRemoveBtn;
        private CProDataGridView myConfigTable;
        private TableLayoutPanel tableLayoutPanel4;
        private CProTextBox myFileNameEdt;
        private CProLabel CProLabel1;
        private CProLabel CProLabel2;
        private CProComboBox myFormatCombo;
        private CProLabel CProLabel3;
        private CProDataGridView mySourceTable;
        private TableLayoutPanel tableLayoutPanel5;
        private CProButton myAddSourceBtn;
        private CProButton myRemoveSourceBtn;
        private CProDataGridViewTextBoxColumn myConfigNameColumn;
        private CProDataGridViewComboBoxColumn mySourceTypeColumn;
        private CProDataGridViewComboBoxColumn mySourceNameColumn;

        private EventHandler myConfigFileChanged;
        private IList<string> myLayers;
        private IList<string> myPhases;
        private DataGridViewCellEventHandler myCellValueChangedHandler;
        private EventHandler myConfigChangedHandler;
        private int myCurrentConfigRow;
        private string TypeStringSelection;
        private string TypeStringLayer;
        private string TypeStringPhase;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
