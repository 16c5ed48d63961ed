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
    }
}
