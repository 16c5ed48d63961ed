/*
 * Listens to a status server through a SimpleTcpClient and turns each received object into a
 * MachineStatus. That status is added to the error or warning list, stored as the last known state
 * and passed on through StatusChanged. The TCP client is created and both of its events are hooked
 * in the constructor, but it only starts when Connect calls Start; Disconnect and Dispose both
 * call Stop. Exceptions from setup, from casting received objects and from the TCP client are
 * forwarded through ExceptionOccured with a caption and an ID instead of being thrown.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.ParameterServer;
using System.Net;

namespace GALDELIO.Core.ParameterServer
{
    public class StatusInfoClient : IDisposable
    {
        SimpleTcpClient myTcpClient;
        List<MachineStatus> myErrorList;
        List<MachineStatus> myWarningList;

        /// <summary>
        /// Static, so one value is shared by every StatusInfoClient instance and holds the type
        /// from whichever instance received an object most recently.
        /// </summary>
        static MachineStatusType myLastKnownState;
        /// <summary>
        /// The hostname can either be an external IP address in the form of a.b.c.d or a hostname
        /// </summary>
        /// <param name="theHostname"></param>
        /// <param name="thePort"></param>
        public StatusInfoClient(String theHostname, int thePort)
        {
            myErrorList = new List<MachineStatus>();
            myWarningList = new List<MachineStatus>();

            // A failure here is reported through OnExceptionOccured with ID 1 and not rethrown, so
            // the constructor still completes.
            try
            {
                myTcpClient = new SimpleTcpClient(theHostname, thePort);
                myTcpClient.ObjectRecieved += new ObjectRecievedEventHandler(On_myTcpClients_ObjectRecieved_Event);
                myTcpClient.ExceptionOccured += new ExceptionEventHandler(On_myClients_ExceptionOccured_Event);
            }
            catch (Exception ex)
            {
                OnExceptionOccured(new ExceptionEventArgs("Fehler beim Verbindungsaufbau zur StatusInfo. (StatusInfoClient)", ex, 1));
            }
        }
        /// <summary>
        /// Use the other constructor instead of this one since this one will not try to resolve the hostname
        /// </summary>
        /// <param name="theEndPoint"></param>
        public StatusInfoClient(IPEndPoint theEndPoint)
        {
            myErrorList = new List<MachineStatus>();
            myWarningList = new List<MachineStatus>();

            // Same setup and error reporting as the hostname constructor, but the endpoint is
            // passed to SimpleTcpClient as given.
            try
            {
                myTcpClient = new SimpleTcpClient(theEndPoint);
                myTcpClient.ObjectRecieved += new ObjectRecievedEventHandler(On_myTcpClients_ObjectRecieved_Event);
                myTcpClient.ExceptionOccured += new ExceptionEventHandler(On_myClients_ExceptionOccured_Event);
            }
            catch (Exception ex)
            {
                OnExceptionOccured(new ExceptionEventArgs("Fehler beim Verbindungsaufbau zur StatusInfo. (StatusInfoClient)", ex, 1));
            }
        }
        /// <summary>
        /// Establishes a connection between the tcp socket client and the server.
        /// </summary>
        public void Connect()
        {
            myTcpClient.Start();
        }
        /// <summary>
        /// Disconnects the tpc socket client from the server.
        /// </summary>
        public void Disconnect()
        {
            myTcpClient.Stop();
        }
        private void On_myTcpClients_ObjectRecieved_Event(object sender, DeserializedObjectEventArgs e)
        {
            MachineStatus aStatus;
            MachineStatusType aResultType;

            // Null event args or a null payload are ignored: no list, no state and no event is
            // touched.
            if (null == e)
            {
                return;
            }

            if (null == e.DeserializedObject)
            {
                return;
            }

            //an object that cannot be read counts as a lost connection
            aStatus = new MachineStatus(new DateTime(), MachineStatusType.ConnectionLostOrUndefined, MachineStatusOriginCP.Undefined, "");

            // If the cast fails, the default status above stays in place, so after the ID 2
            // exception event the state becomes ConnectionLostOrUndefined and StatusChanged still
            // fires with that default status.
            try
            {
                aStatus = (MachineStatus)e.DeserializedObject;
            }
            catch (Exception ex)
            {
                OnExceptionOccured(new ExceptionEventArgs("Das empfangene Objekt konnte nicht gecastet werden. (On_myTcpClients_ObjectRecieved_Event)", ex, 2));
            }
            
            //remember errors and warnings
            aResultType = aStatus.StatusType;

            // Only Error and UserinteractionNecessary are recorded; OK and every other type, such
            // as ConnectionLostOrUndefined after a failed cast, leave both lists unchanged. The
            // lists keep growing with each matching status and are not cleared in this class.
            switch (aResultType)
            {
                case MachineStatusType.Error:
                    myErrorList.Add(aStatus);
                    break;
                case MachineStatusType.UserinteractionNecessary:
                    myWarningList.Add(aStatus);
                    break;
                case MachineStatusType.OK:
                    break;
            }
            
            //Save the last known state()
            myLastKnownState = aStatus.StatusType;
            OnStatusChanged(new MachineStatusEventArgs(aStatus));
        }
        //prepare event
        void On_myClients_ExceptionOccured_Event(object sender, ExceptionEventArgs e)
        {
            // Re-raises the TCP client's event args unchanged, but subscribers see this
            // StatusInfoClient as the sender rather than the TCP client.
            OnExceptionOccured(e);
        }

        //public properties
        public MachineStatusType LastKnownState 
        { 
            get 
            {
                return myLastKnownState;
            } 
        }

        public List<MachineStatus> Errors 
        { 
            get 
            {
                // Returns the list instance itself, so callers see later additions and any change
                // they make affects this client's list.
                return myErrorList;
            } 
        }
        #region Events
        private event MachineStatusEventHandler myStatusChanged;
        public event MachineStatusEventHandler StatusChanged
        {
            add
            {
                // The add and remove accessors combine handlers into the private delegate that
                // OnStatusChanged invokes.
                myStatusChanged = (MachineStatusEventHandler)Delegate.Combine(myStatusChanged, value);
            }
            remove
            {
                myStatusChanged = (MachineStatusEventHandler)Delegate.Remove(myStatusChanged, value);
            }
        }
        protected virtual void OnStatusChanged(MachineStatusEventArgs e)
        {
            // Raising is skipped when no handler is subscribed.
            if (null != myStatusChanged)
            {
                myStatusChanged(this, e);
            }
        }

        private event ExceptionEventHandler myExceptionOccured;
        public event ExceptionEventHandler ExceptionOccured
        {
            add
            {
                myExceptionOccured = (ExceptionEventHandler)Delegate.Combine(myExceptionOccured, value);
            }
            remove
            {
                myExceptionOccured = (ExceptionEventHandler)Delegate.Remove(myExceptionOccured, value);
            }
        }

        protected virtual void OnExceptionOccured(ExceptionEventArgs e)
        {
            if (null != myExceptionOccured)
            {
                myExceptionOccured(this, e);
            }
        }
        #endregion

        //Implementation of IDisposable
        #region IDisposable implementation
        public void Dispose()
        {
            // Disposal only stops the TCP client; the event handlers hooked in the constructor
            // stay attached.
            Disconnect();
        }
        #endregion
    }
}
