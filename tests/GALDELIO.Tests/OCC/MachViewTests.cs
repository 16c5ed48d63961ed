using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.OCC.Algo;
using Xunit;

namespace GALDELIO.Tests.OCC
{
    /// <summary>
    /// The machine view as the main frame builds it: its window trades the fit button for the job-data
    /// fits, and the view controller takes the window over in its restricted view mode.
    /// </summary>
    public class MachViewTests
    {
        [Fact]
        public void TheMachineViewOpensWithItsJobFitsAndKeepsNavigatingWhileSelectionIsOff()
        {
            using (Form aForm = new Form())
            {
                MachViewWindow aWindow = new MachViewWindow(new ViewPort2D()) { Dock = DockStyle.Fill };
                aForm.Controls.Add(aWindow);
                aForm.Show();
                Application.DoEvents();
                MachViewController aController = new MachViewController(aWindow, ViewType.Machine, null, false);
                Assert.True(aWindow.GetViewPort().RestictedViewMode);

                Assert.False(aWindow.IsActionVisible(ViewWindow.ViewWindowAction.FitJobData));
                ToolStripItem aFitJob = aWindow.Toolstrip.Items["TOOL_FIT_JOB_DATA"];
                ToolStripItem aFitMachine = aWindow.Toolstrip.Items["TOOL_FIT_JOB_DATA_WITH_MACHINE"];
                Assert.Equal(aWindow.Toolstrip.Items.IndexOf(aFitJob) + 1, aWindow.Toolstrip.Items.IndexOf(aFitMachine));

                aWindow.SetActionEnabled(ViewWindow.ViewWindowAction.ProjTop, false);
                aWindow.SetSelectionButtonsEnabled(false);
                Assert.False(aWindow.IsActionEnabled(ViewWindow.ViewWindowAction.Select));
                Assert.True(aFitJob.Enabled && aFitMachine.Enabled);
                Assert.True(aWindow.IsActionEnabled(ViewWindow.ViewWindowAction.Pan));
                aWindow.SetSelectionButtonsEnabled(true);
                Assert.True(aWindow.IsActionEnabled(ViewWindow.ViewWindowAction.Select));
                Assert.False(aWindow.IsActionEnabled(ViewWindow.ViewWindowAction.ProjTop));

                aFitJob.PerformClick();
                aFitMachine.PerformClick();
                aController.Dispose();
            }
        }
    }
}
