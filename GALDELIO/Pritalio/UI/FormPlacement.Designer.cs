namespace GALDELIO.Pritalio.UI {
    public partial class FormPlacement : GALDELIO.Core.UI.Common.OperationView {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myDeltaX;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myDeltaY;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myXNumbers;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myYNumbers;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myXDistance;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myYDistance;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox myTranslationGroup;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBox2;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton myPrevSpacingBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProButton mySetCenterBtn;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myPrevSpacingLbl;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel mySpacingLbl;
        private GALDELIO.Core.UI.Common.ControlObjectComboBox myProjectCombo;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel myProjectLabel;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProGroupBox groupBox3;
        private GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown myAngle;
        private System.Windows.Forms.Button myRotate90;
        private System.Windows.Forms.Button myRotate180;
        private System.Windows.Forms.Button myRotate270;
        private System.EventHandler myEventHandler1;
        private System.EventHandler myEventHandler2;
        private System.EventHandler myEventHandler3;
        private System.EventHandler myEventHandler4;
        private GALDELIO.Core.Utility.Point2D aPrevSpacing;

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
