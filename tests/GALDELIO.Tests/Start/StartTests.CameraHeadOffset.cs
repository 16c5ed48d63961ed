using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// The camera head offset's teaching as a user takes it on the virtual machine: Close confirms the reference tool,
        /// Start drills (the spindle's warm-up box runs out by itself), the alignment's manual-centring dialog is answered
        /// with Restart spiral search, which this teaching does not search again: the run fails and the teaching offers
        /// Repeat. Repeat and Start drill again, the manual centring is answered with Accept position, and the teaching
        /// reaches its OK step by that answer (after the failed run it ended in a NullReferenceException, the offset it
        /// writes to cleared), asking nothing more (the manual centring returned before its dialog was answered, so the
        /// machine asked again in its own box), with the main window usable again (the warm-up box, hidden instead of
        /// closed, left every window that its modal showing had disabled disabled).
        /// </summary>
        private static string cameraHeadOffsetTaught(Form theFrame, Form theOffset, Timer theAnswer)
        {
            theAnswer.Stop();
            var aBoxes = new Timer { Interval = 300 };
            bool isAccepted = false, isAskedAgain = false;
            int aCentrings = 0;
            aBoxes.Tick += (s, e) =>
            {
                foreach (var aCentring in Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormAlignment>().Where(f => f.Visible && f.IsManualCenteringMode).ToArray())
                {
                    ((Button)aCentring.Controls.Find(aCentrings++ == 0 ? "myRestartSpiralSearchButton" : "myAcceptPositionBtn", true)[0]).PerformClick();
                    isAccepted = aCentrings > 1;
                }
                foreach (Form aForm in Application.OpenForms.OfType<CProMessageBox>().Where(f => f.Visible).ToArray())
                {
                    isAskedAgain |= controls(aForm).Any(c => c.Text == GALDELIO.Core.Utility.TranslationController.tr("FRM_MANUAL_CENTERING"));
                    aForm.AcceptButton?.PerformClick();
                }
            };
            aBoxes.Start();
            // the table's height as the machine's set-up teaches it: the drill goes down from the pen-up height above it
            var aSettings = GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings;
            double aTable = aSettings.TableHeightLevel_mm;
            aSettings.TableHeightLevel_mm = 40;
            try
            {
                Func<string, bool> anInstruction = theKey => controls(theOffset).Any(c => c.Name == "myInstructionLabel" && c.Text.Contains(theKey));
                var anApply = (Button)theOffset.Controls.Find("myApplyBtn", true)[0];
                ((Button)theOffset.Controls.Find("myCloseBtn", true)[0]).PerformClick();
                anApply.PerformClick();
                string aFindings = anInstruction("ID_INSTRUCTION_CAMERA_HEAD_OFFSET_ERROR") ? ", camera head offset failed by restarted search" : "";
                // Repeat, then Start
                anApply.PerformClick();
                anApply.PerformClick();
                bool isTaught = anInstruction("ID_INSTRUCTION_CAMERA_HEAD_OFFSET_OK");
                return aFindings + (isTaught && isAccepted && !isAskedAgain && theFrame.Enabled ? ", repeat taught by accept position, windows usable" : "");
            }
            finally
            {
                aBoxes.Dispose();
                aSettings.TableHeightLevel_mm = aTable;
                theAnswer.Start();
            }
        }
    }
}
