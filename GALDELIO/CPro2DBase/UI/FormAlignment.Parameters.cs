/*
 * Maps alignment settings between an AlignmentParameters object and the form's controls. Reading
 * Parameters builds a new object from the current control values, and assigning it writes each
 * value back into its matching control. Each yes/no setting is shown as a pair of radio buttons,
 * so the setter sets both buttons of a pair. Dispose releases the components container before the
 * base class cleans up.
 */
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>
    /// Summary description for FormAlignment.
    /// </summary>
    public partial class FormAlignment : OperationView
    {
        public AlignmentParameters Parameters
        {
            get
            {
                // Each read returns a fresh object, so changing it does not alter the form; assign
                // it back through the setter to apply the changes.
                AlignmentParameters param = new AlignmentParameters();

                // Parameters concerning the image analysis
                param.MinFiducialQuality_percent = (double)numericUpDownMinQuality.Value;
                param.SearchAreaLength_mm = (double)numericUpDownAreaLength.Value;
                param.MinFiducialScore = (int)cProNumericUpDownMinScore.Value;
                param.DiameterTolerance_mm = (double)numericUpDownDiameterTolerance.Value;

                // Parameters concerning the alignment process
                param.ManualCentering = radioButtonManualCenteringYes.Checked;
                param.MaxCenteringTries = (int)numericUpDownMaxCenteringTries.Value;
                param.ShowFiducialTime_s = (int)numericUpDownShowFiducialTime.Value;
                param.AskForAcceptance = radioButtonAskForAccYes.Checked;
                param.StepAndRepeatFiducials = radioButtonStepAndRepeatFiducialsYes.Checked;
                param.DistanceForDirectAcceptance_mm = (double)numericUpDownDistanceDirect.Value;

                return param;
            }
            set
            {
                // A null assignment is ignored and leaves every control showing its previous
                // value.
                if (value == null)
                {
                    return;
                }

                // Parameters concerning the image analysis
                numericUpDownMinQuality.Value = value.MinFiducialQuality_percent;
                numericUpDownAreaLength.Value = value.SearchAreaLength_mm;
                cProNumericUpDownMinScore.Value = value.MinFiducialScore;
                numericUpDownDiameterTolerance.Value = value.DiameterTolerance_mm;

                // Parameters concerning the alignment process
                radioButtonManualCenteringYes.Checked = value.ManualCentering;
                // The No button is set to the complement of the Yes button, so exactly one button
                // of the pair ends up checked whichever way the flag points.
                radioButtonManualCenteringNo.Checked = !value.ManualCentering;
                numericUpDownMaxCenteringTries.Value = value.MaxCenteringTries;
                numericUpDownShowFiducialTime.Value = value.ShowFiducialTime_s;
                radioButtonAskForAccYes.Checked = value.AskForAcceptance;
                radioButtonAskForAccNo.Checked = !value.AskForAcceptance;
                radioButtonStepAndRepeatFiducialsYes.Checked = value.StepAndRepeatFiducials;
                radioButtonStepAndRepeatFiducialsNo.Checked = !value.StepAndRepeatFiducials;
                numericUpDownDistanceDirect.Value = value.DistanceForDirectAcceptance_mm;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The components container is released only on an explicit dispose, and only if it
                // exists.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base call runs whether or not disposing is true, so OperationView can release
            // its own resources in both cases.
            base.Dispose(disposing);
        }
    }
}
