using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>
    /// Jobs on the program's virtual machine (S62 virtual, connected through the motion library stand-in).
    /// </summary>
    public class VirtualMachineJobsTests
    {
        private static PritalioController connected(PritalioTypes theType)
        {
            PritalioController aMachine = VirtualMachine.Create(Path.Combine(Path.GetTempPath(), "VirtualMachine" + theType), theType);
            Assert.Equal(Result.Ok, aMachine.Connection.ConnectDevice());
            return aMachine;
        }

        /// <summary>A started timer that closes each message box shown.</summary>
        private static Timer boxesClosed()
        {
            var aCloser = new Timer { Interval = 100 };
            aCloser.Tick += delegate
            {
                foreach (Form aBox in Application.OpenForms.Cast<Form>().Where(aForm => aForm.GetType().Name.Contains("MessageBox") && aForm.Visible).ToList())
                    aBox.Close();
            };
            aCloser.Start();
            return aCloser;
        }

        [Fact]
        public void TheLaserPanelSwitchesTheLaserOfTheVirtualLaserMachineOnAndOffAlsoOpenedTwice()
        {
            var aMachine = connected(PritalioTypes.VIRTUALLASER);
            var aController = new LaserPanelController(aMachine);
            aController.StartPanel();
            // opened again while it is shown: each click still runs once
            aController.StartPanel();
            var aPanel = Application.OpenForms.OfType<LaserPanelForm>().Single();
            try
            {
                ((Button)aPanel.Controls.Find("buttonEL", true).Single()).PerformClick();
                Assert.Equal(Beam_Pritalio.LaserState.EMISSIONREADY, aMachine.PritalioLaser.LaserStatus);
                ((Button)aPanel.Controls.Find("buttonDL", true).Single()).PerformClick();
                Assert.Equal(Beam_Pritalio.LaserState.NOT_INITIALIZED, aMachine.PritalioLaser.LaserStatus);

                string[] aConsole = aPanel.Controls.OfType<RichTextBox>().Single().Lines;
                Assert.Equal("1: EnableLaser: " + Result.Ok, aConsole[0]);
                Assert.Equal("2: DisableLaserGate: " + Result.Ok, aConsole[1]);
            }
            finally
            {
                aPanel.Close();
                aMachine.Connection.DisconnectDevice();
            }
        }

        [Fact]
        public void AFirstFocusRunWithAnEmptyBoxLeavesTheLaserSwitchedOff()
        {
            var aMachine = connected(PritalioTypes.VIRTUALLASER);
            Assert.Equal(Result.Ok, aMachine.Startup.StartUp());
            Assert.Equal(Result.Ok, aMachine.Head.SetActiveHead(HeadTypes.Laser, false));
            new TeachLaserFocusHeightController(aMachine).StartStep(null, SetUpControllerMode.Advanced);
            var aDialog = Application.OpenForms.OfType<TeachLaserFocusHeightForm>().Single();
            // the message on the empty box is answered
            using (boxesClosed())
            {
                try
                {
                    Button aCommand = aDialog.Controls[0].Controls.OfType<Button>().First();
                    aCommand.PerformClick();
                    aDialog.SetLength("", false);
                    aCommand.PerformClick();

                    Assert.Equal(Beam_Pritalio.LaserState.NOT_INITIALIZED, aMachine.PritalioLaser.LaserStatus);
                }
                finally
                {
                    aDialog.Close();
                    aMachine.Connection.DisconnectDevice();
                }
            }
        }

        // closed with its Close action, or by the window's frame as its close button does
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TeachingTheToolSensorTwiceAndClosingGivesTheCopperThicknessBack(bool isClosedByTheFrame)
        {
            // the H103's tool sensor; the machine itself is not connected here
            var aMachine = VirtualMachine.Create(VirtualMachine.NewConfigPath(), PritalioTypes.H103);
            aMachine.PritalioSettings.Material.SurfaceThickness_mm = 0.035;
            new TeachToolSensorController(aMachine).StartStep(null, SetUpControllerMode.Advanced);
            var aDialog = Application.OpenForms.OfType<TeachToolSensorDialog>().Single();
            // the messages after each teaching are answered
            using (boxesClosed())
            {
                try
                {
                    Button aTeaching = aDialog.Controls[0].Controls.OfType<Button>().Single(b => b.Text == "MoveIntoSensor");
                    aTeaching.PerformClick();
                    aTeaching.PerformClick();
                    if (isClosedByTheFrame)
                        aDialog.Close();
                    else
                        aDialog.Controls[0].Controls.OfType<Button>().Single(b => b.Text == "Close").PerformClick();

                    Assert.Equal(0.035, aMachine.PritalioSettings.Material.SurfaceThickness_mm, 6);
                }
                finally
                {
                    aDialog.Close();
                }
            }
        }
    }
}
