/*
 * Builds the technology dialog for the pritalio machines. The constructor fills two image spin
 * selectors, one for insulation methods and one for contour methods, and places five sub-dialogs
 * inside group boxes and a table layout, hiding parts of four of them with
 * SetVisibilityFlags(false). Properties then map the interface values straight onto control
 * states. Material values go through ThreadSafeAccess helpers. Setting the contour method also
 * pushes the same index, as a ContourRoutingModes value, into the embedded contour routing dialog,
 * so the image order and that enum must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.OCC;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Dialog for defining the technology parameters for the pritalio machines.
    /// </summary>
    public partial class FormTechDialog : CProBaseForm, IFormTechDialog
    {
        #region Members
        //members for group sizes
        private static Size myDetailsGroupSize = new Size(880, 466);
        /// <summary>
        /// The vertical offset of 236 is 6 pixels more than the default group height of 230.
        /// </summary>
        private static Size myDefaultGroupSize = new Size(880, 230);
        private static Size myGroupOffset      = new Size(0, 236);

        //members for dialog sizes
        private static Size myDetailsConvertGroupSize      = new Size(620, 170);
        /// <summary>
        /// The conversion group sizes all share a height of 170 and differ only in width: 320 by
        /// default, 620 with details and 800 for the wide detail layout.
        /// </summary>
        private static Size myWideDetailsConvertGroupSize  = new Size(800, 170);
        private static Size myDefaultConvertGroupSize      = new Size(320, 170);

        //members for the details button state
        private bool myInsulateDetailsState  = false;
        /// <summary>
        /// Each detail flag starts out false.
        /// </summary>
        private bool myContourDetailsState   = false;
        private bool myDrillsDetailsState    = false;
        private bool myFiducialsDetailsState = false;
        private bool myPocketsDetailsState   = false;

        //animation members
        private bool myAnimationEnabled = true;

        //embedded dialogs
        private FormInsulateBase myInsulationBaseDialog;
        /// <summary>
        /// These sub-dialogs are created once in the constructor and handed out through the
        /// read-only properties below, so callers configure the same instances that are shown.
        /// </summary>
        private FormContourRoutingBase myContourBaseDialog;
        private FormDrillToolpath myDrillsDialog;
        private FormDrillToolpath myFiducialsDialog;
        private FormConvertToToolpathPockets myPocketsDialog;

        //controls
        private System.ComponentModel.IContainer components;
        private CProGroupBox myInsulateGroup;
        private CProGroupBox myContourGroup;
        private ControlSpinImage myInsulateSelector;
        private ControlSpinImage myContourSelector;
        private Panel myPanel1;
        private CProLabel myInsulateDescriptionLabel;
        private CProLabel myInsulateTitelLabel;
        private Panel myPanel2;
        private CProLabel myInsulateTitel;
        private CProLabel myInsulateDescription;
        private CProButton myStart;
        private CProButton myClose;
        private CProLabel myContourDescriptionLabel;
        private CProLabel myContourTitelLabel;
        private Panel myPanel4;
        private Panel myPanel3;
        private CProLabel myContourTitel;
        private CProLabel myContourDescription;
        private CProButton myInsulateDetailButton;
        private CProButton myContourDetailButton;
        private CProCheckBox myInsulateProcessButton;
        private CProCheckBox myContourProcessButton;
        private CProGroupBox myConvertToToolpathGroup;
        private CProCheckBox myProcessDrillsButton;
        private CProButton myDrillsButton;
        private CProCheckBox myProcessFiducialsButton;
        private CProButton myFiducialsButton;
        private CProButton myPocketsButton;
        private CProCheckBox myProcessPocketsButton;
        private TableLayoutPanel myMainDialogLayout;
        private FlowLayoutPanel myButtonPanel;
        private TableLayoutPanel myConverToolPathLayout;
        private CProGroupBox myGlobalGroupBox;
        private CProComboBox myMaterialComboBox;
        private CProCheckBox myRfApplCheckBox;
        private TableLayoutPanel myGlobalLayoutPanel;
        private CProLabel myMaterialLabel;
        private CProLabel myCopperThickLbl;
        private CProNumericUpDown myCopperThickSpn;
        #endregion

        #region Constructors
        public FormTechDialog()
        {
            InitializeComponent();
            this.Icon = Properties.Resources.TechDialogIcon;

            // The list position is the method index: index 0 shows the Q2mm image, and
            // ActiveInsulateMethode reads and writes positions 0 to 3 of this list.
            List<Image> insulateImages = new List<Image>();
            insulateImages.Add(Properties.Resources.Q2mm);
            insulateImages.Add(Properties.Resources.Q1mm);
            insulateImages.Add(Properties.Resources.QPartial);
            insulateImages.Add(Properties.Resources.QComplete);

            // onTechDialogIsShown runs when the form is first displayed, after this constructor
            // has finished building the embedded dialogs.
            Shown += new System.EventHandler(onTechDialogIsShown);

            myInsulateSelector.TheImageList = insulateImages;
            // ActiveIndex is set before ImageChanged is subscribed, so any change event raised by
            // this initial assignment does not reach onInsulateMethodeChanged.
            myInsulateSelector.ActiveIndex = 0;
            myInsulateSelector.ImageChanged += new System.EventHandler<IdEventArgs>(onInsulateMethodeChanged);

            // The six contour images are indexed 0 to 5. ActiveCountourMethode casts the same
            // index to ContourRoutingModes, so reordering this list changes which routing mode
            // each image selects.
            List<Image> contourImages = new List<Image>();
            contourImages.Add(Properties.Resources.Contour);
            contourImages.Add(Properties.Resources.ContourAndCut);
            contourImages.Add(Properties.Resources.CutOnly);
            contourImages.Add(Properties.Resources.ContourTabs);
            contourImages.Add(Properties.Resources.ContourAndCutTabs);
            contourImages.Add(Properties.Resources.CutOnlyTabs);

            myContourSelector.TheImageList = contourImages;
            myContourSelector.ActiveIndex = 0;
            myContourSelector.ImageChanged += new System.EventHandler<IdEventArgs>(onContourMethodeChanged);

            myInsulationBaseDialog = new FormInsulateBase();
            this.myInsulateGroup.Controls.Add(myInsulationBaseDialog);
            // The insulation sub-dialog is placed at a fixed pixel position inside its group box
            // rather than docked.
            myInsulationBaseDialog.Location = new Point(10, 230);

            myContourBaseDialog = new FormContourRoutingBase();
            this.myContourGroup.Controls.Add(myContourBaseDialog);
            myContourBaseDialog.Location = new Point(200, 260);
            // The contour sub-dialog sits at a fixed offset (200, 260) in its group and is created
            // with its visibility flags off.
            myContourBaseDialog.SetVisibilityFlags(false);

            //Prepare the drill dialog
            myDrillsDialog          = new FormDrillToolpath();
            // The drill dialog goes into column 2, row 0, and its span is set to the layout's full
            // column count. The fiducials and pockets dialogs below use columns 3 and 5 in the
            // same way.
            this.myConverToolPathLayout.Controls.Add(myDrillsDialog, 2, 0);
            this.myConverToolPathLayout.SetColumnSpan(myDrillsDialog, this.myConverToolPathLayout.ColumnCount);
            myDrillsDialog.Dock     = System.Windows.Forms.DockStyle.Fill;
            myDrillsDialog.SetVisibilityFlags(false);

            // The fiducials use a second instance of the same FormDrillToolpath type as the
            // drills, so each keeps its own settings.
            myFiducialsDialog = new FormDrillToolpath();
            this.myConverToolPathLayout.Controls.Add(myFiducialsDialog, 3, 0);
            this.myConverToolPathLayout.SetColumnSpan(myFiducialsDialog, this.myConverToolPathLayout.ColumnCount);
            myFiducialsDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            myFiducialsDialog.SetVisibilityFlags(false);

            myPocketsDialog = new FormConvertToToolpathPockets();
            this.myConverToolPathLayout.Controls.Add(myPocketsDialog, 5, 0);
            this.myConverToolPathLayout.SetColumnSpan(myPocketsDialog, this.myConverToolPathLayout.ColumnCount);
            myPocketsDialog.Dock = System.Windows.Forms.DockStyle.Fill;
            myPocketsDialog.SetVisibilityFlags(false);
        }
        #endregion

        #region Interface IFormTechDialog
        public List<object> AvailableMaterials
        {
            set
            {
                // The property is write-only. The new list replaces the combo box entries through
                // ThreadSafeAccess, with this form passed as the owner of the call.
                ThreadSafeAccess.SetComboBoxSelectables(this, this.myMaterialComboBox, value);
            }
        }

        public object SelectedMaterial
        {
            get
            {
                // The getter reads the combo box directly and returns null when nothing is
                // selected.
                return this.myMaterialComboBox.SelectedItem;
            }
            set
            {
                ThreadSafeAccess.SetComboBoxSelectedItem(this, this.myMaterialComboBox, value);
                // If the value could not be selected, for example null or an item missing from the
                // list, Start is disabled. This setter never enables Start again.
                if (this.myMaterialComboBox.SelectedItem == null)
                {
                    this.myStart.Enabled = false;
                }
            }
        }

        public bool IsRfApplication
        {
            get
            {
                return this.myRfApplCheckBox.Checked;
            }
            set
            {
                this.myRfApplCheckBox.Checked = value;
            }
        }

        public double CopperThickness
        {
            get
            {
                // The spin control value is cast to double, so callers always get the thickness as
                // a double.
                return (double)this.myCopperThickSpn.Value;
            }
            set
            {
                this.myCopperThickSpn.Value = value;
            }
        }

        /// <summary>
        /// The title and description are stored but the labels are hidden. GetInsulateMethodName
        /// later returns this stored title.
        /// </summary>
        public void SetInsulateInfos(string theTitel, string theDescription)
        {
            this.myInsulateTitel.Text = theTitel;
            this.myInsulateDescription.Text = theDescription;
            this.myInsulateTitel.Visible = false;
            this.myInsulateDescription.Visible = false;
        }

        public int ActiveInsulateMethode
        {
            get
            {
                return this.myInsulateSelector.ActiveIndex;
            }
            set
            {
                // Unlike the contour setter, this only moves the selector and changes no embedded
                // dialog.
                this.myInsulateSelector.ActiveIndex = value;
            }
        }

        public string GetInsulateMethodName()
        {
            return this.myInsulateTitel.Text;
        }

        public void SetContourInfos(string theTitel, string theDescription)
        {
            this.myContourTitel.Text = theTitel;
            this.myContourDescription.Text = theDescription;
            this.myContourTitel.Visible = false;
            this.myContourDescription.Visible = false;
        }

        public int ActiveCountourMethode
        {
            get
            {
                return this.myContourSelector.ActiveIndex;
            }
            set
            {
                this.myContourSelector.ActiveIndex = value;
                // The int is cast straight to the enum with no range check, so, for example, 2
                // becomes the enum member whose value is 2. The selector is updated before the
                // contour dialog.
                this.ContourRoutingBaseDialog.ContourRoutingMode = (OperationTechDialog.ContourRoutingModes)value;
            }
        }

        public string GetContourMethodName()
        {
            return this.myContourTitel.Text;
        }

        /// <summary>
        /// This has no access modifier, so it is private and only wraps the animation flag.
        /// </summary>
        bool AnimationEnabled
        {
            get
            {
                return this.myAnimationEnabled;
            }
            set
            {
                this.myAnimationEnabled = value;
            }
        }

        /// <summary>
        /// Method to calculate an appropriate width of the combo box drop down menu
        /// </summary>
        /// <param name="aComboBox"></param>
        /// <returns></returns>
        static public int DynamicDropDownWidth(ComboBox aComboBox)
        {
            // Sizes the drop-down from the widest item text. Each item's ToString is measured in
            // 9pt MS Shell Dlg and 20 pixels are added. For items measuring 85 and 120 pixels the
            // result is 140, and an empty combo box gives 20.
            int maxWidth         = 0;
            int temp             = 0;
            Font theMsgBoxFont   = new System.Drawing.Font("MS Shell Dlg", 9.0F);

            foreach (var theObj in aComboBox.Items)
            {
                temp = 0;
                //get the text width in pixel in the selected font
                temp = TextRenderer.MeasureText(theObj.ToString(), theMsgBoxFont).Width;
                if (temp > maxWidth)
                {
                    maxWidth = temp;
                }
            }
            return maxWidth+20;
        }
        /// <summary>
        /// These are the IFormTechDialog events that subscribers attach to for method, material, RF
        /// application and close notifications.
        /// </summary>
        public event System.EventHandler<IdEventArgs> InsulateMethodeChanged;
        public event System.EventHandler<System.EventArgs> TechDialogClosing;
        public event System.EventHandler<IdEventArgs> ContourMethodeChanged;
        public event System.EventHandler<IdAndBoolEventArgs> RfApplicationChanged;
        public event System.EventHandler<ObjectEventArgs> MaterialChanged;
        #endregion

        #region FormTechDialog Members

        /// <summary>
        /// Gives callers direct access to the embedded insulation dialog, so its settings are read
        /// and written on the live control.
        /// </summary>
        public FormInsulateBase InsulationBaseDialog
        {
            get
            {
                return myInsulationBaseDialog;
            }
        }

        public FormContourRoutingBase ContourRoutingBaseDialog
        {
            get
            {
                return myContourBaseDialog;
            }
        }

        public FormDrillToolpath ConvertDrillsBaseDialog
        {
            get
            {
                return myDrillsDialog;
            }
        }

        public FormDrillToolpath ConvertFiducialsBaseDialog
        {
            get
            {
                return myFiducialsDialog;
            }
        }

        public FormConvertToToolpathPockets ConvertPocketsDialog
        {
            get
            {
                return myPocketsDialog;
            }
        }

        /// <summary>
        /// Each process switch is the Checked state of its check box. Only insulation, contour and
        /// drills have such properties here.
        /// </summary>
        public bool InsulateProcessOn
        {
            get
            {
                return myInsulateProcessButton.Checked;
            }
            set
            {
                myInsulateProcessButton.Checked = value;
            }
        }

        public bool ContourProcessOn
        {
            get
            {
                return myContourProcessButton.Checked;
            }
            set
            {
                myContourProcessButton.Checked = value;
            }
        }

        public bool DrillProcessOn
        {
            get
            {
                return myProcessDrillsButton.Checked;
            }
            set
            {
                myProcessDrillsButton.Checked = value;
            }
        }
        #endregion
    }//class
}//namespace
