using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>
    /// The tool magazine's pick on the connected virtual machine: the changer fetches the tool of a
    /// taught holder spot beside the working area, as the magazine operation asks the tool controller.
    /// </summary>
    public class ToolMagazineTests
    {
        [Fact]
        public void PickedSpotBecomesTheActiveTool()
        {
            PritalioController aMachine = VirtualMachine.Connected();
            try
            {
                // holder spots and change height as the set-up teaches them: behind the working area
                var aMagazine = aMachine.ToolController.ToolHolderMagazine;
                for (int i = 1; i <= aMagazine.Count; i++)
                    aMagazine[i].Position = new Point2D(10 * i, 300);
                aMachine.PritalioSettings.ToolMagazineChangeHeight_mm = 30;

                Assert.Equal(Result.Success, aMachine.ToolController.ExchangeTool(1, PritalioToolType.DRILLING));
                Assert.Equal(1, aMachine.ToolController.ActiveToolId);
            }
            finally
            {
                aMachine.Connection.DisconnectDevice(true);
            }
        }
    }
}
