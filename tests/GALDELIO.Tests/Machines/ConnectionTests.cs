using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    public class ConnectionTests
    {
        [Fact]
        public void TheVirtualMachineConnectsThroughTheMotionLibraryAndDisconnects()
        {
            var machine = VirtualMachine.Create(VirtualMachine.NewConfigPath());

            Assert.Equal(Result.Ok, machine.Connection.ConnectDevice(true));
            Assert.True(machine.IsConnected);
            bool isLibraryConnected = false;
            machine.MotionIO.GetConnectionState(ref isLibraryConnected);
            Assert.True(isLibraryConnected);

            Assert.Equal(Result.Ok, machine.Connection.DisconnectDevice());
            Assert.False(machine.IsConnected);
            machine.MotionIO.GetConnectionState(ref isLibraryConnected);
            Assert.False(isLibraryConnected);
        }
    
        [Fact]
        public void TheFirstStartUpOfAFreshMachineReferencesTheAxesAndReportsTheMachineReady()
        {
            var machine = VirtualMachine.Create(VirtualMachine.NewConfigPath());
            Assert.Equal(Result.Ok, machine.Connection.ConnectDevice(true));
            Assert.NotEqual(Startup2DBase.StartupState.Startup_Done, machine.Startup.IsMachineReady);

            Assert.Equal(Result.Ok, machine.Startup.StartUp());

            Assert.Equal(Startup2DBase.StartupState.Startup_Done, machine.Startup.IsMachineReady);
            StatusLightColor light = StatusLightColor.Unknown;
            Assert.Equal(Result.Ok, machine.StatusLight.GetStatusLightColor(ref light));
            Assert.Equal(StatusLightColor.Green, light);
        }

        [Fact]
        public void AStartUpAfterTheMachineLostItsToolStateIsTheFirstStartUp()
        {
            var machine = VirtualMachine.Connected();
            Assert.False(machine.Startup.FirstMachineStartup);
            // the tool state a start-up leaves when the machine's stored state cannot be relied on
            machine.ToolController.SetCurrentlyLoadedTool(0, null);
            machine.ToolController.SetCurrentToolType(GALDELIO.Pritalio.Machines.PritalioToolType.BLIND);

            Assert.Equal(Result.Ok, machine.Startup.StartUp());

            Assert.True(machine.Startup.FirstMachineStartup);
        }
    }
}
