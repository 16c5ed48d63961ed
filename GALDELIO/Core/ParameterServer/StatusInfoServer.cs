using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace GALDELIO.Core.ParameterServer
{
    /// <summary>
    /// Listens on a TCP port and sends each machine status (binary serialized) to every
    /// connected StatusInfoClient. A client whose connection fails is dropped.
    /// </summary>
    public class StatusInfoServer : IDisposable
    {
        private readonly TcpListener myListener;
        private readonly List<TcpClient> myClients = new List<TcpClient>();

        public StatusInfoServer(int thePort) : this(new IPEndPoint(IPAddress.Any, thePort))
        {
        }

        public StatusInfoServer(IPEndPoint theEndPoint)
        {
            myListener = new TcpListener(theEndPoint);
            myListener.Start();
            new Thread(accept) { IsBackground = true, Name = "StatusInfoServer" }.Start();
        }

        public void SendMachineStatus(MachineStatus theStatus)
        {
            BinaryFormatter aFormatter = new BinaryFormatter();
            lock (myClients)
            {
                foreach (TcpClient aClient in myClients.ToArray())
                {
                    try
                    {
                        aFormatter.Serialize(aClient.GetStream(), theStatus);
                    }
                    catch (Exception)
                    {
                        aClient.Close();
                        myClients.Remove(aClient);
                    }
                }
            }
        }

        private void accept()
        {
            try
            {
                while (true)
                {
                    TcpClient aClient = myListener.AcceptTcpClient();
                    lock (myClients)
                        myClients.Add(aClient);
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            myListener.Stop();
            lock (myClients)
            {
                foreach (TcpClient aClient in myClients)
                    aClient.Close();
                myClients.Clear();
            }
        }
    }
}
