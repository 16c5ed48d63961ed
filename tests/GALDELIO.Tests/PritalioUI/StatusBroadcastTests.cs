using System.Net;
using System.Net.Sockets;
using System.Threading;
using GALDELIO.Core.ParameterServer;
using Xunit;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The remote status broadcast: the status server on loopback sends each machine status to a
    /// connected status client, which keeps errors and reports every status.
    /// </summary>
    public class StatusBroadcastTests
    {
        [Fact]
        public void ClientOnLoopbackReceivesTheSentStatus()
        {
            TcpListener aProbe = new TcpListener(IPAddress.Loopback, 0);
            aProbe.Start();
            IPEndPoint anEndPoint = (IPEndPoint)aProbe.LocalEndpoint;
            aProbe.Stop();

            using (StatusInfoServer aServer = new StatusInfoServer(anEndPoint))
            using (StatusInfoClient aClient = new StatusInfoClient(anEndPoint))
            {
                MachineStatus aReceived = null;
                ManualResetEventSlim aDone = new ManualResetEventSlim();
                aClient.StatusChanged += (s, e) => { aReceived = e.Status; aDone.Set(); };
                aClient.Connect();

                MachineStatus aStatus = new MachineStatus("M1", MachineStatusType.Error, MachineStatusOriginCP.MC101, "cover open");
                for (int i = 0; i < 100 && !aDone.IsSet; i++)
                {
                    aServer.SendMachineStatus(aStatus);
                    aDone.Wait(50);
                }

                Assert.True(aDone.Wait(2000));
                Assert.Equal("cover open", aReceived.Message);
                Assert.Equal("M1", aReceived.MachineName);
                Assert.Equal(MachineStatusType.Error, aClient.LastKnownState);
                Assert.Contains(aReceived, aClient.Errors);
            }
        }
    }
}
