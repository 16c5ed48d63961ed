/*
 * Declares the controls of a customization form and releases its component container when the form
 * is disposed. The form holds a tab control with pages for commands, toolbars, keyboard shortcuts,
 * options and saved layouts, and each page has list boxes, buttons, text boxes, check boxes or
 * combo boxes. Table layout panels arrange these controls, and a label with a picture box shows
 * warnings. Dispose releases the container first and then passes the call on to OperationView.
 */
using System.ComponentModel;
using System.Timers;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using MsgBox = System.Windows.Forms.MessageBox;
using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Core.UI
{
    public partial class FormUICustomization : OperationView
    {
        #region Fields

        /// <summary>
        /// Holds components that are not controls; it can be null, so Dispose checks it before use.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private CProTabControl tabControl;
        private CProTabPage tabPageCommands;
        private CProTabPage tabPageToolbars;
        private CProTabPage tabPageKeyboard;
        private CProTabPage tabPageOptions;
        private CProListView myToolbarsLv;
        private CProButton myDeleteToolStripBtn;
        private CProButton myRenameToolStripBtn;
        private CProButton myNewToolStripBtn;
        private CProTextBox myNewShortCutEdt;
        private CProGroupBox groupBox1;
        private CProButton myDeleteShortCutBtn;
        private CProButton myAssignShortCutBtn;
        private CProCheckBox myShowScreenTipsOnToolbarsChb;
        private CProComboBox myMenuAnimationStyleCbb;
        private CProCheckBox myShowShortCutKeysOnScreenTipsChb;
        private CProComboBox myToolbarButtonStyleCbb;
        private CProComboBox mySymbolScalingCbb;
        private CProListBox myCommandsLb;
        private CProListBox myCommandsCategoryLb;
        private CProListBox myKeyboardCommandsLst;
        private CProTextBox myCurrentShortCutEdt;
        private CProListBox myKeyboardCategoryLst;
        private CProTabPage tabPage1;
        private CProListBox myLayoutsLst;
        private CProButton myDeleteSelectedLayoutBtn;
        private CProButton mySaveCurrentLayoutBtn;
        private CProLabel label13;
        private CProTextBox myShortCutDescriptionEdt;
        private CProButton myLayoutRenameBtn;
        private CProButton mySeparatorButton;
        private CProLabel myWarningLbl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.PictureBox myWarningPictureBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;

        protected bool myOnToolbarsItemCheckedEnabled;
        private bool myFirstTabPageToolbarsSelection;

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up all initialized resources
        /// </summary>
        /// <param name="disposing">Flag which signals if unmanaged resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal; when disposing is false
            // the call comes from finalization, and other managed objects may already be
            // finalized.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Runs whether or not the container existed, so the OperationView chain always frees
            // its own resources, including child controls, for both disposing values.
            base.Dispose(disposing);
        }

        #endregion
    }
}
