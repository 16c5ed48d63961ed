/*
 * Shows the parameters of a Pritalio tool task as read-only label pairs and chooses which pairs
 * are visible from the task's tool type. Assigning ToolTaskObject derives four flags from the tool
 * type, then fills each pair through updateParameter (plain text) or updateParameterConverted
 * (metric measure text), and finally adjusts the max life cycle label. The constructor localizes
 * the description labels once, before any task is assigned. Nothing can be edited: ReadOnly is
 * fixed at true and the Enabled setter ignores its value.
 */
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;
using System;
using System.Windows.Forms;
namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Displays the parameters of a Pritalio tool task.
    /// </summary>
    internal partial class PritalioTaskControl : UserControl, ITaskControl, ILocalizable
    {
        public PritalioTaskControl()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            // Runs after InitializeComponent because the labels it localizes are created there;
            // this control serves as the resource context.
            LocalizeObject(this);
        }

        #region Properties

        /// <summary>
        /// Task object of the tool
        /// </summary>
        public ToolTask ToolTaskObject
        {
            get
            {
                // Returns the last non-null task assigned, or null if none has been assigned yet.
                return myToolTask;
            }
            set
            {
                // A null assignment is ignored, so the previous task and its displayed values stay
                // in place.
                if (null != value)
                {
                    // Layout is suspended on both the control and the main layout so that the many
                    // visibility changes below cause one layout pass instead of one per label.
                    SuspendLayout();
                    m_MainLayout.SuspendLayout();
                    myToolTask = value;

                    // Only PritalioT50DR counts as a dispenser, and a dispenser hides every
                    // non-dispenser field below.
                    var boolDispenser = value.ToolClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.PritalioT50DR;

                    // PritalioT50LB is both a repetition and a laser type, so it shows the laser
                    // and repetition fields together.
                    var boolRepetition = value.ToolClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.PritalioT50HF || value.ToolClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.PritalioT50LB;

                    var boolLaser = value.ToolClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.PritalioT50LB;

                    // Tool types matched by none of these flags leave all four false and therefore
                    // show feed speed, rotation speed, max life cycle, diameter and both
                    // penetration fields, but not Z speed.
                    var boolZSpeed = value.ToolClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.PritalioT50ST || value.ToolClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.PritalioT50SF || value.ToolClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.PritalioT50SR;

                    // Values are shown with their default ToString formatting, and the value text
                    // is set even while the pair is hidden.
                    updateParameter(myDispMaxTemprLbl, myDispMaxTempr, boolDispenser, value.MaxTemperature.ToString());

                    updateParameter(myDispMinTemprLbl,
                                    myDispMinTempr,
                                    boolDispenser,
                                    value.MinTemperature.ToString());

                    updateParameter(myDispPressureLbl,
                                    myDispPressure,
                                    boolDispenser,
                                    value.Pressure.ToString());

                    updateParameter(myDispTimeLbl,
                                    myDispTime,
                                    boolDispenser,
                                    value.DispenseTime.ToString());

                    updateParameter(myLaserPowerLbl,
                                    myLaserPower,
                                    boolLaser,
                                    value.LaserPower.ToString());

                    updateParameter(myLaserOnDelayLbl,
                                    myLaserOnDelay,
                                    boolRepetition,
                                    value.LaserOnDelay.ToString());

                    updateParameter(myLaserOffDelayLbl,
                                    myLaserOffDelay,
                                    boolRepetition,
                                    value.LaserOffDelay.ToString());

                    updateParameter(myRepetitionLbl,
                                    myRepetition,
                                    boolRepetition,
                                    value.Repetition.ToString());

                    // The three repetition speeds follow the repetition flag.
                    updateParameter(m_RepetitionSpeedLbl1,
                                    m_RepetitionSpeed1,
                                    boolRepetition,
                                    value.RepetitionSpeed1.ToString());

                    updateParameter(m_RepetitionSpeedLbl2,
                                    m_RepetitionSpeed2,
                                    boolRepetition,
                                    value.RepetitionSpeed2.ToString());

                    updateParameter(m_RepetitionSpeedLbl3,
                                    m_RepetitionSpeed3,
                                    boolRepetition,
                                    value.RepetitionSpeed3.ToString());

                    updateParameter(m_LblLaserEnergyOffset,
                                    m_LaserEnergyOffset,
                                    boolLaser,
                                    value.LaserEnergyOffset.ToString());

                    updateParameter(m_LblLaserGain,
                                    m_LaserGain,
                                    boolLaser,
                                    value.LaserGain.ToString());

                    // For PritalioT50LB, for example, boolDispenser and boolZSpeed are false, so
                    // feed speed is shown, while rotation speed and max life cycle below are
                    // hidden because boolRepetition is true.
                    updateParameterConverted(m_lblFeedSpeed,
                                             m_txtFeedSpeed,
                                             (!boolDispenser) && (!boolZSpeed),
                                             value.FeedSpeed);

                    // Hidden for dispensers and for the repetition types PritalioT50HF and
                    // PritalioT50LB.
                    updateParameter(m_lblRotationSpeed,
                                    m_txtRotationSpeed,
                                    (!boolDispenser) && (!boolRepetition),
                                    value.RotationSpeed.ToString());

                    // Shown only for the ST, SF and SR types, which are never dispensers, so for
                    // them Z speed replaces feed speed.
                    updateParameterConverted(m_lblZSpeed,
                                             m_txtZSpeed,
                                             (!boolDispenser) && boolZSpeed,
                                             value.ZSpeed);

                    updateParameterConverted(m_lblMaxLifeCycle,
                                             m_txtMaxLifeCycle,
                                             (!boolDispenser) && (!boolRepetition),
                                             value.MaxLifeCycle);

                    updateParameterConverted(myDiameterLbl, myDiameter, !boolDispenser, value.Diameter);

                    // Penetration fields are hidden for the laser type PritalioT50LB as well as
                    // for the dispenser.
                    updateParameterConverted(myMaxPenetrationDescrLbl,
                                             myMaxPenetrationLbl,
                                             (!boolDispenser) && (!boolLaser),
                                             value.MaxPenetrationDepth);

                    updateParameterConverted(myZPenetrationDescrOffsetLbl,
                                             myZPenetrationOffsetLbl,
                                             (!boolDispenser) && (!boolLaser),
                                             value.ZPenetrationOffset);

                    // Overrides the converted max life cycle text set above, after the visibility
                    // step has run.
                    if (boolZSpeed)
                    {
                        // For Z speed types the label uses a plain localized text, and the value
                        // is shown unconverted, with no unit.
                        m_lblMaxLifeCycle.Text = "MaxLifeCycleText".LocalizeString(this);
                        m_txtMaxLifeCycle.Text = value.MaxLifeCycle.ToString();
                    }
                    else if (!boolDispenser)
                    {
                        // Other non-dispenser types get the measure-formatted label with the
                        // metric unit, replacing the text that updateParameterConverted produced.
                        // The dispenser keeps the earlier text, which stays hidden.
                        m_lblMaxLifeCycle.Text = "MaxLifeCycleMeasureText".DisplayMeasureFormat(this, MeasureType.MET_METRIC.UnitString());
                    }

                    // The inner layout is resumed before the outer one, the reverse of the suspend
                    // order, and passing true applies the pending layout at once.
                    m_MainLayout.ResumeLayout(true);
                    ResumeLayout(true);
                }
            }
        }

        /// <summary>
        /// The control is always read only.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                // Always true, whatever was last assigned.
                return true;
            }
            // Ignores the assigned value, so callers cannot make the control editable.
            set
            {
            }
        }

        bool ITaskControl.Enabled
        {
            // Ignores the assigned value, so disabling through ITaskControl has no effect on this
            // control.
            set
            {
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the task has changed
        /// </summary>
        public event EventHandler<GALDELIO.Core.ToolLibrary.Events.EventTaskChanged> TaskChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Explicit interface implementation that forwards to Control.Refresh, which invalidates
        /// the control and redraws it immediately.
        /// </summary>
        void ITaskControl.Refresh()
        {
            Refresh();
        }

        /// <summary>
        /// Setting parameter for visibility
        /// </summary>
        /// <param name="theParamLabel"></param>
        /// <param name="theParamValue"></param>
        /// <param name="isVisible"></param>
        /// <param name="theValue"></param>
        private void updateParameter(CProLabel theParamLabel, CProLabel theParamValue, bool isVisible, string theValue)
        {
            // Both labels of a pair share one visibility flag, so a caption is never shown without
            // its value.
            theParamLabel.Visible = isVisible;
            theParamValue.Visible = isVisible;
            theParamValue.Text = theValue;
        }

        /// <summary>
        /// Setting parameter for visibility
        /// </summary>
        /// <param name="theParamLabel"></param>
        /// <param name="theParamValue"></param>
        /// <param name="isVisible"></param>
        /// <param name="theValue"></param>
        private void updateParameterConverted(CProLabel theParamLabel, CProLabel theParamValue, bool isVisible, double theValue)
        {
            // Same as updateParameter, except that the value is a number turned into a metric
            // measure string.
            theParamLabel.Visible = isVisible;
            // Runs the label's current text through DisplayMeasureFormat with the metric unit
            // string, so the result depends on what the label already shows.
            theParamLabel.Text = theParamLabel.Text.DisplayMeasureFormat(this, MeasureType.MET_METRIC.UnitString());
            theParamValue.Visible = isVisible;
            // Converts the raw double with DoubleToMeasure in metric units, then formats it with
            // the metric unit string appended.
            theParamValue.Text = (theValue.DoubleToMeasure(MeasureType.MET_METRIC)).MeasureString(MeasureType.MET_METRIC.UnitString());
        }

        #endregion

        #region ILocalizable implementation

        /// <summary>
        /// This method provides functionality to localize the controls if not done by Forms designer.
        /// </summary>
        /// <param name="theContext">The source that provides the resources for the form and controls on the form that is being localized.</param>
        /// <returns>True if resources are localized otherwise false.</returns>
        public bool LocalizeObject(object theContext)
        {
            // Starts as true and stays true only if every label reports success.
            Boolean localyze = true;
            // The label call comes before the && so that it always runs. A failure on one label
            // does not stop the remaining labels from being localized, but it still makes the
            // result false.
            localyze = myDispMaxTemprLbl.LocalizeObject(theContext) && localyze;
            localyze = myDispMinTemprLbl.LocalizeObject(theContext) && localyze;
            localyze = myDispPressureLbl.LocalizeObject(theContext) && localyze;
            localyze = myDispTimeLbl.LocalizeObject(theContext) && localyze;
            localyze = myLaserPowerLbl.LocalizeObject(theContext) && localyze;
            localyze = myLaserOnDelayLbl.LocalizeObject(theContext) && localyze;
            localyze = myLaserOffDelayLbl.LocalizeObject(theContext) && localyze;
            localyze = myRepetitionLbl.LocalizeObject(theContext) && localyze;
            localyze = m_RepetitionSpeedLbl1.LocalizeObject(theContext) && localyze;
            localyze = m_RepetitionSpeedLbl2.LocalizeObject(theContext) && localyze;
            localyze = m_RepetitionSpeedLbl3.LocalizeObject(theContext) && localyze;
            localyze = myDiameterLbl.LocalizeObject(theContext) && localyze;
            localyze = m_LblLaserEnergyOffset.LocalizeObject(theContext) && localyze;
            localyze = m_LblLaserGain.LocalizeObject(theContext) && localyze;
            localyze = m_lblFeedSpeed.LocalizeObject(theContext) && localyze;
            localyze = m_lblRotationSpeed.LocalizeObject(theContext) && localyze;
            localyze = m_lblZSpeed.LocalizeObject(theContext) && localyze;
            localyze = m_lblMaxLifeCycle.LocalizeObject(theContext) && localyze;
            // Only the description labels are localized here. Value labels get their text from the
            // assigned task.
            localyze = myMaxPenetrationDescrLbl.LocalizeObject(theContext) && localyze;
            localyze = myZPenetrationDescrOffsetLbl.LocalizeObject(theContext) && localyze;
            // False if any single label failed to localize.
            return localyze;
        }

        #endregion
    }
}
