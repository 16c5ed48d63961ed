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
        /// Start drills (the spindle's warm-up box runs out by itself), the manual-centring box is answered OK, and the
        /// teaching reaches its OK step with the main window usable again (the warm-up box, hidden instead of closed,
        /// left every window that its modal showing had disabled disabled).
        /// </summary>
        private static string cameraHeadOffsetTaught(Form theFrame, Form theOffset, Timer theAnswer)
        {
            theAnswer.Stop();
            var aBoxes = new Timer { Interval = 300 };
            aBoxes.Tick += (s, e) =>
            {
                foreach (Form aForm in Application.OpenForms.OfType<CProMessageBox>().Where(f => f.Visible).ToArray())
                    aForm.AcceptButton?.PerformClick();
            };
            aBoxes.Start();
            try
            {
                ((Button)theOffset.Controls.Find("myCloseBtn", true)[0]).PerformClick();
                ((Button)theOffset.Controls.Find("myApplyBtn", true)[0]).PerformClick();
                bool isTaught = controls(theOffset).Any(c => c.Name == "myInstructionLabel" && c.Text.Contains("ID_INSTRUCTION_CAMERA_HEAD_OFFSET_OK"));
                return isTaught && theFrame.Enabled ? ", camera head offset taught, windows usable" : "";
            }
            finally
            {
                aBoxes.Dispose();
                theAnswer.Start();
            }
        }
    }
}
