using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The product's machine connection: the connection operation handed the virtual machine type connects
    /// it through the machine controller and the motion library stand-in; its dialog then shows the machine
    /// connected, and its disconnect button, captioned so, disconnects it.
    /// </summary>
    public class MachineConnectionTests
    {
        [Fact]
        public void TheConnectionOperationConnectsTheVirtualMachineAndItsDialogDisconnectsIt()
        {
            using (var aDocument = new OccDocument())
            {
                MachineLogicController aMachine = connectVirtual(aDocument);
                Assert.Equal(PritalioTypes.VIRTUAL, aMachine.Pritalio.MachineType);

                CoreController.OperationStack.StartOperation((int)OperationID.MachineConnect);
                FormConnection aDialog = Application.OpenForms.OfType<FormConnection>().Single();
                Assert.True(aDialog.IsMachineConnected);
                // the virtual machine has no standby: its apply button, which disconnects, says so
                Button anApply = (Button)aDialog.Controls.Find("myApplyBtn", true).Single();
                Assert.Equal(GALDELIO.Core.Utility.TranslationController.tr("ConnectionForm.ButtonDisconnect.Text", aDialog), anApply.Text);
                anApply.PerformClick();

                Assert.False(aMachine.IsMachineConnected);
                Assert.False(aDialog.IsMachineConnected);
                aDialog.Close();
                aMachine.Pritalio.MotionIO.WaitExecutionFinished(5000);
            }
        }

        /// <summary>
        /// The camera's operations of the machine menu, started by their id on the connected machine: the stack
        /// builds the camera operation, which hands its action to the machine's camera operations: the current
        /// height becomes the camera's focus distance to the surface.
        /// </summary>
        [Fact]
        public void TheCamerasFocusHeightOperationStoresTheCurrentHeightAsTheCamerasFocusDistance()
        {
            using (var aDocument = new OccDocument())
            {
                var aPritalio = connectVirtual(aDocument).Pritalio;
                try
                {
                    // the table's height as the machine's set-up teaches it, the head at its start height below it
                    aPritalio.PritalioSettings.TableHeightLevel_mm = 50;
                    aPritalio.PritalioSettings.CameraFocusDistanceToSurface_mm = -1;
                    Assert.True(CoreController.OperationStack.StartOperation((int)OperationID.CAM_SetCurrentHeightAsFocusHeight));
                    Assert.Equal(aPritalio.Pen.SurfaceHeight_mm - aPritalio.ZAxis.ExpectedZPosition_mm, aPritalio.PritalioSettings.CameraFocusDistanceToSurface_mm, 6);
                }
                finally
                {
                    disconnect(aPritalio);
                }
            }
        }

        /// <summary>
        /// The camera's settings entry of the machine menu, started by its id on the connected machine: the camera operation's
        /// action reaches the machine's camera, which opens its image-processing plug-in's camera control dialog owned by the
        /// main form.
        /// </summary>
        [Fact]
        public void TheCameraSettingsOperationOpensThePluginsCameraControlDialogOwnedByTheMainForm()
        {
            using (var aDocument = new OccDocument())
            {
                var aPritalio = connectVirtual(aDocument).Pritalio;
                try
                {
                    Assert.True(CoreController.OperationStack.StartOperation((int)OperationID.CAM_ShowSettings));
                    Application.DoEvents();
                    var aDialog = Application.OpenForms.OfType<IxtaNor.GALDELIOCamCtrlDlg>().Single();
                    Assert.True(aDialog.Visible);
                    Assert.Same(CoreController.MainFrame, aDialog.Owner);
                    // closing hides it, the plug-in keeps it for the next opening: disposed, other tests find none
                    aDialog.Close();
                    aDialog.Dispose();
                }
                finally
                {
                    disconnect(aPritalio);
                }
            }
        }

        /// <summary>
        /// The tool magazine entry of the machine menu, started by its id on the connected machine with two placed spots:
        /// its dialog lists one tool choice per spot; a library tool chosen for spot 1 and confirmed is stored in the
        /// machine's magazine (before, the dialog filled a choice for every spot of the magazine, placed or not, and
        /// failed past its two). The untaught magazine is stored again and the instance removed at the end, as other tests expect them.
        /// </summary>
        [Fact]
        public void TheToolMagazineOperationStoresTheToolChosenForASpotInTheMachinesMagazine()
        {
            using (var aDocument = new OccDocument())
            {
                var aPritalio = connectVirtual(aDocument).Pritalio;
                var aSpots = aPritalio.ToolController.ToolHolderMagazine.UnderlyingSpots;
                var aTools = (GALDELIO.Core.ToolLibrary.ToolDataHandler)aPritalio.ToolLibrary.ToolDataHandler;
                GALDELIO.Core.ToolLibrary.ToolInstance anInstance = null;
                try
                {
                    aSpots[0].Position = new GALDELIO.Core.Utility.Point2D(20, 300);
                    aSpots[1].Position = new GALDELIO.Core.Utility.Point2D(40, 300);
                    aTools.CreateToolInstance(aTools.GetAvailableToolClasses().First(c => c.Name == "End mill 1.0 mm"), out anInstance);
                    int aChoices = 0;
                    using (var aUser = new Timer { Interval = 200 })
                    {
                        aUser.Tick += (s, e) =>
                        {
                            var aDialog = Application.OpenForms.OfType<FormToolMagazin>().SingleOrDefault(f => f.Visible);
                            if (aDialog == null)
                                return;
                            aUser.Stop();
                            var aCombos = (System.Collections.Generic.List<GALDELIO.Core.UI.Common.CoreResources.Controls.CProComboBox>)typeof(FormToolMagazin)
                                .GetField("myListComboBoxTool", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(aDialog);
                            aChoices = aCombos.Count;
                            aCombos[0].SelectedItem = aCombos[0].Items.OfType<FormToolMagazin.ToolInstanceItem>().Single(i => i.ToolInstance.GUID == anInstance.GUID);
                            ((Button)aDialog.Controls.Find("myButtonApply", true).Single()).PerformClick();
                        };
                        aUser.Start();
                        Assert.True(CoreController.OperationStack.StartOperation((int)OperationID.ToolMagazinAsignment));
                    }
                    Assert.Equal(2, aChoices);
                    Assert.Equal(anInstance.GUID, aPritalio.ToolController.ToolHolderMagazine[1].ToolInstance_GUID);
                }
                finally
                {
                    aSpots = aPritalio.ToolController.ToolHolderMagazine.UnderlyingSpots;
                    aSpots[0] = new GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazineSpot();
                    aSpots[1] = new GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazineSpot();
                    aPritalio.PritalioSettings.SaveSettings();
                    if (anInstance != null)
                        aTools.RemoveToolInstance(anInstance);
                    disconnect(aPritalio);
                }
            }
        }

        /// <summary>
        /// Disconnects the machine and lets the motion library's last callbacks run: one run later reaches this test's controller
        /// while the next test's controller replaces it, without a main frame.
        /// </summary>
        private static void disconnect(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
        {
            thePritalio.Connection.DisconnectDevice();
            thePritalio.MotionIO.WaitExecutionFinished(5000);
        }

        /// <summary>The program's controller over the document, its connection operation handed the virtual machine type.</summary>
        private static MachineLogicController connectVirtual(OccDocument theDocument)
        {
            MachineLogicController aMachine = PritalioApp.Host(theDocument).MachineControllerPritalio;
            // the start-up asks which tool is in the clamp: answered with the one it offers
            using (var anAnswer = new Timer { Interval = 200 })
            {
                anAnswer.Tick += (s, e) => { foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) aForm.DialogResult = DialogResult.OK; };
                anAnswer.Start();
                CoreController.OperationStack.StartOperation((int)OperationID.MachineConnect, PritalioTypes.VIRTUAL);
            }
            Assert.True(aMachine.IsMachineConnected);
            return aMachine;
        }
    }
}
