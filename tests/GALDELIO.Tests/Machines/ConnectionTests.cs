using GALDELIO.Core.Client.IContracts.Enumerations;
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
    }
}
