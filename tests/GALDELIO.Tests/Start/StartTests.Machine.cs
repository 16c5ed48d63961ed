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
        /// one up on the taught table (as the machine's table-height teaching sets it; the Z group stayed closed with the
        /// head at its top); the status bar shows the position reached, after Home too (it kept "X:?").
        /// </summary>
        private static string jogSteps(GALDELIO.Pritalio.UI.MachineLogicController theMachine, Func<string, Control> theControl, Func<Point4D> thePosition, Form theFrame)
        {
            string aFindings = "";
            var aSettings = theMachine.Pritalio.PritalioSettings;
            double aTable = aSettings.TableHeightLevel_mm;
            aSettings.TableHeightLevel_mm = 40;
            Func<string> aShown = () => string.Join(" ", controls(theFrame).OfType<StatusStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Select(i => i.Text).Where(t => t.Length > 1 && "XYZ".Contains(t[0]) && t[1] == ':'));
            try
            {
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
            }
            finally
            {
                aSettings.TableHeightLevel_mm = aTable;
            }
            return aFindings;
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
