/*
 * Shows a print dialog that edits a PrinterSettings object: the printer, the print-to-file flag,
 * the page range, copies and collation, plus the print area and view type held by the form itself.
 * The constructor fills the printer tree from PrinterInfo.GetPrinters before it assigns a fresh
 * PrinterSettings, so the setter's call to initSettings can select the node matching the printer
 * name. initSettings copies the settings into the controls, or clears them when the settings are
 * null, and then refreshes the view type, print area and page setup. SetControlsAbility switches
 * between an editable view and one that shows the extra Settings and Calibration tabs.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Core.UI.Print
{
    public partial class FormPrintDialog : CProBaseForm
    {
        #region Fields
        /// <summary>
        /// Replaced only through the PrinterSettings property, whose setter redraws the dialog from
        /// it; null is accepted and resets the controls.
        /// </summary>
        private PrinterSettings mySettings;
        /// <summary>
        /// Reassigned from mySettings.DefaultPageSettings each time initSettings runs with non-null
        /// settings.
        /// </summary>
        private PageSettings myPageSettings;
        private bool myBlockEventHandlers;
        private IntPtr myHdevmode = IntPtr.Zero;
        /// <summary>
        /// Created in the constructor right after the first PrinterSettings assignment, so it is
        /// still null during that first initSettings call.
        /// </summary>
        private PageSettings myInitPageSettings;
        private PrintArea myPrintArea;
        private ViewType myViewType;
        private bool mySyncSettings;
        /// <summary>
        /// Read once when the form is built, so a culture change made later is not picked up.
        /// </summary>
        private string myCultureSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        private System.Drawing.Image imageCollateEnabled = Resources.collate;
        /// <summary>
        /// Greyed copy of the same collate resource, built with
        /// ToolStripRenderer.CreateDisabledImage.
        /// </summary>
        private System.Drawing.Image imageCollateDisabled = ToolStripRenderer.CreateDisabledImage(Resources.collate);
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private CProButton myPreviewBtn;
        private CProButton myPrintBtn;
        private CProButton myCancelBtn;
        private CProButton myApplyBtn;
        private CProTabControl myTabControl;
        private CProTabPage myPrintPage;
        private CProTabPage myPageSetupPage;
        private CProTabPage mySettingsPage;
        private CProTabPage myCalibrationPage;
        private TableLayoutPanel tableLayoutPanel2;
        private CProGroupBox myAreaGroup;
        private CProGroupBox myPrinterGroup;
        private TableLayoutPanel tableLayoutPanel3;
        private CProRadioButton myAllAreaBtn;
        private CProRadioButton myViewAreaBtn;
        private CProRadioButton myLayoutAreaBtn;
        private CProRadioButton mySelectAreaBtn;
        private CProGroupBox myRangeGroup;
        private CProGroupBox myCopyGroup;
        private TableLayoutPanel tableLayoutPanel4;
        private CProRadioButton myAllPagesBtn;
        private CProRadioButton mySelectPagesBtn;
        private CProRadioButton myPageRangeBtn;
        private CProRadioButton myCurrentPageBtn;
        private CProTextBox myPageRangeEdit;
        private CProLabel myPageRangeLbl;
        private TableLayoutPanel tableLayoutPanel5;
        private CProCheckBox myCollateCheck;
        private CProNumericUpDown myCopyNumber;
        private CProPictureBox myCollatePicture;
        private TableLayoutPanel tableLayoutPanel6;
        private CProTreeView myPrinterList;
        private CProLabel myStatusLbl;
        private CProLabel myLocationLbl;
        private CProLabel myCommentLbl;
        private CProButton myPrefenceBtn;
        private CProCheckBox myPrintToFileCheck;
        private ImageList myPrinterImageList;
        private TableLayoutPanel tableLayoutPanel7;
        private TableLayoutPanel tableLayoutPanel8;
        private CProNumericUpDown myMarginLeftEdt;
        private CProNumericUpDown myMarginTopEdt;
        private CProNumericUpDown myMarginRightEdt;
        private CProNumericUpDown myMarginBottomEdt;
        private CProRadioButton myPortraitBtn;
        private CProRadioButton myLandscapeBtn;
        private CProGroupBox myPaperGroup;
        private TableLayoutPanel tableLayoutPanel9;
        private CProComboBox myPaperSizeCombo;
        private CProComboBox myPaperSourceCombo;
        private PagePreviewControl myDrawPanel;
        private CProGroupBox myViewTypeGroup;
        private TableLayoutPanel tableLayoutPanel10;
        private CProRadioButton myView2DBtn;
        private CProRadioButton myView3DBtn;
        private TableLayoutPanel anUpCustomSettingsPanel;
        private CProCheckBox myEnableColorsChk;
        private CProCheckBox myAutoRotateChk;
        private CProCheckBox myMirrorYChk;
        private CProCheckBox myPathChk;
        private CProCheckBox myInverseChk;
        private CProGroupBox myScalingGrp;
        private CProNumericUpDown myScalingSpin;
        private CProRadioButton myOriSizeBtn;
        private CProRadioButton myScalingBtn;
        private CProRadioButton myFitBtn;
        private CProGroupBox myPageNumGrp;
        private CProNumericUpDown myOverlapSpin;
        private CProRadioButton mySeveralPageBtn;
        private CProRadioButton myOnePageBtn;
        private CProNumericUpDown myXRect;
        private CProNumericUpDown myYRect;
        private CProNumericUpDown myXPrint;
        private CProNumericUpDown myYPrint;
        private CProNumericUpDown myXCorrect;
        private CProNumericUpDown myYCorrect;
        private CProCheckBox myUseCalibration;
        private TableLayoutPanel tableLayoutPanel11;
        private CProButton myPrintCalibrBtn;
        private CProGroupBox myOrientationGroup;
        private CProGroupBox myMarginGroup;
        #endregion

        #region Events
        public event EventHandler PreviewPressed;
        public event EventHandler ApplyPressed;
        public event EventHandler PrintCalibration;
        #endregion

        #region Properties
        /// <summary>
        /// Assigning this property rebuilds every printer-related control. Assign null to clear the
        /// dialog.
        /// </summary>
        public PrinterSettings PrinterSettings
        {
            get
            {
                return mySettings;
            }

            set
            {
                // The field must be set before initSettings runs, because that method reads it
                // rather than the value passed in.
                mySettings = value;
                initSettings();
            }
        }
        //---------------------------------------------------------------------
        public PrintArea PrintArea
        {
            get
            {
                return myPrintArea;
            }

            set
            {
                // Storing the value and redrawing at once keeps the radio buttons in step with the
                // property.
                myPrintArea = value;
                displayPrintArea();
            }
        }
        //---------------------------------------------------------------------
        public ViewType ViewType
        {
            get
            {
                return myViewType;
            }

            set
            {
                // Stored before the redraw, for the same reason as the print area.
                myViewType = value;
                displayViewType();
            }
        }
        //---------------------------------------------------------------------
        public bool EnableViewType
        {
            // Only the 2D button is read, because the setter always gives both buttons the same
            // Enabled state.
            get
            {
                return myView2DBtn.Enabled;
            }

            set
            {
                myView2DBtn.Enabled = value;
                myView3DBtn.Enabled = value;
            }
        }
        //---------------------------------------------------------------------
        public Margins Margins
        {
            get
            {
                // Requires non-null PrinterSettings, because the getter dereferences mySettings
                // directly.
                return mySettings.DefaultPageSettings.Margins;
            }

            set
            {
                mySettings.DefaultPageSettings.Margins = value;
            }
        }
        //---------------------------------------------------------------------
        #endregion

        #region Constructors/Destructor
        public FormPrintDialog()
        {
            // InitializeComponent must create the controls before LocalizeObject and the image
            // assignments below touch them.
            InitializeComponent();

            LocalizeObject();
            myCollatePicture.Image = global::GALDELIO.Core.UI.Print.Resources.collate;

            // Image order is fixed by the indices in initPrinters: 0 for a local printer, 1 for a
            // network printer, 2 for the default local printer, 3 for the default network printer.
            // Slots 0 and 1 share the Directory image.
            myPrinterImageList.Images.Add(global::GALDELIO.Core.UI.Print.Resources.Directory);
            myPrinterImageList.Images.Add(global::GALDELIO.Core.UI.Print.Resources.Directory);
            myPrinterImageList.Images.Add(global::GALDELIO.Core.UI.Print.Resources.PrinterDefault);
            myPrinterImageList.Images.Add(global::GALDELIO.Core.UI.Print.Resources.Printer);

            // The tree must be filled before the assignment below, or initSettings would find no
            // node to select.
            initPrinters();

            // A new PrinterSettings refers to the system default printer, so the dialog opens with
            // that printer selected if it appears in the tree.
            PrinterSettings = new PrinterSettings();
            myInitPageSettings = new PageSettings();
        }
        #endregion

        #region Methods
        //---------------------------------------------------------------------
        public void SetControlsAbility(bool theEnabled)
        {
            // The same flag covers both groups, so the view type and print area are locked or
            // unlocked together.
            myViewTypeGroup.Enabled = theEnabled;
            myAreaGroup.Enabled = theEnabled;

            if (theEnabled)
            {
                // Only the Settings page is tested, but both pages are removed together. The two
                // tabs therefore stay in or out as a pair.
                if (myTabControl.TabPages.Contains(mySettingsPage))
                {
                    myTabControl.TabPages.Remove(mySettingsPage);
                    myTabControl.TabPages.Remove(myCalibrationPage);
                }
            }
            else
            {
                // Re-added pages go after any existing tabs.
                myTabControl.TabPages.Add(mySettingsPage);
                myTabControl.TabPages.Add(myCalibrationPage);
            }
        }
        //---------------------------------------------------------------------
        private void initPrinters()
        {
            // BeginUpdate/EndUpdate stop the tree from repainting for each node added.
            myPrinterList.BeginUpdate();
            // Clearing first lets the method rebuild the list without duplicating entries.
            myPrinterList.Nodes.Clear();

            foreach (PrinterInfo aPrinter in PrinterInfo.GetPrinters())
            {
                var aNode = new TreeNode(aPrinter.PrinterName);

                if (aPrinter.IsNetworkPrinter)
                {
                    // For example, a network printer that is also the default gets image 3, while
                    // a non-default one gets image 1.
                    aNode.ImageIndex = aPrinter.IsDefaultPrinter ? 3 : 1;
                }
                else
                {
                    aNode.ImageIndex = aPrinter.IsDefaultPrinter ? 2 : 0;
                }

                // Using the same index when selected keeps the icon from changing as the user
                // clicks between printers.
                aNode.SelectedImageIndex = aNode.ImageIndex;
                myPrinterList.Nodes.Add(aNode);
            }

            myPrinterList.EndUpdate();
        }
        //---------------------------------------------------------------------
        private void initSettings()
        {
            if (mySettings != null)
            {
                myPageSettings = mySettings.DefaultPageSettings;
                string aPrinterName = mySettings.PrinterName;

                // The match is an exact, case-sensitive text comparison, and the first match wins.
                // If no node matches, the current selection is left as it was.
                if (!string.IsNullOrEmpty(aPrinterName))
                {
                    foreach (TreeNode aNode in myPrinterList.Nodes)
                    {
                        if (aNode.Text == aPrinterName)
                        {
                            myPrinterList.SelectedNode = aNode;
                            break;
                        }
                    }
                }

                // Runs after the node selection, so the status labels describe the printer just
                // chosen.
                displayPrinterStatus();

                myPrintToFileCheck.Checked = mySettings.PrintToFile;

                // The range texts set here are fixed English strings and are not passed through
                // localization.
                switch (mySettings.PrintRange)
                {
                    case PrintRange.AllPages:
                        {
                            myAllPagesBtn.Checked = true;
                            myPageRangeEdit.Text = "All Pages";
                        }
                        break;

                    case PrintRange.Selection:
                        {
                            mySelectPagesBtn.Checked = true;
                            myPageRangeEdit.Text = "Selection";
                        }
                        break;

                    case PrintRange.CurrentPage:
                        {
                            myCurrentPageBtn.Checked = true;
                            myPageRangeEdit.Text = "Current Page";
                        }
                        break;

                    // Every remaining PrintRange value, such as SomePages, is shown as an explicit
                    // page range.
                    default:
                        {
                            myPageRangeBtn.Checked = true;

                            // For example, FromPage 2 and ToPage 5 give "2-5", while FromPage 3
                            // and ToPage 3 give just "3".
                            if (mySettings.FromPage != mySettings.ToPage)
                            {
                                myPageRangeEdit.Text = string.Format("{0}-{1}", mySettings.FromPage, mySettings.ToPage);
                            }
                            else
                            {
                                myPageRangeEdit.Text = string.Format("{0}", mySettings.FromPage);
                            }
                        }
                        break;
                }

                // NumericUpDown.Value throws ArgumentOutOfRangeException if Copies falls outside
                // the control's Minimum and Maximum.
                myCopyNumber.Value = mySettings.Copies;
                myCollateCheck.Checked = mySettings.Collate;

                // Called only after all controls have been filled from the settings.
                storeHdevmode();
            }
            else
            {
                // With no settings there is no printer to show, so the selection and the three
                // status labels are emptied.
                myPrinterList.SelectedNode = null;
                myStatusLbl.Text = string.Empty;
                myLocationLbl.Text = string.Empty;
                myCommentLbl.Text = string.Empty;

                myAllPagesBtn.Checked = true;
                myPageRangeEdit.Text = "Printer has no selectable page ranges.";

                myCopyNumber.Value = 1;
                myCollateCheck.Checked = false;
            }

            // The handlers are called directly so that controls depending on the copy count and
            // collate flag update even when the assignments above changed nothing and raised no
            // change event.
            onCopyNumberChanged(this, new EventArgs());
            onCollateCheckedChanged(this, new EventArgs());

            // These run in both branches, so the view type, print area and page setup tab always
            // reflect the state just applied. Page settings come last.
            displayViewType();
            displayPrintArea();
            initPageSettings(true);
        }
        #endregion
    }
}
