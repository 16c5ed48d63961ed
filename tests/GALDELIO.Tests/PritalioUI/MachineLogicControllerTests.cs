using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>The program's machine controller over the connected virtual machine: the material placement and the exit.</summary>
    public class MachineLogicControllerTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;

        // The placement's camera is moved onto the material's corner; the corner is taught where it stands.
        [Fact]
        public void MaterialPlacementTeachesTheCornerWhereTheCameraWasMoved()
        {
            var aController = PritalioApp.Host(null);
            ((FormMainFrame)CoreController.MainFrame).InitializeViews();
            var aMachine = GALDELIO.Tests.Machines.VirtualMachine.Connected();
            typeof(GALDELIO.CPro2DBase.UI.MachineLogicController).GetField("myMachine", Any).SetValue(aController.MachineControllerPritalio, aMachine);
            aMachine.PritalioSettings.Camera.Offset_mm = new Point2D(12, -7);
            // the project material as the material dialog stores it
            CoreController.PreferencesController.RegisterParameter(GALDELIO.Core.UI.PreferenceKeys.MaterialGUID, "MaterialGUID", "MaterialGUID", GALDELIO.Core.UI.Common.ParameterScope.Global);
            CoreController.PreferencesController.SetValue(null, GALDELIO.Core.UI.PreferenceKeys.MaterialGUID, aController.ToolLibrary.ToolDataHandler.GetAvailableMaterials().First(m => m.Name == "FR4").GUID);

            Point2D aCorner = null;
            Timer aDriver = new Timer { Interval = 50 };
            aDriver.Tick += (s, e) =>
            {
                var aForm = Application.OpenForms.OfType<FormMaterialPlacement>().FirstOrDefault(f => f.Visible);
                if (aForm == null)
                    return;
                aDriver.Stop();
                Assert.Equal(Result.Ok, aMachine.Camera.MoveCameraToPosition(new Point2D(40, 30)));
                Assert.Equal(Result.Ok, aMachine.SynchronizeMachine());
                ((Button)aForm.Controls.Find("myLowerLeftButton", true)[0]).PerformClick();
                aCorner = aForm.MaterialLowerCorner;
                aForm.DialogResult = DialogResult.Cancel;
            };
            aDriver.Start();
            // the offer to move on to the opposite corner is declined
            Timer aGuard = new Timer { Interval = 200 };
            aGuard.Tick += (s, e) =>
            {
                foreach (Form aPrompt in Application.OpenForms.OfType<GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox>().Where(f => f.Visible).ToList())
                    aPrompt.DialogResult = DialogResult.No;
            };
            aGuard.Start();
            Assert.True(CoreController.OperationStack.StartOperation((int)OperationID.MaterialPlacement));
            aDriver.Dispose();
            aGuard.Dispose();
            CoreController.OperationStack.GetOperation((int)OperationID.MaterialPlacement).Abort();
            aMachine.Connection.DisconnectDevice();

            Assert.NotNull(aCorner);
            Assert.Equal(40, aCorner.X, 3);
            Assert.Equal(30, aCorner.Y, 3);
        }

        // No tool in the spindle, an engraving tool info with an empty tool class but a task, and a tool in the clamp: the
        // tool pane shows the clamped tool's task (before, the invalid engraving tool's task was shown).
        [Fact]
        public void TheToolPaneSkipsAnInvalidEngravingToolForTheClampedTool()
        {
            var aController = PritalioApp.Host(null);
            var aMachine = GALDELIO.Tests.Machines.VirtualMachine.Create(GALDELIO.Tests.Machines.VirtualMachine.NewConfigPath(), GALDELIO.Pritalio.Machines.PritalioTypes.VIRTUALLASER);
            Assert.Equal(Result.Ok, aMachine.Connection.ConnectDevice(true));
            typeof(GALDELIO.CPro2DBase.UI.MachineLogicController).GetField("myMachine", Any).SetValue(aController.MachineControllerPritalio, aMachine);
            try
            {
                var aData = aController.ToolLibrary.ToolDataHandler;
                var anEndMill = aData.FindToolClass("StandardTool_EndMill_36mm_1mm_DisplayName");
                var aDrill = aData.FindToolClass("StandardTool_SpiralDrill_38mm_1mm_DisplayName");
                GALDELIO.Core.ToolLibrary.ToolInstance aClamped;
                aData.CreateToolInstance(aDrill, out aClamped);
                aClamped.CurrentToolTask = aData.FindTasks(aDrill).First();
                aMachine.ToolController.SetCurrentlyLoadedTool(0, null);
                typeof(GALDELIO.Pritalio.Machines.Auxiliaries.Laser.Beam_Pritalio).GetField("m_ActiveLaserTool", Any).SetValue(aMachine.PritalioLaser, new GALDELIO.Core.ToolLibrary.ToolInstance { CurrentToolTask = aData.FindTasks(anEndMill).First() });
                typeof(GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Dispenser).GetField("m_ActiveDispenseTool", Any).SetValue(aMachine.Dispenser, aClamped);

                aController.MachineControllerPritalio.UpdateToolInfo();
                Assert.Equal(aDrill.Name, ((Control)typeof(ViewFramePositioning).GetField("myToolNameLbl", Any).GetValue(((FormMainFrame)CoreController.MainFrame).PositioningViewFrame)).Text);
            }
            finally
            {
                aMachine.Connection.DisconnectDevice();
            }
        }

        // The operator takes a new tool for a worn one: the oldest instance of the class leaves the library (before, it
        // was removed and added again).
        [Fact]
        public void DeletingTheOldestToolInstanceRemovesItFromTheLibrary()
        {
            var aController = PritalioApp.Host(null);
            var aData = aController.ToolLibrary.ToolDataHandler;
            var aClass = aData.GetAvailableToolClasses().First(c => c.Name == "End mill 1.0 mm");
            aController.ProcessTools.CreateToolInstanceIfNone(aClass);
            int aCount = aData.FindToolInstancesByClass(aClass).Count;

            aController.ProcessTools.DeleteOldestToolInstance(aClass);
            Assert.Equal(aCount - 1, aData.FindToolInstancesByClass(aClass).Count);
        }
    }
}
