/*
 * Shows the result of a milling width or depth measurement: wanted value, measured value and a
 * proposed correction, plus buttons whose meaning depends on the mode. Callers pass millimetres
 * through the _mm properties, which convert to and from document units for the controls, and a
 * change of the measured value recomputes the correction as wanted minus measured. Setting
 * DialogMode stores the mode and runs updateMode, which chooses the visible controls, button texts
 * and the primary button, then relabels the fields. Use values and cancel raise an event and close
 * the form, while the other buttons only raise events. In FineAdjustment mode, Tolerance_mm and
 * the correction should be set before DialogMode, because updateMode reads them once when the mode
 * is applied.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GALDELIO.Core.UI.Common.CoreResources.Controls;

using System.Resources;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Device;
using GALDELIO.Core.UI;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using System.Drawing.Text;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// This kind of dialog is the result of two dialogs (change / check).
    /// If the result is ok, the user can use the result values for changing / documenting
    /// the offset of a pcb.
    /// </summary>
    public partial class FormCheckMillingWidthResult : GALDELIO.Core.UI.Common.CoreResources.Forms.CProBaseForm
    {

        #region CTOR

        /// <summary>
        /// The mode is stored here without calling updateMode, so control visibility stays as the
        /// designer left it until DialogMode is assigned.
        /// </summary>
        public FormCheckMillingWidthResult()
            : base()
        {
            // Must come first, since every later step and every property below touches controls it
            // creates.
            InitializeComponent();

            this.Icon = GALDELIO.Core.UI.Common.CoreResources.Icons.Measure_MillingWidth;

            //defaults:
            myUSInfo.AngleUnit = AngleUnits.Degrees;
            // myUSInfo is the source or target unit system of every _mm property, so fixing it to
            // millimetres makes those properties mean millimetres whatever the document units are.
            myUSInfo.LengthUnit = LengthUnits.mm;
            
            myMode = OperationMeasureMillingWidth.Mode.CheckWidth;
          }

        #endregion
        
      #region IMPLEMENTATION

 
        /// <summary>
        /// For updating the dialog mode / label texts.
        /// </summary>
        internal OperationMeasureMillingWidth.Mode DialogMode
        {
            // Write-only; each assignment reapplies the whole layout through updateMode, so it can
            // be called again to switch modes on the same form.
            set
            {
                myMode = value;
                updateMode();
            }
        }


        #region Events for OKPressed and CancelPressed

        // User closes Window by pressing OK or Cancel.
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> OKPressed;
        /// <summary>
        /// Both events are raised before the form closes, so subscribers can still read
        /// MeasuredWidth_mm and ProposedCorrection_mm from the controls.
        /// </summary>
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> CancelPressed;

        #endregion

        /// <summary>
        /// Raised only after ChangeOffsetCylindrical has been applied, because updateMode
        /// subscribes onMeasuredValueChanged in that case alone.
        /// </summary>
        public event EventHandler MeasuredValueChanged;
        /// <summary>
        /// SaveForAllTools, EvReMeasure and RepeatCheckMillingWidth are raised without this class
        /// closing the form; subscribers decide what follows.
        /// </summary>
        public event EventHandler SaveForAllTools;
        public event EventHandler EvReMeasure;

        public event EventHandler RepeatCheckMillingWidth;

        #region Button Handlers
        /// <summary>
        /// The camera overlay is cleared before OKPressed is raised, the reverse of the cancel
        /// path, then the result is set to OK and the form closes.
        /// </summary>
        private void myUseValuesButton_Click(object sender, EventArgs e)
        {
            clearCameraView();
            // An event with no subscribers is null, so invoking it unchecked would throw.
            if (OKPressed != null)
            {
                OKPressed(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Also reached through the form's CloserPressed event and as its CancelButton, so closing
        /// the window and pressing Escape take this path too.
        /// </summary>
        private void myCancelButton_Click(object sender, EventArgs e)
        {
            if (CancelPressed != null)
            {
                CancelPressed(this, new GALDELIO.Core.IContracts.EventArgs.EventArgs());
            }
            clearCameraView();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Clears the overlay and raises SaveForAllTools but does not close the form in code; the
        /// designer gives this button DialogResult.Yes.
        /// </summary>
        private void mySaveForAllButton_Click(object sender, EventArgs e)
        {
            clearCameraView();
            if (SaveForAllTools != null)
            {
                SaveForAllTools(this, new EventArgs());
            }
        }

        #endregion

        #region Events for Re-Measure and Z-Calibration for Repeat

        /// <summary>
        /// Leaves the camera overlay in place, unlike the use, cancel and save-for-all handlers.
        /// </summary>
        private void myRepeatButton_Click(object sender, EventArgs e)
        {
            if (RepeatCheckMillingWidth != null)
            {
                RepeatCheckMillingWidth(this, new EventArgs());
            }
        }

        /// <summary>
        /// The designer gives this button DialogResult.Yes; the handler itself only raises
        /// EvReMeasure.
        /// </summary>
        private void m_ReMeasure_Click(object sender, EventArgs e)
        {
            if (EvReMeasure != null)
            {
                EvReMeasure(this, new EventArgs());
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// External handlers may use this property for setting and reading the
        /// measured width.
        /// </summary>
        public double MeasuredWidth_mm
        {
            set
            {
                // Converts millimetres into document units before storing them in the control; for
                // example, if document units were inches, 0.254 mm would be stored as 0.01.
                double widthInDocUnits = UnitSystem.ConvertBetween(value, GALDELIO.Core.Utility.MeasureType.Length, myUSInfo, UnitSystem.DocumentUnits);
                CProNumericUpDown.SetValue(myMeasuredValue, widthInDocUnits);
            }
            get
            {
                // Reverses the setter's conversion, so a value written in millimetres reads back
                // in millimetres.
                double mm = UnitSystem.ConvertBetween(myMeasuredValue.Value,
                    GALDELIO.Core.Utility.MeasureType.Length, UnitSystem.DocumentUnits, myUSInfo);
                return mm;
            }
        }

        /// <summary>
        /// External handlers may use this property for setting the
        /// wanted width
        /// </summary>
        public double WantedWidth_mm
        {
            set
            {
                // The text box shows the wanted width in document units, but the millimetre value
                // is kept in m_WantedWidth for the correction calculation, since the text is never
                // read back.
                double wantedWidthTxt = UnitSystem.ConvertBetween(value, GALDELIO.Core.Utility.MeasureType.Length, myUSInfo, UnitSystem.DocumentUnits);
                ThreadSafeAccess.SetControlText(myWantedWidth, NumberProvider.DoubleToString(wantedWidthTxt, GALDELIO.Core.Utility.MeasureType.Length));
                m_WantedWidth = value;
            }
        }

        /// <summary>
        /// Proposed correction for milling depth.
        /// </summary>
        public double ProposedCorrection_mm
        {
            set
            {
                // Same millimetre-to-document-unit conversion as MeasuredWidth_mm, so both
                // controls hold values in one unit system.
                double widthInDocUnits = UnitSystem.ConvertBetween(value, GALDELIO.Core.Utility.MeasureType.Length, myUSInfo, UnitSystem.DocumentUnits);
                CProNumericUpDown.SetValue(myCorrectionValue, widthInDocUnits);
            }
            get
            {
                double mm = UnitSystem.ConvertBetween(myCorrectionValue.Value, GALDELIO.Core.Utility.MeasureType.Length, UnitSystem.DocumentUnits, myUSInfo);
                return mm;
            }
        }


        /// <summary>
        /// Cylindrical modes relabel the two fields as milling depth; every other mode labels them
        /// as width. Called at the end of updateMode.
        /// </summary>
        public void UpdateLabels()
        {
            switch (myMode)
            {
                case OperationMeasureMillingWidth.Mode.CheckCylindrical:
                case OperationMeasureMillingWidth.Mode.ChangeOffsetCylindrical:
                     myLabelWantedWidth.Text = TranslationController.tr(@"WantedMillingDepthCylindricalTitle", this);
                     myLabelMeasuredWidth.Text = TranslationController.tr(@"MeasuredMillingDepthCylindricalTitle", this);
                    break;

                default:
                     myLabelWantedWidth.Text = TranslationController.tr(@"WantedWidthTitle", this);
                     myLabelMeasuredWidth.Text = TranslationController.tr(@"MeasuredWidthTitle", this);
                     break;
            }
        }

        /// <summary>
        /// Written only by the constructor and the DialogMode setter.
        /// </summary>
        internal OperationMeasureMillingWidth.Mode myMode
        {
            get;
            private set;
        }

        /// <summary>
        /// Defaults to 0.01 and is read only by the FineAdjustment case of updateMode.
        /// </summary>
        public double Tolerance_mm
        {
            get { return m_Tolerance_mm; }
            set { m_Tolerance_mm = value; }
        }

      #region PRIVATE

        private bool saveForAllToolsAllowed
        {
            get
            {
                
                    // Short-circuits to false when no machine controller exists; otherwise a tool
                    // sensor or one of the three listed machine types allows Save for all. Only
                    // ChangeOffset, ChangeOffsetCylindrical and Manual60Deg consult this.
                    return UILogicController.InstanceRP.MachineControllerPritalio != null && (
                             hasToolSensor()
                        ||  
                             (UILogicController.InstanceRP.MachineControllerPritalio.MachineType == PritalioTypes.E44)  
                        ||
                             (UILogicController.InstanceRP.MachineControllerPritalio.MachineType == PritalioTypes.S103)
                        ||
                             (UILogicController.InstanceRP.MachineControllerPritalio.MachineType == PritalioTypes.PRITALIO_S64H));
            }
        }

        #region Private utility methods

        /// <summary>
        /// Decides whether Repeat appears in FineAdjustment mode and is one condition of
        /// saveForAllToolsAllowed.
        /// </summary>
        private bool hasToolSensor()
        {
            // The && short-circuits, so a missing controller or Pritalio yields false instead of
            // throwing.
            return 
                UILogicController.InstanceRP.MachineControllerPritalio != null && 
                UILogicController.InstanceRP.MachineControllerPritalio.Pritalio != null &&
                UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.ToolController.MillingDepthAdjuster.HasToolSensor;
        }

        private void clearCameraView()
        {
            // Each link in the chain is checked, so with no controller, machine or camera the call
            // does nothing.
            if (UILogicController.InstanceRP.MachineControllerPritalio != null &&      
                UILogicController.InstanceRP.MachineControllerPritalio.Pritalio != null &&
                UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Camera != null)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Camera.ClearOverlay();                
            }
        }

        #endregion


        private void updateMode()
        {
            // Resetting these first means every mode except FineAdjustment shows Use values as the
            // primary button, whatever the previous mode set.
            myUseValuesButton.PrimaryButton = true;
            myRepeatButton.PrimaryButton = false;

            switch (myMode)
            {
                case OperationMeasureMillingWidth.Mode.FineAdjustment:          
                    // Compares the correction's magnitude with the tolerance; for example, a
                    // correction of -0.004 with tolerance 0.01 gives 0.004 <= 0.01, so Use values
                    // stays primary, while 0.03 makes Repeat primary.
                    if (Math.Abs(myCorrectionValue.Value) <= Tolerance_mm)
                    {
                        //correction is within tolerable range (maybe very near 0):  
                        myUseValuesButton.PrimaryButton = true;
                        myRepeatButton.PrimaryButton = false;
                    }              
                    else
                    {
                        myUseValuesButton.PrimaryButton = false;
                        myRepeatButton.PrimaryButton = true;
                    }

                    ThreadSafeAccess.SetControlText(myLblExplanation, TranslationController.tr(@"For checking tooling milling width.", this));
                    ThreadSafeAccess.SetVisible(myLabelCorrection, true);
                    ThreadSafeAccess.SetVisible(myCorrectionValue, true);
                    ThreadSafeAccess.SetVisible(myCancelButton, true);
                    ThreadSafeAccess.SetVisible(myLabelMeasuredWidth, true);
                    ThreadSafeAccess.SetVisible(myMeasuredValue, true);
                    // Repeat is offered here only when the milling depth adjuster reports a tool
                    // sensor.
                    ThreadSafeAccess.SetVisible(myRepeatButton, hasToolSensor());
                    ThreadSafeAccess.SetVisible(mySaveForAllButton, false);
                    // The measured value stays read-only in every mode except
                    // ChangeOffsetCylindrical and Manual60Deg, where the user can type it.
                    ThreadSafeAccess.SetControlEnabled(myMeasuredValue, false);
                    ThreadSafeAccess.SetVisible(m_ReMeasure, true);
                    ThreadSafeAccess.SetControlText(myUseValuesButton, TranslationController.tr(@"Use values", this));
                    break;

                case OperationMeasureMillingWidth.Mode.CheckWidth:
                    ThreadSafeAccess.SetControlText(myLblExplanation, TranslationController.tr(@"For checking tooling milling width.", this));
                    ThreadSafeAccess.SetVisible(myLabelCorrection, false);
                    ThreadSafeAccess.SetVisible(myCorrectionValue, false);
                    // With cancel hidden, the Use values button labelled OK is the visible way to
                    // close the form in this mode.
                    ThreadSafeAccess.SetVisible(myCancelButton, false);
                    ThreadSafeAccess.SetVisible(myLabelMeasuredWidth, true);
                    ThreadSafeAccess.SetVisible(myMeasuredValue, true);
                    ThreadSafeAccess.SetVisible(mySaveForAllButton, false);
                    ThreadSafeAccess.SetVisible(myRepeatButton, false);
                    ThreadSafeAccess.SetVisible(m_ReMeasure, true);
                    ThreadSafeAccess.SetControlEnabled(myMeasuredValue, false);
                    ThreadSafeAccess.SetControlText(myUseValuesButton, TranslationController.tr(@"OK", this));
                    break;

                // Hides the measured value and correction, leaving only the explanation, the
                // wanted value and OK.
                case OperationMeasureMillingWidth.Mode.CheckCylindrical:
                    ThreadSafeAccess.SetControlText(myLblExplanation, TranslationController.tr(@"For checking cylindrical milling width.", this));
                    ThreadSafeAccess.SetVisible(myLabelCorrection, false);
                    ThreadSafeAccess.SetVisible(myCorrectionValue, false);
                    ThreadSafeAccess.SetVisible(myCancelButton, false);
                    ThreadSafeAccess.SetVisible(myLabelMeasuredWidth, false);
                    ThreadSafeAccess.SetVisible(myMeasuredValue, false);
                    ThreadSafeAccess.SetVisible(mySaveForAllButton, false);
                    ThreadSafeAccess.SetVisible(myRepeatButton, false);
                    ThreadSafeAccess.SetControlEnabled(myMeasuredValue, false);
                    ThreadSafeAccess.SetVisible(m_ReMeasure, false);
                    ThreadSafeAccess.SetControlText(myUseValuesButton, TranslationController.tr(@"OK", this));
                    break;

                case OperationMeasureMillingWidth.Mode.ChangeOffset:
                    ThreadSafeAccess.SetControlText(myLblExplanation, TranslationController.tr(@"Set the offset parameter using the correction value.", this));
                    ThreadSafeAccess.SetVisible(myLabelCorrection, true);
                    ThreadSafeAccess.SetVisible(myCorrectionValue, true);
                    ThreadSafeAccess.SetVisible(myCancelButton, true);
                    ThreadSafeAccess.SetVisible(myLabelMeasuredWidth, true);
                    ThreadSafeAccess.SetVisible(myMeasuredValue, true);
                    // Save for all is offered only when saveForAllToolsAllowed holds at the moment
                    // the mode is applied.
                    ThreadSafeAccess.SetVisible(mySaveForAllButton, saveForAllToolsAllowed);
                    ThreadSafeAccess.SetVisible(myRepeatButton, false);
                    ThreadSafeAccess.SetVisible(m_ReMeasure, true);
                    ThreadSafeAccess.SetControlEnabled(myMeasuredValue, false);
                    ThreadSafeAccess.SetControlText(myUseValuesButton, TranslationController.tr(@"Use values", this));
                    break;

                case OperationMeasureMillingWidth.Mode.ChangeOffsetCylindrical: 
                    ThreadSafeAccess.SetControlText(myLblExplanation, TranslationController.tr(@"Set the offset parameter using the correction value.", this));
                    ThreadSafeAccess.SetVisible(myLabelCorrection, true);
                    ThreadSafeAccess.SetVisible(myCorrectionValue, true);
                    ThreadSafeAccess.SetVisible(myCancelButton, true);
                    ThreadSafeAccess.SetVisible(myLabelMeasuredWidth, true);
                    ThreadSafeAccess.SetVisible(myMeasuredValue, true);
                    ThreadSafeAccess.SetVisible(mySaveForAllButton, saveForAllToolsAllowed);
                    ThreadSafeAccess.SetVisible(myRepeatButton, false);
                    ThreadSafeAccess.SetVisible(m_ReMeasure, false);
                    // The user types the measured value here; the designer-wired handler
                    // recomputes the correction, and the subscription below also forwards each
                    // change as MeasuredValueChanged.
                    ThreadSafeAccess.SetControlEnabled(myMeasuredValue, true);
                    ThreadSafeAccess.SetControlText(myUseValuesButton, TranslationController.tr(@"Use values", this));
                    // A new subscription is added every time this case runs.
                    myMeasuredValue.ValueChanged += new EventHandler(onMeasuredValueChanged);
                    break;

                // Editable like ChangeOffsetCylindrical but without subscribing
                // onMeasuredValueChanged, so edits here update only the correction.
                case OperationMeasureMillingWidth.Mode.Manual60Deg:
                    ThreadSafeAccess.SetControlText(myLblExplanation, TranslationController.tr(@"For checking milling width for 60 deg milling heads.", this));
                    ThreadSafeAccess.SetVisible(myLabelCorrection, true);
                    ThreadSafeAccess.SetVisible(myCorrectionValue, true);
                    ThreadSafeAccess.SetVisible(myCancelButton, true);
                    ThreadSafeAccess.SetVisible(myLabelMeasuredWidth, true);
                    ThreadSafeAccess.SetVisible(myMeasuredValue, true);
                    ThreadSafeAccess.SetVisible(mySaveForAllButton, saveForAllToolsAllowed);
                    ThreadSafeAccess.SetVisible(myRepeatButton, true);
                    ThreadSafeAccess.SetVisible(m_ReMeasure, false);
                    ThreadSafeAccess.SetControlEnabled(myMeasuredValue, true);
                    ThreadSafeAccess.SetControlText(myUseValuesButton, TranslationController.tr(@"Use values", this));
                    break;
            }

            // Runs last so the field labels match the mode just applied.
            UpdateLabels();
        }

        /// <summary>
        /// Millimetres; stays 0 until WantedWidth_mm is set, in which case the correction becomes
        /// the negated measured width.
        /// </summary>
        private double m_WantedWidth;
        private double m_Tolerance_mm = 0.01;
        /// <summary>
        /// Created with defaults and then fixed to millimetres and degrees by the constructor.
        /// </summary>
        private UnitSystemInfo myUSInfo = new UnitSystemInfo();

        private void onMeasuredValueChanged(object sender, EventArgs e)
        {
            if (MeasuredValueChanged != null)
            {
                MeasuredValueChanged(this, new EventArgs());
            }
        }
        #region Private Eventhandlers

        /// <summary>
        /// Wired in the designer, so it runs on every change of the measured control, whether by
        /// the user or through MeasuredWidth_mm.
        /// </summary>
        private void myMeasuredValue_ValueChanged(object sender, EventArgs e)
        {
            // Both operands are millimetres; for example, wanted 0.20 and measured 0.23 give a
            // correction of -0.03, which the setter converts back to document units.
            ProposedCorrection_mm = m_WantedWidth - MeasuredWidth_mm;
        }
        #endregion
        #endregion
    }

}
