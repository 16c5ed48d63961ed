using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace GALDELIO.Core.ParameterServer
{
    /// <summary>
    /// Connects to a server and reads the objects it sends (binary serialized, one after the
    /// other) on a background thread. Only status objects of this namespace and the plain
    /// framework values they hold are accepted.
    /// </summary>
    public class SimpleTcpClient
    {
        private readonly string myHostname;
        private readonly int myPort;
        private TcpClient myClient;
        private Thread myReader;

        public SimpleTcpClient(string theHostname, int thePort)
        {
            myHostname = theHostname;
            myPort = thePort;
        }

        public SimpleTcpClient(IPEndPoint theEndPoint) : this(theEndPoint.Address.ToString(), theEndPoint.Port)
        {
        }

        public event ObjectRecievedEventHandler ObjectRecieved;

        public event ExceptionEventHandler ExceptionOccured;

        public void Start()
        {
            try
            {
                myClient = new TcpClient(myHostname, myPort);
                myReader = new Thread(read) { IsBackground = true, Name = "SimpleTcpClient" };
                myReader.Start(myClient.GetStream());
            }
            catch (SocketException ex)
            {
                raiseException("Connection failed. (SimpleTcpClient)", ex, 1);
            }
        }

        public void Stop()
        {
            if (myClient != null)
            {
                myClient.Close();
                myClient = null;
            }
        }

        private void read(object theStream)
        {
            BinaryFormatter aFormatter = new BinaryFormatter { Binder = new StatusBinder() };
            try
            {
                while (true)
                {
                    object anObject = aFormatter.Deserialize((Stream)theStream);
                    if (ObjectRecieved != null)
                        ObjectRecieved(this, new DeserializedObjectEventArgs(anObject));
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception ex)
            {
                if (myClient != null)
                    raiseException("Connection lost. (SimpleTcpClient)", ex, 3);
            }
        }

        private void raiseException(string theCaption, Exception theException, int theID)
        {
            if (ExceptionOccured != null)
                ExceptionOccured(this, new ExceptionEventArgs(theCaption, theException, theID));
        }

        private sealed class StatusBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type aType = typeof(MachineStatus).Assembly.GetType(typeName) ?? Type.GetType(typeName);
                bool isAllowed = aType != null && (aType.Namespace == typeof(MachineStatus).Namespace
                    || aType.IsPrimitive || aType == typeof(string) || aType == typeof(DateTime));
                if (!isAllowed)
                    throw new SerializationException("Unexpected object type: " + typeName);
                return aType;
            }
        }
    }
}
