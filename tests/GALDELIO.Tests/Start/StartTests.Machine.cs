using System;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// The positioning view's jog as a user takes it, from the pause position: X and Y several steps each (a step to
        /// the right and up was refused as a tool-holder zone of X > Y, and the axes were swapped), Z two steps down and
        /// one up on the table taught in Machine setup (the Z group stayed closed with the head at its top); the status bar
        /// shows the position reached, after Home too (it kept "X:?"). The machine's settings are restored afterwards.
        /// </summary>
        private static string jogSteps(GALDELIO.Pritalio.UI.MachineLogicController theMachine, Func<string, Control> theControl, Func<Point4D> thePosition, Form theFrame)
        {
            Func<string> aShown = () => string.Join(" ", controls(theFrame).OfType<StatusStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Select(i => i.Text).Where(t => t.Length > 1 && "XYZ".Contains(t[0]) && t[1] == ':'));
            return onTheTaughtTable(theFrame, theMachine, () =>
            {
                string aFindings = "";
                ((CProNumericUpDown)theControl("myXYStepBox")).Value = 3;
                ((CProNumericUpDown)theControl("myZStepBox")).Value = 1;
                var aStart = thePosition();
                // each step once the one before has ended, as a user sees it
                foreach (string aButton in "myXYRightBtn myXYRightBtn myXYLeftBtn myXYUpBtn myXYUpBtn myZDownBtn myZDownBtn myZUpBtn".Split(' '))
                {
                    ((Button)theControl(aButton)).PerformClick();
                    thePosition();
                }
                var anEnd = thePosition();
                if (anEnd.X - aStart.X == 3 && anEnd.Y - aStart.Y == 6 && anEnd.Z - aStart.Z == 1 && aShown() == "X:" + anEnd.X + "mm Y:" + anEnd.Y + "mm Z:" + anEnd.Z + "mm")
                    aFindings += ", jogged X Y Z";
                ((Button)theControl("myHomeButton")).PerformClick();
                var aHome = thePosition();
                if (aShown() == "X:" + aHome.X + "mm Y:" + aHome.Y + "mm Z:" + aHome.Z + "mm") aFindings += ", home shown";
                return aFindings;
            });
        }

        /// <summary>
        /// The positioning view's XY up button held for two seconds as a user holds it (pressed, then released): one step
        /// (the view's push buttons repeated their click every 800 ms, faster and faster, while pressed).
        /// </summary>
        private static string heldButtonStepsOnce(Func<string, Control> theControl, Func<Point4D> thePosition)
        {
            Control aButton = theControl("myXYUpBtn");
            var aStart = thePosition();
            // the left button's press and release at the button's centre, as the window system hands them to it
            Action<int> aMouse = theMessage => typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(aButton, new object[] { Message.Create(aButton.Handle, theMessage, (IntPtr)(theMessage == 0x201 ? 1 : 0), (IntPtr)((aButton.Height / 2 << 16) | aButton.Width / 2)) });
            aMouse(0x201);
            waitUntil(() => false, 2);
            aMouse(0x202);
            var anEnd = thePosition();
            return Math.Abs(anEnd.X - aStart.X) + Math.Abs(anEnd.Y - aStart.Y) == 10 ? ", held button stepped once" : "";
        }

        /// <summary>
        /// A job on the table taught in Machine setup (teachTableHeight, its dialogs then closed); the machine's settings are
        /// restored afterwards.
        /// </summary>
        private static string onTheTaughtTable(Form theFrame, GALDELIO.Pritalio.UI.MachineLogicController theMachine, Func<string> theJob)
        {
            var aSettings = theMachine.Pritalio.PritalioSettings;
            var aKept = new GALDELIO.Pritalio.Machines.SettingsManagement.Settings(theMachine.Pritalio);
            GALDELIO.Pritalio.Machines.SettingsManagement.Settings.DeepCopy(aSettings, aKept);
            try
            {
                Form aService, aSetUp;
                teachTableHeight(theFrame, aSettings, out aService, out aSetUp);
                aSetUp.Close();
                aService.Close();
                return theJob();
            }
            finally
            {
                GALDELIO.Pritalio.Machines.SettingsManagement.Settings.DeepCopy(aKept, aSettings);
                aSettings.SaveSettings();
            }
        }

        /// <summary>
        /// Machine > Service machining > Machine setup, step 2 (Teach table height) as a user takes it: the height typed in
        /// its dialog and set from the value (the step ended in a NullReferenceException, its dialog never made); then, with
        /// the set-up dialog still open, the positioning view steps Z (by 1) down twice and up once (with no table height
        /// every step down was refused), the set-up's Move To Home and the positioning view's head down, up and Home end at
        /// home (each hung the program while the set-up dialog was open: it took the machine's position changes for status
        /// lines, written by Invoke while the move waited for the machine). The machine's settings are restored afterwards.
        /// </summary>
        private static string tableHeightTaught(Form theFrame, GALDELIO.Pritalio.UI.MachineLogicController theMachine, Func<string, Control> theControl)
        {
            string aFindings = "";
            var aSettings = theMachine.Pritalio.PritalioSettings;
            var aKept = new GALDELIO.Pritalio.Machines.SettingsManagement.Settings(theMachine.Pritalio);
            GALDELIO.Pritalio.Machines.SettingsManagement.Settings.DeepCopy(aSettings, aKept);
            try
            {
                Form aService, aSetUp;
                if (teachTableHeight(theFrame, aSettings, out aService, out aSetUp)) aFindings += ", table height taught";
                Func<Point4D> aPosition = () =>
                {
                    Point4D aPos;
                    theMachine.Pritalio.Head.GetHeadPosition(GALDELIO.CPro2DBase.Machines.Enumerations.CurrentPosition.Actual, out aPos);
                    return aPos;
                };
                Func<double> aZ = () => aPosition().Z;
                type(theControl("myZStepBox"), "1");
                double aStart = aZ();
                // each step once the one before has ended, as a user sees it
                foreach (string aButton in "myZDownBtn myZDownBtn myZUpBtn".Split(' '))
                {
                    double aBefore = aZ();
                    ((Button)theControl(aButton)).PerformClick();
                    waitUntil(() => aZ() != aBefore, 5);
                }
                if (aZ() - aStart == 1) aFindings += ", Z jogged down and up";
                // the set-up's Move To Home, then the positioning view's head down and up and Home
                ((Button)aSetUp.Controls.Find("buttonMoveToHome", true)[0]).PerformClick();
                foreach (string aButton in "myHeadUpDownButton myHeadUpDownButton myHomeButton".Split(' '))
                    ((Button)theControl(aButton)).PerformClick();
                var aHome = aSettings.HomePosition_mm;
                if (aSetUp.Visible && aPosition().X == aHome.X && aPosition().Y == aHome.Y) aFindings += ", homed and head moved with machine setup open";
                aSetUp.Close();
                aService.Close();
            }
            finally
            {
                GALDELIO.Pritalio.Machines.SettingsManagement.Settings.DeepCopy(aKept, aSettings);
                aSettings.SaveSettings();
            }
            return aFindings;
        }

        /// <summary>
        /// Machine > Service machining > Machine setup, step 2 (Teach table height) as a user takes it: 40 typed in its
        /// dialog and set from the value. The service and set-up dialogs are left open.
        /// </summary>
        private static bool teachTableHeight(Form theFrame, GALDELIO.Pritalio.Machines.SettingsManagement.Settings theSettings, out Form theService, out Form theSetUp)
        {
            theSetUp = machineSetUpShown(theFrame, out theService);
            // the step starts on a worker thread, which then tells (a message box) that it is taking action
            ((Button)theSetUp.Controls.Find("buttonTeachTableHeight", true)[0]).PerformClick();
            Func<Form> aTeach = () => Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.TeachTableHeightDialog>().SingleOrDefault(f => f.Visible);
            if (!waitUntil(() => aTeach() != null, 30)) return false;
            Form aDialog = aTeach();
            type(aDialog.Controls.Find("numericUpDownZValue", true)[0], "40");
            ((Button)aDialog.Controls.Find("buttonSetValue", true)[0]).PerformClick();
            return !aDialog.Visible && theSettings.TableHeightLevel_mm == 40;
        }

        /// <summary>
        /// Machine > Alignment as a user takes it twice: the minimum quality typed (85) into the threshold field that the
        /// search kind leaves enabled (with the virtual machine's NT search, the score) comes back in both fields of the
        /// dialog opened again (the quality field stayed enabled, and saving wrote the score over the typed quality).
        /// </summary>
        private static string alignmentKept(Func<string, ToolStripMenuItem> theEntry)
        {
            Func<GALDELIO.CPro2DBase.UI.FormAlignment> anAlignment = () =>
            {
                theEntry("MNU_ALIGNMENT").PerformClick();
                return Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormAlignment>().Single(f => f.Visible);
            };
            Func<Form, CProNumericUpDown[]> aFields = theForm => new[] { "numericUpDownMinQuality", "cProNumericUpDownMinScore" }
                .Select(n => (CProNumericUpDown)theForm.Controls.Find(n, true)[0]).ToArray();
            var aForm = anAlignment();
            // a value new to the dialog (the machine's settings keep the score of an earlier run)
            double aTyped = aFields(aForm).Any(f => f.Value == 85) ? 86 : 85;
            type(aFields(aForm).Single(f => f.Enabled), aTyped.ToString());
            ((Button)aForm.Controls.Find("myOkBtn", true)[0]).PerformClick();
            aForm = anAlignment();
            bool isKept = aFields(aForm).All(f => f.Value == aTyped);
            ((Button)aForm.Controls.Find("myOkBtn", true)[0]).PerformClick();
            return isKept ? ", alignment quality kept" : "";
        }
    }
}
