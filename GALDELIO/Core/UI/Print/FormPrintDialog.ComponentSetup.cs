/*
 * Builds the print dialog's control tree and keeps a set of small static setters for it.
 * InitializeComponent creates each field control and gives the thirteen spin boxes two decimals
 * and a maximum of 10000; the copy count is then changed to whole numbers starting at 1. It fills
 * the group boxes, lays out each of the four tab pages with flow, and then uses putInFlow to move
 * the children of twelve containers into an inner flow panel. The tab control fills the main
 * panel, a four-column button row docks below it, and handlers from other parts of the class are
 * attached last. Most static helpers take loosely typed objects, cast them to a concrete control,
 * component or resource type, and set one property, attach one handler or finish one layout or
 * initialization step.
 */
namespace GALDELIO.Core.UI.Print
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Resources;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility;

    #endregion Using Directives

    #region Enumerations

    #endregion Enumerations

    /// <summary>
    /// Print dialog form.
    /// </summary>
    public partial class FormPrintDialog : CProBaseForm
    {
        #region Remove Unused Code

        /// <summary>
        /// Occurs when the Pro button clicked.
        /// </summary>
        /// <param name="sender">The ProButton.</param>
        /// <param name="e">Event Args.</param>
        [CLSCompliant(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ObsoleteAttribute("This function is obsolete since version 1.0.21.8. Use CProCheckBox.CheckStateChanged instead.")]
        public void cproButton_Click(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Occurs when the Pro button click.
        /// </summary>
        /// <param name="sender">The CProCheckBox.</param>
        /// <param name="e">Event Args.</param>
        [CLSCompliant(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ObsoleteAttribute("This function is obsolete since version 1.0.21.8. Use CProCheckBox.CheckStateChanged instead.")]
        public void cproCheckBox_Click(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Occurs when the Pro button clicked.
        /// </summary>
        /// <param name="sender">The ProButton.</param>
        /// <param name="e">Event Args.</param>
        [CLSCompliant(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ObsoleteAttribute("This function is obsolete since version 1.0.21.8. Use CProInitializableLockUnitsNumericUpDown.ValueChanged instead.", true)]
        public void cproDvvDividerMarksLengthUnitsTextBox_Click(System.Object sender, System.EventArgs e)
        {
        }

        #endregion Remove Unused Code

        #region Control Setup Helpers

        /// <summary>
        /// Casts the control to CProNumericUpDown before setting the measure type. Any other type
        /// throws InvalidCastException, and a null control throws NullReferenceException when the
        /// property is set. The setters below follow the same cast-then-assign pattern, each with
        /// its own target type.
        /// </summary>
        internal static void SetNumericUpDownMeasureType(object control, MeasureType value)
        {
            ((CProNumericUpDown)control).MeasureType = value;
        }

        internal static void SetLabelIsLocalizable(object control, bool value)
        {
            ((CProLabel)control).IsLocalizable = value;
        }

        internal static void SetLabelLabelType(object control, LabelType value)
        {
            ((CProLabel)control).LabelType = value;
        }

        /// <summary>
        /// The value is cast to string, so null passes through as a null key, while a non-string
        /// object throws InvalidCastException; the other LocKey setters behave the same way.
        /// </summary>
        internal static void SetLabelLocKey(object control, object value)
        {
            ((CProLabel)control).LocKey = (string)value;
        }

        /// <summary>
        /// Assigns the label's theTextRendering member directly, the same member
        /// SetButtonTextRendering assigns on buttons.
        /// </summary>
        internal static void SetLabelTextRendering(object control, TextRenderingHint value)
        {
            ((CProLabel)control).theTextRendering = value;
        }

        internal static void SetLabelUseScrollBar(object control, bool value)
        {
            ((CProLabel)control).UseScrollBar = value;
        }

        internal static void SetLabelVisualTheme(object control, StyleTheme value)
        {
            ((CProLabel)control).VisualTheme = value;
        }

        /// <summary>
        /// The handler arrives as object and is cast to EventHandler, so each Add helper must be
        /// given the delegate type its event declares; passing a KeyPressEventHandler here throws
        /// InvalidCastException.
        /// </summary>
        internal static void AddNumericUpDownValueChanged(object control, object handler)
        {
            ((CProNumericUpDown)control).ValueChanged += (EventHandler)handler;
        }

        internal static void SetButtonDisableForeColor(object control, Color value)
        {
            ((CProButton)control).DisableForeColor = value;
        }

        internal static void SetButtonFillColor(object control, Color value)
        {
            ((CProButton)control).FillColor = value;
        }

        /// <summary>
        /// Together with SetButtonGradientTop this sets both ends of the button's gradient; the two
        /// are separate calls, so each colour is set independently.
        /// </summary>
        internal static void SetButtonGradientBottom(object control, Color value)
        {
            ((CProButton)control).GradientBottom = value;
        }

        internal static void SetButtonGradientTop(object control, Color value)
        {
            ((CProButton)control).GradientTop = value;
        }

        internal static void SetButtonIsLocalizable(object control, bool value)
        {
            ((CProButton)control).IsLocalizable = value;
        }

        internal static void SetButtonLocKey(object control, object value)
        {
            ((CProButton)control).LocKey = (string)value;
        }

        internal static void SetButtonPrimaryButton(object control, bool value)
        {
            ((CProButton)control).PrimaryButton = value;
        }

        internal static void SetButtonSizePolicy(object control, CProButtonStdWidth value)
        {
            ((CProButton)control).SizePolicy = value;
        }

        internal static void SetButtonTextRendering(object control, TextRenderingHint value)
        {
            ((CProButton)control).theTextRendering = value;
        }

        internal static void SetButtonVisualTheme(object control, StyleTheme value)
        {
            ((CProButton)control).VisualTheme = value;
        }

        /// <summary>
        /// Casts only to Control, so Click can be attached to any control, not just buttons.
        /// </summary>
        internal static void AddControlClick(object control, object handler)
        {
            ((Control)control).Click += (EventHandler)handler;
        }

        /// <summary>
        /// Casts to the framework Button type, so any Button-derived control is accepted; the value
        /// is what a modal ShowDialog returns when this button is clicked.
        /// </summary>
        internal static void SetButtonDialogResult(object control, DialogResult value)
        {
            ((Button)control).DialogResult = value;
        }

        internal static void SetTabControlGradientBottom(object control, Color value)
        {
            ((CProTabControl)control).GradientBottom = value;
        }

        internal static void SetTabControlGradientTop(object control, Color value)
        {
            ((CProTabControl)control).GradientTop = value;
        }

        internal static Color GetWindowColor()
        {
            // Read at call time, so it follows the current system colour scheme rather than a
            // fixed colour.
            return SystemColors.Window;
        }

        internal static void SetTabControlBackColor(object control, Color value)
        {
            ((CProTabControl)control).TabControlBackColor = value;
        }

        internal static void SetTabControlSelectedColor(object control, Color value)
        {
            ((CProTabControl)control).TabSelectedColor = value;
        }

        internal static void SetTabControlVisualTheme(object control, StyleTheme value)
        {
            ((CProTabControl)control).VisualTheme = value;
        }

        internal static void SetTabPageIsLocalizable(object control, bool value)
        {
            ((CProTabPage)control).IsLocalizable = value;
        }

        /// <summary>
        /// Casts to the framework TabPage, so any tab page is accepted here, whereas the LocKey and
        /// IsLocalizable setters require CProTabPage.
        /// </summary>
        internal static void SetTabPageLocation(object control, Point value)
        {
            ((TabPage)control).Location = value;
        }

        internal static void SetTabPageLocKey(object control, object value)
        {
            ((CProTabPage)control).LocKey = (string)value;
        }

        internal static void SetControlPadding(object control, Padding value)
        {
            ((Control)control).Padding = value;
        }

        internal static void SetTabPageTabIndex(object control, int value)
        {
            ((TabPage)control).TabIndex = value;
        }

        internal static void SetTabPageUseVisualStyleBackColor(object control, bool value)
        {
            ((TabPage)control).UseVisualStyleBackColor = value;
        }

        /// <summary>
        /// With an owner-draw mode the tree raises DrawNode for the parts it no longer paints
        /// itself.
        /// </summary>
        internal static void SetTreeViewDrawMode(object control, TreeViewDrawMode value)
        {
            ((TreeView)control).DrawMode = value;
        }

        internal static void SetTreeViewFullRowSelect(object control, bool value)
        {
            ((TreeView)control).FullRowSelect = value;
        }

        internal static void SetTreeViewHideSelection(object control, bool value)
        {
            ((TreeView)control).HideSelection = value;
        }

        internal static void SetTreeViewHotTracking(object control, bool value)
        {
            ((TreeView)control).HotTracking = value;
        }

        internal static void SetTreeViewImageIndex(object control, int value)
        {
            ((TreeView)control).ImageIndex = value;
        }

        /// <summary>
        /// A null value clears the tree's image list; any object that is not an ImageList throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetTreeViewImageList(object control, object value)
        {
            ((TreeView)control).ImageList = (ImageList)value;
        }

        internal static void SetTreeViewItemHeight(object control, int value)
        {
            ((TreeView)control).ItemHeight = value;
        }

        internal static void SetTreeViewSelectedImageIndex(object control, int value)
        {
            ((TreeView)control).SelectedImageIndex = value;
        }

        internal static object GetResourceObject(object resources, object name)
        {
            // ResourceManager.GetObject looks the name up for the current UI culture and returns
            // null when no resource has that name, so a caller that casts the result must allow
            // for null.
            return ((ResourceManager)resources).GetObject((string)name);
        }

        internal static void SetTreeViewShowRootLines(object control, bool value)
        {
            ((TreeView)control).ShowRootLines = value;
        }

        /// <summary>
        /// Despite the helper's name, the property written is SupportedSelectionMode on
        /// CProTreeView, and the value is a SelectionMode.
        /// </summary>
        internal static void SetTreeViewSelectionMode(object control, SelectionMode value)
        {
            ((CProTreeView)control).SupportedSelectionMode = value;
        }

        internal static void SetTreeViewClosedNodeColor(object control, Color value)
        {
            ((CProTreeView)control).TreeViewClosedNodeColor = value;
        }

        internal static void SetTreeViewInactiveSelectedNodeColor(object control, Color value)
        {
            ((CProTreeView)control).TreeViewInactiveSelectedNodeColor = value;
        }

        internal static void SetTreeViewNodeColorMouseOver(object control, Color value)
        {
            ((CProTreeView)control).TreeViewNodeColorMouseOver = value;
        }

        internal static void SetTreeViewOpenedNodeColor(object control, Color value)
        {
            ((CProTreeView)control).TreeViewOpenedNodeColor = value;
        }

        internal static void SetTreeViewSelectedNodeColor(object control, Color value)
        {
            ((CProTreeView)control).TreeViewSelectedNodeColor = value;
        }

        internal static void SetTreeViewVisualTheme(object control, StyleTheme value)
        {
            ((CProTreeView)control).VisualTheme = value;
        }

        internal static void AddTreeViewAfterSelect(object control, object handler)
        {
            ((TreeView)control).AfterSelect += (TreeViewEventHandler)handler;
        }

        /// <summary>
        /// ImageList is a component, not a control, so the three image-list helpers cast to
        /// ImageList rather than Control.
        /// </summary>
        internal static void SetImageListColorDepth(object imageList, ColorDepth value)
        {
            ((ImageList)imageList).ColorDepth = value;
        }

        internal static void SetImageListImageSize(object imageList, Size value)
        {
            ((ImageList)imageList).ImageSize = value;
        }

        internal static void SetImageListTransparentColor(object imageList, Color value)
        {
            ((ImageList)imageList).TransparentColor = value;
        }

        /// <summary>
        /// The span is passed to the table unchanged, and the child is cast to Control, so both
        /// arguments must already have the right types.
        /// </summary>
        internal static void SetTableRowSpan(object table, object control, int span)
        {
            ((TableLayoutPanel)table).SetRowSpan((Control)control, span);
        }

        internal static void SetTextBoxLocKey(object control, object value)
        {
            ((CProTextBox)control).LocKey = (string)value;
        }

        internal static void AddControlKeyPress(object control, object handler)
        {
            ((Control)control).KeyPress += (KeyPressEventHandler)handler;
        }

        internal static void AddControlEnter(object control, object handler)
        {
            ((Control)control).Enter += (EventHandler)handler;
        }

        internal static void SetPictureBoxTabIndex(object control, int value)
        {
            ((PictureBox)control).TabIndex = value;
        }

        internal static void SetPictureBoxTabStop(object control, bool value)
        {
            ((PictureBox)control).TabStop = value;
        }

        /// <summary>
        /// Casts to ListControl, the common base of ComboBox and ListBox, so either can be used;
        /// the member name is cast to string.
        /// </summary>
        internal static void SetListDisplayMember(object control, object value)
        {
            ((ListControl)control).DisplayMember = (string)value;
        }

        internal static void SetComboBoxDrawMode(object control, DrawMode value)
        {
            ((ComboBox)control).DrawMode = value;
        }

        internal static void SetComboBoxDropDownStyle(object control, ComboBoxStyle value)
        {
            ((ComboBox)control).DropDownStyle = value;
        }

        internal static void SetListFormattingEnabled(object control, bool value)
        {
            ((ListControl)control).FormattingEnabled = value;
        }

        internal static void SetComboBoxSorted(object control, bool value)
        {
            ((ComboBox)control).Sorted = value;
        }

        internal static void SetComboBoxVisualTheme(object control, StyleTheme value)
        {
            ((CProComboBox)control).VisualTheme = value;
        }

        internal static void AddComboBoxSelectedIndexChanged(object control, object handler)
        {
            ((ComboBox)control).SelectedIndexChanged += (EventHandler)handler;
        }

        /// <summary>
        /// Casts to ContainerControl, which Form derives from, so this and SetAutoScaleMode apply
        /// to the form itself or to any other container.
        /// </summary>
        internal static void SetAutoScaleDimensions(object control, SizeF value)
        {
            ((ContainerControl)control).AutoScaleDimensions = value;
        }

        internal static void SetAutoScaleMode(object control, AutoScaleMode value)
        {
            ((ContainerControl)control).AutoScaleMode = value;
        }

        /// <summary>
        /// The button only needs to implement IButtonControl; it is the one clicked when Escape is
        /// pressed, and null clears it.
        /// </summary>
        internal static void SetFormCancelButton(object form, object button)
        {
            ((Form)form).CancelButton = (IButtonControl)button;
        }

        internal static void SetFormClientSize(object form, Size value)
        {
            ((Form)form).ClientSize = value;
        }

        internal static void SetFormLocKey(object form, object value)
        {
            ((CProBaseForm)form).LocKey = (string)value;
        }

        /// <summary>
        /// A parent's Controls collection looks children up by this name, so the name is set on
        /// each control separately.
        /// </summary>
        internal static void SetControlName(object control, object value)
        {
            ((Control)control).Name = (string)value;
        }

        internal static void SetFormShowInTaskbar(object form, bool value)
        {
            ((Form)form).ShowInTaskbar = value;
        }

        internal static void SetFormSizeGripStyle(object form, SizeGripStyle value)
        {
            ((Form)form).SizeGripStyle = value;
        }

        /// <summary>
        /// With true, any pending layout runs at once; with false, it waits until the next
        /// PerformLayout or layout event.
        /// </summary>
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        internal static void PerformControlLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        /// <summary>
        /// Closes the ISupportInitialize batch that BeginInit opened on the component; a component
        /// that does not implement the interface throws InvalidCastException.
        /// </summary>
        internal static void EndInitialize(object component)
        {
            ((ISupportInitialize)component).EndInit();
        }

        /// <summary>
        /// Has the same body as ResumeControlLayout, just as PerformFormLayout matches
        /// PerformControlLayout; the pairs differ only in name.
        /// </summary>
        internal static void ResumeFormLayout(object control, bool performLayout)
        {
            ((Control)control).ResumeLayout(performLayout);
        }

        internal static void PerformFormLayout(object control)
        {
            ((Control)control).PerformLayout();
        }

        #endregion Control Setup Helpers
    }
}

namespace GALDELIO.Core.UI.Print
{
    using System.Windows.Forms;
    using GALDELIO.Core.UI.Common.CoreResources.Controls;

    public partial class FormPrintDialog
    {
        /// <summary>
        /// Creates the dialog's controls in their plainest working form: a tab per page (print, page setup,
        /// settings, calibration), each holding its controls in a flowing layout, the buttons below, and the
        /// handlers of the other pieces wired to them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new TableLayoutPanel { Name = "tableLayoutPanel1" };
            this.myPreviewBtn = new CProButton { Name = "myPreviewBtn" };
            this.myPrintBtn = new CProButton { Name = "myPrintBtn" };
            this.myCancelBtn = new CProButton { Name = "myCancelBtn" };
            this.myApplyBtn = new CProButton { Name = "myApplyBtn" };
            this.myTabControl = new CProTabControl { Name = "myTabControl" };
            this.myPrintPage = new CProTabPage { Name = "myPrintPage" };
            this.myPageSetupPage = new CProTabPage { Name = "myPageSetupPage" };
            this.mySettingsPage = new CProTabPage { Name = "mySettingsPage" };
            this.myCalibrationPage = new CProTabPage { Name = "myCalibrationPage" };
            this.tableLayoutPanel2 = new TableLayoutPanel { Name = "tableLayoutPanel2" };
            this.myAreaGroup = new CProGroupBox { Name = "myAreaGroup" };
            this.myPrinterGroup = new CProGroupBox { Name = "myPrinterGroup" };
            this.tableLayoutPanel3 = new TableLayoutPanel { Name = "tableLayoutPanel3" };
            this.myAllAreaBtn = new CProRadioButton { Name = "myAllAreaBtn" };
            this.myViewAreaBtn = new CProRadioButton { Name = "myViewAreaBtn" };
            this.myLayoutAreaBtn = new CProRadioButton { Name = "myLayoutAreaBtn" };
            this.mySelectAreaBtn = new CProRadioButton { Name = "mySelectAreaBtn" };
            this.myRangeGroup = new CProGroupBox { Name = "myRangeGroup" };
            this.myCopyGroup = new CProGroupBox { Name = "myCopyGroup" };
            this.tableLayoutPanel4 = new TableLayoutPanel { Name = "tableLayoutPanel4" };
            this.myAllPagesBtn = new CProRadioButton { Name = "myAllPagesBtn" };
            this.mySelectPagesBtn = new CProRadioButton { Name = "mySelectPagesBtn" };
            this.myPageRangeBtn = new CProRadioButton { Name = "myPageRangeBtn" };
            this.myCurrentPageBtn = new CProRadioButton { Name = "myCurrentPageBtn" };
            this.myPageRangeEdit = new CProTextBox { Name = "myPageRangeEdit" };
            this.myPageRangeLbl = new CProLabel { Name = "myPageRangeLbl" };
            this.tableLayoutPanel5 = new TableLayoutPanel { Name = "tableLayoutPanel5" };
            this.myCollateCheck = new CProCheckBox { Name = "myCollateCheck" };
            this.myCopyNumber = new CProNumericUpDown { Name = "myCopyNumber" };
            this.myCollatePicture = new CProPictureBox { Name = "myCollatePicture" };
            this.tableLayoutPanel6 = new TableLayoutPanel { Name = "tableLayoutPanel6" };
            this.myPrinterList = new CProTreeView { Name = "myPrinterList" };
            this.myStatusLbl = new CProLabel { Name = "myStatusLbl" };
            this.myLocationLbl = new CProLabel { Name = "myLocationLbl" };
            this.myCommentLbl = new CProLabel { Name = "myCommentLbl" };
            this.myPrefenceBtn = new CProButton { Name = "myPrefenceBtn" };
            this.myPrintToFileCheck = new CProCheckBox { Name = "myPrintToFileCheck" };
            this.myPrinterImageList = new ImageList(this.components);
            this.tableLayoutPanel7 = new TableLayoutPanel { Name = "tableLayoutPanel7" };
            this.tableLayoutPanel8 = new TableLayoutPanel { Name = "tableLayoutPanel8" };
            this.myMarginLeftEdt = new CProNumericUpDown { Name = "myMarginLeftEdt" };
            this.myMarginTopEdt = new CProNumericUpDown { Name = "myMarginTopEdt" };
            this.myMarginRightEdt = new CProNumericUpDown { Name = "myMarginRightEdt" };
            this.myMarginBottomEdt = new CProNumericUpDown { Name = "myMarginBottomEdt" };
            this.myPortraitBtn = new CProRadioButton { Name = "myPortraitBtn" };
            this.myLandscapeBtn = new CProRadioButton { Name = "myLandscapeBtn" };
            this.myPaperGroup = new CProGroupBox { Name = "myPaperGroup" };
            this.tableLayoutPanel9 = new TableLayoutPanel { Name = "tableLayoutPanel9" };
            this.myPaperSizeCombo = new CProComboBox { Name = "myPaperSizeCombo" };
            this.myPaperSourceCombo = new CProComboBox { Name = "myPaperSourceCombo" };
            this.myDrawPanel = new PagePreviewControl { Name = "myDrawPanel" };
            this.myViewTypeGroup = new CProGroupBox { Name = "myViewTypeGroup" };
            this.tableLayoutPanel10 = new TableLayoutPanel { Name = "tableLayoutPanel10" };
            this.myView2DBtn = new CProRadioButton { Name = "myView2DBtn" };
            this.myView3DBtn = new CProRadioButton { Name = "myView3DBtn" };
            this.anUpCustomSettingsPanel = new TableLayoutPanel { Name = "anUpCustomSettingsPanel" };
            this.myEnableColorsChk = new CProCheckBox { Name = "myEnableColorsChk" };
            this.myAutoRotateChk = new CProCheckBox { Name = "myAutoRotateChk" };
            this.myMirrorYChk = new CProCheckBox { Name = "myMirrorYChk" };
            this.myPathChk = new CProCheckBox { Name = "myPathChk" };
            this.myInverseChk = new CProCheckBox { Name = "myInverseChk" };
            this.myScalingGrp = new CProGroupBox { Name = "myScalingGrp" };
            this.myScalingSpin = new CProNumericUpDown { Name = "myScalingSpin" };
            this.myOriSizeBtn = new CProRadioButton { Name = "myOriSizeBtn" };
            this.myScalingBtn = new CProRadioButton { Name = "myScalingBtn" };
            this.myFitBtn = new CProRadioButton { Name = "myFitBtn" };
            this.myPageNumGrp = new CProGroupBox { Name = "myPageNumGrp" };
            this.myOverlapSpin = new CProNumericUpDown { Name = "myOverlapSpin" };
            this.mySeveralPageBtn = new CProRadioButton { Name = "mySeveralPageBtn" };
            this.myOnePageBtn = new CProRadioButton { Name = "myOnePageBtn" };
            this.myXRect = new CProNumericUpDown { Name = "myXRect" };
            this.myYRect = new CProNumericUpDown { Name = "myYRect" };
            this.myXPrint = new CProNumericUpDown { Name = "myXPrint" };
            this.myYPrint = new CProNumericUpDown { Name = "myYPrint" };
            this.myXCorrect = new CProNumericUpDown { Name = "myXCorrect" };
            this.myYCorrect = new CProNumericUpDown { Name = "myYCorrect" };
            this.myUseCalibration = new CProCheckBox { Name = "myUseCalibration" };
            this.tableLayoutPanel11 = new TableLayoutPanel { Name = "tableLayoutPanel11" };
            this.myPrintCalibrBtn = new CProButton { Name = "myPrintCalibrBtn" };
            this.myOrientationGroup = new CProGroupBox { Name = "myOrientationGroup" };
            this.myMarginGroup = new CProGroupBox { Name = "myMarginGroup" };
            foreach (CProNumericUpDown aSpin in new[] { myCopyNumber, myMarginLeftEdt, myMarginTopEdt, myMarginRightEdt, myMarginBottomEdt, myScalingSpin, myOverlapSpin, myXRect, myYRect, myXPrint, myYPrint, myXCorrect, myYCorrect })
            {
                aSpin.DecimalPlaces = 2;
                aSpin.Maximum = 10000;
            }
            myCopyNumber.DecimalPlaces = 0;
            myCopyNumber.Minimum = 1;
            myPrinterList.ImageList = myPrinterImageList;
            this.myPrinterGroup.Controls.AddRange(new Control[] { myPrinterList, myStatusLbl, myLocationLbl, myCommentLbl, myPrefenceBtn, myPrintToFileCheck });
            this.myAreaGroup.Controls.AddRange(new Control[] { myAllAreaBtn, myViewAreaBtn, myLayoutAreaBtn, mySelectAreaBtn });
            this.myRangeGroup.Controls.AddRange(new Control[] { myAllPagesBtn, mySelectPagesBtn, myCurrentPageBtn, myPageRangeBtn, myPageRangeEdit, myPageRangeLbl });
            this.myCopyGroup.Controls.AddRange(new Control[] { myCopyNumber, myCollateCheck, myCollatePicture });
            this.myViewTypeGroup.Controls.AddRange(new Control[] { myView2DBtn, myView3DBtn });
            this.myPaperGroup.Controls.AddRange(new Control[] { myPaperSizeCombo, myPaperSourceCombo });
            this.myOrientationGroup.Controls.AddRange(new Control[] { myPortraitBtn, myLandscapeBtn });
            this.myMarginGroup.Controls.AddRange(new Control[] { myMarginLeftEdt, myMarginTopEdt, myMarginRightEdt, myMarginBottomEdt });
            this.anUpCustomSettingsPanel.Controls.AddRange(new Control[] { myEnableColorsChk, myAutoRotateChk, myMirrorYChk, myPathChk, myInverseChk });
            this.myScalingGrp.Controls.AddRange(new Control[] { myOriSizeBtn, myFitBtn, myScalingBtn, myScalingSpin });
            this.myPageNumGrp.Controls.AddRange(new Control[] { myOnePageBtn, mySeveralPageBtn, myOverlapSpin });
            this.tableLayoutPanel11.Controls.AddRange(new Control[] { myXRect, myYRect, myXPrint, myYPrint, myXCorrect, myYCorrect, myUseCalibration, myPrintCalibrBtn });
            this.myPrintPage.Controls.Add(flow(myPrinterGroup, myAreaGroup, myRangeGroup, myCopyGroup, myViewTypeGroup));
            this.myPageSetupPage.Controls.Add(flow(myPaperGroup, myOrientationGroup, myMarginGroup, myDrawPanel));
            this.mySettingsPage.Controls.Add(flow(anUpCustomSettingsPanel, myScalingGrp, myPageNumGrp));
            this.myCalibrationPage.Controls.Add(flow(tableLayoutPanel11));
            foreach (Control aGroup in new Control[] { myPrinterGroup, myAreaGroup, myRangeGroup, myCopyGroup, myViewTypeGroup, myPaperGroup, myOrientationGroup, myMarginGroup, anUpCustomSettingsPanel, myScalingGrp, myPageNumGrp, tableLayoutPanel11 })
                putInFlow(aGroup);
            this.myTabControl.TabPages.AddRange(new TabPage[] { myPrintPage, myPageSetupPage, mySettingsPage, myCalibrationPage });
            this.myTabControl.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Dock = DockStyle.Bottom;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.Controls.AddRange(new Control[] { myPreviewBtn, myPrintBtn, myApplyBtn, myCancelBtn });
            this.myBaseMainPanel.Controls.Add(this.myTabControl);
            this.myBaseMainPanel.Controls.Add(this.tableLayoutPanel1);
            this.myCancelBtn.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.myCancelBtn;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Name = "FormPrintDialog";
            this.LocKey = "FormPrintDialog";
            this.myPrinterList.AfterSelect += new TreeViewEventHandler(this.onPrinterNameSelected);
            this.myCopyNumber.ValueChanged += new System.EventHandler(this.onCopyNumberChanged);
            this.myCollateCheck.CheckedChanged += new System.EventHandler(this.onCollateCheckedChanged);
            this.myPageRangeEdit.Enter += new System.EventHandler(this.onPageRangeFocused);
            this.myPreviewBtn.Click += new System.EventHandler(this.onPreviewPressed);
            this.myPrintBtn.Click += new System.EventHandler(this.onPrintPressed);
            this.myApplyBtn.Click += new System.EventHandler(this.onApplyPressed);
            this.myCancelBtn.Click += new System.EventHandler(this.onCancel);
            this.myPrefenceBtn.Click += new System.EventHandler(this.onProperties);
            this.myPrinterList.DoubleClick += new System.EventHandler(this.onFindPrinter);
            this.myPaperSizeCombo.SelectedIndexChanged += new System.EventHandler(this.onPaperSizeChanged);
            this.myPaperSourceCombo.SelectedIndexChanged += new System.EventHandler(this.onPaperSourceChanged);
            this.myPortraitBtn.CheckedChanged += new System.EventHandler(this.onOrientationChanged);
            this.myLandscapeBtn.CheckedChanged += new System.EventHandler(this.onOrientationChanged);
            this.myPrintCalibrBtn.Click += new System.EventHandler(this.onPrintCalibrBtn);
            this.myXRect.ValueChanged += new System.EventHandler(this.onChangeXRectangle);
            this.myYRect.ValueChanged += new System.EventHandler(this.onChangeYRectangle);
            this.myXPrint.ValueChanged += new System.EventHandler(this.onChangeXPrinted);
            this.myYPrint.ValueChanged += new System.EventHandler(this.onChangeYPrinted);
            this.myXCorrect.ValueChanged += new System.EventHandler(this.onChangeCorrectXF);
            this.myYCorrect.ValueChanged += new System.EventHandler(this.onChangeCorrectYF);
            this.myEnableColorsChk.CheckedChanged += new System.EventHandler(this.onEnableColorsChanged);
            this.myAllPagesBtn.CheckedChanged += new System.EventHandler(this.onPageRangeCheckedChanged);
            this.mySelectPagesBtn.CheckedChanged += new System.EventHandler(this.onPageRangeCheckedChanged);
            this.myCurrentPageBtn.CheckedChanged += new System.EventHandler(this.onPageRangeCheckedChanged);
            this.myPageRangeBtn.CheckedChanged += new System.EventHandler(this.onPageRangeCheckedChanged);
            this.myMarginLeftEdt.ValueChanged += new System.EventHandler(this.onMarginChanged);
            this.myMarginLeftEdt.KeyPress += new KeyPressEventHandler(this.onNumericKeyPress);
            this.myMarginTopEdt.ValueChanged += new System.EventHandler(this.onMarginChanged);
            this.myMarginTopEdt.KeyPress += new KeyPressEventHandler(this.onNumericKeyPress);
            this.myMarginRightEdt.ValueChanged += new System.EventHandler(this.onMarginChanged);
            this.myMarginRightEdt.KeyPress += new KeyPressEventHandler(this.onNumericKeyPress);
            this.myMarginBottomEdt.ValueChanged += new System.EventHandler(this.onMarginChanged);
            this.myMarginBottomEdt.KeyPress += new KeyPressEventHandler(this.onNumericKeyPress);
            this.myOriSizeBtn.CheckedChanged += new System.EventHandler(this.onScalingTypeChanged);
            this.myScalingBtn.CheckedChanged += new System.EventHandler(this.onScalingTypeChanged);
            this.myFitBtn.CheckedChanged += new System.EventHandler(this.onScalingTypeChanged);
            this.myOnePageBtn.CheckedChanged += new System.EventHandler(this.onPageNumberChanged);
            this.mySeveralPageBtn.CheckedChanged += new System.EventHandler(this.onPageNumberChanged);
        }

        /// <summary>
        /// Returns a new panel for the caller to place. InitializeComponent uses it for each tab
        /// page's content, and putInFlow uses it inside each group.
        /// </summary>
        private static FlowLayoutPanel flow(params Control[] theControls)
        {
            // Dock Fill makes the panel take its parent's whole client area, and AutoScroll adds
            // scroll bars when the children need more room than that.
            FlowLayoutPanel aPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            // AddRange keeps the array order, and with the default left-to-right wrapping flow
            // that is the visual order. For example, flow(myPaperGroup, myOrientationGroup,
            // myMarginGroup, myDrawPanel) shows the paper group first and the preview last. Adding
            // a control also removes it from any earlier parent.
            aPanel.Controls.AddRange(theControls);
            return aPanel;
        }

        /// <summary>Lets a group hold its controls in a flowing layout too.</summary>
        private static void putInFlow(Control theGroup)
        {
            // The children are copied to an array first because the Clear below empties the very
            // collection being read.
            Control[] aControls = new Control[theGroup.Controls.Count];
            theGroup.Controls.CopyTo(aControls, 0);
            // Clear detaches the children without disposing them, so the same instances can be
            // added to the new panel.
            theGroup.Controls.Clear();
            // For example, myCopyGroup's three children (myCopyNumber, myCollateCheck,
            // myCollatePicture) end up in this order inside one flow panel, which becomes the
            // group's only child.
            FlowLayoutPanel aPanel = flow(aControls);
            aPanel.AutoSize = true;
            theGroup.Controls.Add(aPanel);
            // The size is set after the panel is added, and each of the twelve containers passed
            // in gets the same 300 by 160 outer size in its page flow, whatever number of children
            // it holds.
            theGroup.Size = new System.Drawing.Size(300, 160);
        }
    }
}
