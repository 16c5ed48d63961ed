/*
 * Exposes a machine controller to COM host applications. It turns the controller's .NET events
 * into COM events and its calls into Result codes. CreatePritalioObject builds the controller and
 * must succeed before InitClient. InitClient finds a parent window, initialises the controller and
 * subscribes the handler delegates made in the constructor. Nearly every public method checks that
 * the controller and the sub-object it needs are present, then forwards the call and maps bools
 * and raw integer returns to COM-friendly ints and Result values. TryConnectDevices scans with a
 * temporary controller, and GetTryConnectDevicesResult reads the stored list back by index.
 */
namespace GALDELIO.Machines.Pritalio.Com
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using GALDELIO.Auxiliaries.Com;
    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.IContracts.EventArgs;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.UI;
    using GALDELIO.Machines.Pritalio.Auxiliaries;
    using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
    using GALDELIO.Machines.Pritalio.Auxiliaries.PenController;
    using GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner;
    using GALDELIO.Machines.Pritalio.Capabilities;
    using GALDELIO.Machines.Pritalio.Common;
    using GALDELIO.Machines.Pritalio.Common.ConnectionDescription;
    using GALDELIO.Machines.Pritalio.Machine;
    using GALDELIO.Machines.Pritalio.Operations;
    using GALDELIO.Machines.Pritalio.SettingsManagement;
    using GALDELIO.Machines.Pritalio.StateControlling;
    using GALDELIO.Machines.Pritalio.StateControlling.Messages;
    using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;
    using GALDELIO.Machines.Pritalio.UI;
    using static GALDELIO.Machines.Pritalio.Auxiliaries.PenController.Pen;

    /// <summary>
    /// COM entry point for host applications. Only IPritalioCom is exposed as the class interface,
    /// and events reach COM clients through the IPritalioEvents source interface. Public methods
    /// report failures through Result codes rather than exceptions. When no controller exists, most
    /// of them return E_CONNECTIONMADE, but some return E_SETUP, E_NOT_INITIALIZED or E_OLD
    /// instead, so callers must not rely on one code.
    /// </summary>
    [ComVisible(true), ComSourceInterfaces(typeof(IPritalioEvents)), ClassInterface(ClassInterfaceType.None),
    Guid("F8414F2E-E53E-4ee0-9A2D-2220BDFDA43F")]
    public class PritalioCom : IPritalioCom
    {
        /// <summary>
        /// Pairs one detected machine type with the connection it was found on. TryConnectDevices
        /// fills m_TryConnectResults with these, and GetTryConnectDevicesResult reads them back by
        /// index.
        /// </summary>
        private class TryConnectResult
        {
            private ConnectionDescription m_ConnectionDescription;
            private PritalioTypes m_PritalioType;

            /// <summary>
            /// Exposes the stored connection description. GetTryConnectDevicesResult reads its
            /// TypeOfConnection and PortId.
            /// </summary>
            public ConnectionDescription ConnectionDescription
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this.m_ConnectionDescription; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this.m_ConnectionDescription = value; }
            }

            /// <summary>
            /// Exposes the machine type detected on that connection. GetTryConnectDevicesResult
            /// hands it back to the COM caller.
            /// </summary>
            public PritalioTypes PritalioType
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this.m_PritalioType; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { this.m_PritalioType = value; }
            }

            /// <summary>
            /// Keeps the mutable description object that is passed in, without wrapping it.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TryConnectResult(PritalioTypes thePritalioType, ConnectionDescription theDescription)
            {
                this.m_ConnectionDescription = theDescription;
                this.m_PritalioType = thePritalioType;
            }

            /// <summary>
            /// Used by TryConnectDevices, whose scan result is keyed by
            /// ConnectionDescription.Immutable. The immutable key is wrapped in a new
            /// ConnectionDescription instance so the stored entry has the mutable type the
            /// properties expose.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TryConnectResult(PritalioTypes thePritalioType, ConnectionDescription.Immutable theDescription)
            {
                this.m_ConnectionDescription = new ConnectionDescription(theDescription);
                this.m_PritalioType = thePritalioType;
            }
        }

        /// <summary>
        /// The controller that almost every public method forwards to. It is null after
        /// construction and after Dispose. Most methods then return an error code such as
        /// E_CONNECTIONMADE, E_SETUP or E_NOT_INITIALIZED and do no work.
        /// </summary>
        GALDELIO.Machines.Pritalio.Machine.PritalioController m_Pritalio;
        /// <summary>
        /// This field is static, so every PritalioCom instance in the process shares it.
        /// CreatePritalioObject on one instance changes what GetType reports on all of them, and
        /// each constructor resets it to UNDEFINED.
        /// </summary>
        static PritalioTypes m_PritalioType;
        /// <summary>
        /// Holds the devices found by the most recent TryConnectDevices run. Each run replaces the
        /// list, so the indexes used by GetTryConnectDevicesResult refer only to the last scan.
        /// </summary>
        List<TryConnectResult> m_TryConnectResults;

        /// <summary>
        /// Handler delegates are created once in the constructor and kept in fields.
        /// connectToEvents can then use the same instances in its remove-then-add pairs on every
        /// controller it is given.
        /// </summary>
        private EventHandler<InfoEventArgs> m_OnInfoHandler;
        private EventHandler<TransactionEventArgs> m_TransactionFinishedHandler;
        private EventHandler<Machine.ErrorEventArgs> m_ErrorOccuredHandler;
        private EventHandler<CameraInfoEventArgs> m_CameraInfoHandler;
        private EventHandler<CoverStateEventArgs> m_CoverStateChangedHandler;
        private EventHandler<PressureStateEventArgs> m_PressureStateChangedHandler;
        private EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> m_RotationChangedHandler;
        private EventHandler<ToolExchangeNeededEventArgs> m_ToolExchangeNeededHandler;
        private EventHandler<VacuumEventArgs> m_VacuumTimeExceededHandler;
        private EventHandler<DialogClosedEventArgs> m_DialogClosedHandler;
        private EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs> m_AskingForCurrentToolHandler;

        /// <summary>
        /// Events raised to COM clients. Each one is null until a client subscribes, and every
        /// raising method checks that before calling Invoke. The exception is
        /// fireTransactionFinished, whose caller does the check.
        /// </summary>
        public event PositionChangedEventDelegate PositionChangedEvent;
        public event RotationChangedEventDelegate MotorRotationChangedEvent;
        public event TransactionFinishedEventDelegate TransactionFinishedEvent;
        public event ErrorOccuredEventDelegate ErrorOccuredEvent;
        public event VacuumTimeExceededEventDelegate VacuumTimeExceededEvent;
        public event CameraInfoEventDelegate CameraInfoEvent;
        public event CoverEventDelegate CoverEvent;
        public event PressureEventDelegate PressureEvent;
        public event PritalioInfoEventDelegate PritalioInfoEvent;

        /// <summary>
        /// No controller is created here. Until CreatePritalioObject succeeds, the public methods
        /// that need one only return their error codes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PritalioCom()
        {
            this.m_Pritalio = null;
            m_PritalioType = PritalioTypes.UNDEFINED;
            // Starts with an empty list so that GetTryConnectDevicesResult can check the count
            // before any scan has run.
            this.m_TryConnectResults = new List<TryConnectResult>();

            // Each handler is bound to this instance. The controller's events therefore reach the
            // COM events of whichever PritalioCom called connectToEvents.
            this.m_OnInfoHandler = new EventHandler<InfoEventArgs>(this.Pritalio_OnInfo);
            this.m_TransactionFinishedHandler = new EventHandler<TransactionEventArgs>(this.Pritalio_TransactionFinished);
            this.m_ErrorOccuredHandler = new EventHandler<Machine.ErrorEventArgs>(this.Pritalio_ErrorOccured);
            this.m_CameraInfoHandler = new EventHandler<CameraInfoEventArgs>(this.Pritalio_CameraInfo);
            this.m_CoverStateChangedHandler = new EventHandler<CoverStateEventArgs>(this.Pritalio_CoverStateChanged);
            this.m_PressureStateChangedHandler = new EventHandler<PressureStateEventArgs>(this.Pritalio_PressureStateChanged);
            this.m_RotationChangedHandler = new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(this.SpindleMotor_RotationChanged);
            this.m_ToolExchangeNeededHandler = new EventHandler<ToolExchangeNeededEventArgs>(this.Pritalio_ToolExchangeNeeded);
            this.m_VacuumTimeExceededHandler = new EventHandler<VacuumEventArgs>(this.Pritalio_VacuumTimeExceeded);
            this.m_DialogClosedHandler = new EventHandler<DialogClosedEventArgs>(this.Pritalio_DialogClosed);
            this.m_AskingForCurrentToolHandler = new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(this.Pritalio_AskingForCurrentTool);
        }

        /// <summary>
        /// Raises TransactionFinishedEvent on the thread that owns the controller's InvokableForm.
        /// When called from another thread, it passes itself to Invoke with the same id. On the
        /// form's thread InvokeRequired is false, so that second pass takes the else branch and
        /// raises the event. Invoke blocks the calling thread until the handler returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void fireTransactionFinished(uint theTransactionId)
        {
            Form invokableForm = this.m_Pritalio.InvokableForm;
            if (invokableForm != null && invokableForm.InvokeRequired)
            {
                // The delegate points back to this method, so the marshalled call goes through the
                // same check again, now on the UI thread.
                TransactionFinishedEventDelegate method = new TransactionFinishedEventDelegate(fireTransactionFinished);
                invokableForm.Invoke(method, new object[] { theTransactionId });
            }
            else
            {
                this.TransactionFinishedEvent.Invoke(theTransactionId);
            }
        }

        /// <summary>
        /// The controller's thread is not held up by the COM client. Delegate BeginInvoke runs
        /// fireTransactionFinished on a thread-pool thread. From there it is marshalled to the
        /// form's thread if a form exists. The subscriber check is done here, before the
        /// asynchronous hop.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Pritalio_TransactionFinished(object theSender, TransactionEventArgs theEventArgs)
        {
            if (this.TransactionFinishedEvent != null)
            {
                TransactionFinishedEventDelegate method = new TransactionFinishedEventDelegate(this.fireTransactionFinished);
                // The two nulls mean there is no completion callback and no state object, so
                // nothing waits for or observes the end of the asynchronous call.
                method.BeginInvoke(theEventArgs.TransactionId, null, null);
            }
        }
        /// <summary>
        /// Subscribes to the events provided by the controller
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void connectToEvents(PritalioController theController)
        {
            // Each pair removes the handler before adding it. Calling this method twice on the
            // same controller, for example through a repeated InitClient, still leaves exactly one
            // subscription. Removing a handler that was never added does nothing.
            theController.EventsAndMessages.PritalioControllerInfo -= this.m_OnInfoHandler;
            theController.EventsAndMessages.PritalioControllerInfo += this.m_OnInfoHandler;

            theController.EventsAndMessages.TransactionFinished -= this.m_TransactionFinishedHandler;
            theController.EventsAndMessages.TransactionFinished += this.m_TransactionFinishedHandler;

            theController.EventsAndMessages.ErrorOccured -= this.m_ErrorOccuredHandler;
            theController.EventsAndMessages.ErrorOccured += this.m_ErrorOccuredHandler;

            theController.EventsAndMessages.CameraInfo -= this.m_CameraInfoHandler;
            theController.EventsAndMessages.CameraInfo += this.m_CameraInfoHandler;

            theController.EventsAndMessages.CoverStateChanged -= this.m_CoverStateChangedHandler;
            theController.EventsAndMessages.CoverStateChanged += this.m_CoverStateChangedHandler;

            theController.EventsAndMessages.PressureStateChanged -= this.m_PressureStateChangedHandler;
            theController.EventsAndMessages.PressureStateChanged += this.m_PressureStateChangedHandler;

            theController.EventsAndMessages.RotationChanged -= this.m_RotationChangedHandler;
            theController.EventsAndMessages.RotationChanged += this.m_RotationChangedHandler;

            theController.EventsAndMessages.ToolExchangeNeeded -= this.m_ToolExchangeNeededHandler;
            theController.EventsAndMessages.ToolExchangeNeeded += this.m_ToolExchangeNeededHandler;

            theController.EventsAndMessages.VacuumTimeExceeded -= this.m_VacuumTimeExceededHandler;
            theController.EventsAndMessages.VacuumTimeExceeded += this.m_VacuumTimeExceededHandler;

            theController.EventsAndMessages.DialogClosed -= this.m_DialogClosedHandler;
            theController.EventsAndMessages.DialogClosed += this.m_DialogClosedHandler;

            theController.EventsAndMessages.AskingForCurrentToolNeeded -= this.m_AskingForCurrentToolHandler;
            theController.EventsAndMessages.AskingForCurrentToolNeeded += this.m_AskingForCurrentToolHandler;
        }

        /// <summary>
        /// Raised directly on the thread that fired the controller event, with no marshalling.
        /// EventType is cast to int because the COM delegate carries plain ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Pritalio_ErrorOccured(object theSender, GALDELIO.Machines.Pritalio.Machine.ErrorEventArgs theEventArgs)
        {
            if (this.ErrorOccuredEvent != null)
            {
                this.ErrorOccuredEvent.Invoke((int)theEventArgs.EventType, theEventArgs.ErrorId, theEventArgs.ShortErrorCode);
            }
        }

        /// <summary>
        /// Forwards camera info to COM on the form's thread when a usable form exists. Unlike
        /// fireTransactionFinished, it calls Invoke without checking InvokeRequired. Control.Invoke
        /// on the owning thread runs the delegate synchronously in place. With no form, or a
        /// disposed one, the delegate runs on the calling thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Pritalio_CameraInfo(object theSender, CameraInfoEventArgs theEventArgs)
        {
            if (theEventArgs != null && this.CameraInfoEvent != null)
            {
                Action method = delegate()
                {
                    // Formatting with "{0}" turns a null description into an empty string and any
                    // other value into its ToString text. The ref parameters of the COM delegate
                    // therefore always get a string object.
                    string theMessage = String.Format("{0}", theEventArgs.InfoCodeDescription);
                    string theTime = String.Format("{0}", theEventArgs.InfoTime);
                    // theMessage and theTime are local copies, so changes the COM client makes
                    // through the ref parameters are not passed back to the event args.
                    this.CameraInfoEvent.Invoke(theEventArgs.CameraInfoCode, theEventArgs.InfoType, theEventArgs.InfoCode, ref theMessage, ref theTime);
                };

                // The IsDisposed check keeps Invoke away from a form that has already been
                // disposed, because Invoke on a disposed control throws.
                if (this.m_Pritalio.InvokableForm != null && !this.m_Pritalio.InvokableForm.IsDisposed)
                {
                    this.m_Pritalio.InvokableForm.Invoke(method);
                }
                else
                {
                    method();
                }
            }
        }

        /// <summary>
        /// Forwards the new pressure state synchronously on the raising thread. Null args are
        /// ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Pritalio_PressureStateChanged(object theSender, GALDELIO.Machines.Pritalio.Common.PressureStateEventArgs theEventArgs)
        {
            if (theEventArgs != null && this.PressureEvent != null)
            {
                this.PressureEvent.Invoke(theEventArgs.CurrentPressureState);
            }
        }

        /// <summary>
        /// Forwards the new cover state synchronously on the raising thread. Null args are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Pritalio_CoverStateChanged(object theSender, GALDELIO.Machines.Pritalio.Common.CoverStateEventArgs theEventArgs)
        {
            if (theEventArgs != null && this.CoverEvent != null)
            {
                this.CoverEvent.Invoke(theEventArgs.CurrentCoverState);
            }
        }

        /// <summary>
        /// Sends controller info codes to one of three COM events. Position and spindle-rotation
        /// codes become typed events whose values are read from the controller when the handler
        /// runs. Every other code goes to PritalioInfoEvent. The empty catch swallows any
        /// exception, including ones thrown by COM subscribers, so nothing propagates back into the
        /// controller's event raise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Pritalio_OnInfo(object theSender, InfoEventArgs theEventArgs)
        {
            if (theEventArgs != null)
            {
                try
                {
                    switch (theEventArgs.InfoCode)
                    {
                        case (int)PritalioInfoCodes.PositionChanged:
                            if (this.PositionChangedEvent != null)
                            {
                                // The position is read from Movement when the handler runs, not
                                // taken from the event args. If the machine has moved on since the
                                // event was raised, the client sees the newer position.
                                var position = this.m_Pritalio.Movement.CurrentPosition_mm;
                                this.PositionChangedEvent.Invoke(position.X, position.Y, position.Z);
                            }
                            break;

                        case (int)PritalioInfoCodes.SpindleMotorRotationChanged:
                            if (this.MotorRotationChangedEvent != null)
                            {
                                // The rotation is likewise read live from SpindleMotor.
                                // SpindleMotor_RotationChanged raises the same COM event. If the
                                // controller fires both the info code and RotationChanged for one
                                // change, the client gets two calls.
                                this.MotorRotationChangedEvent.Invoke(this.m_Pritalio.SpindleMotor.CurrentMotorRotation);
                            }
                            break;

                        // Every other info code is forwarded only if it matches a
                        // PritalioInfoCodes member. Codes outside the enum are dropped silently.
                        // Because Enum.GetValues returns each named member, an enum with two names
                        // for one value would fire the event once per name.
                        default:
                            bool found = false;
                            
                            if (this.PritalioInfoEvent != null)
                            {
                                string message;
                                foreach (PritalioInfoCodes infoCode in Enum.GetValues(typeof(PritalioInfoCodes)))
                                {
                                    if (((int)infoCode) == theEventArgs.InfoCode)
                                    {
                                        // A fresh message string is built for each match, so a
                                        // subscriber that rewrote the ref string on an earlier
                                        // call cannot change what a later call receives.
                                        message = String.Format("{0}", theEventArgs.InfoCodeDescription);
                                        this.PritalioInfoEvent.Invoke(infoCode, theEventArgs.InfoType, ref message);
                                        found = true;
                                    }
                                }
                            }
                            break;
                    } //switch (theEventArgs.InfoCode)
                }
                catch { }
            }
        }

        /// <summary>
        /// Raised from Pritalio_DialogClosed and Pritalio_ToolExchangeNeeded. Their bool flags
        /// arrive as ints, with 1 for true and 0 for false.
        /// </summary>
        public event DialogClosedEventDelegate DialogClosedEvent;
        public event ToolExchangeNeededEventDelegate ToolExchangeNeededEvent;

        /// <summary>
        /// The controller's request carries no data. It is surfaced to COM clients as a
        /// PritalioInfoEvent with the AskingForCurrentTool code and a fixed message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Pritalio_AskingForCurrentTool(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theEventArgs)
        {
            if (this.PritalioInfoEvent != null)
            {
                // The text is a fixed English literal. It goes through a local because the
                // delegate takes the message by ref.
                string message = "Asking for Current Tool needed.";
                this.PritalioInfoEvent.Invoke(PritalioInfoCodes.AskingForCurrentTool, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Null, ref message);
            }
        }

        /// <summary>
        /// Subscribed to the controller's RotationChanged event. It ignores the args and reports
        /// the spindle's current rotation, as the info-code route in Pritalio_OnInfo does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SpindleMotor_RotationChanged(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theEventArgs)
        {
            if (this.MotorRotationChangedEvent != null)
            {
                this.MotorRotationChangedEvent.Invoke(this.m_Pritalio.SpindleMotor.CurrentMotorRotation);
            }
        }

        /// <summary>
        /// Copies the two second counts from the args and passes them to the marshalling helper
        /// below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Pritalio_VacuumTimeExceeded(object theSender, VacuumEventArgs theEventArgs)
        {
            var currentTime_s = theEventArgs.CurrentVacuumTime_s;
            var maxTime_s = theEventArgs.MaxVacuumTime_s;
            this.fireVacuumTimeExceededEvent(currentTime_s, maxTime_s);
        }

        /// <summary>
        /// Same self-reinvoking pattern as fireTransactionFinished, but called synchronously from
        /// the controller's thread. The private delegate type wraps this method for Invoke, so the
        /// second pass runs the else branch on the form's thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fireVacuumTimeExceededEvent(int theCurrentTime_s, int theMaxTime_s)
        {
            if (this.VacuumTimeExceededEvent != null)
            {
                var invokableForm = this.m_Pritalio.InvokableForm;
                if (invokableForm != null && invokableForm.InvokeRequired)
                {
                    delegate_fireVacuumTimeExceededEvent method = new delegate_fireVacuumTimeExceededEvent(this.fireVacuumTimeExceededEvent);
                    // The boxed ints in the object array must match the parameter order of
                    // delegate_fireVacuumTimeExceededEvent: current time first, then maximum.
                    invokableForm.Invoke(method, new object[] { theCurrentTime_s, theMaxTime_s });
                }
                else
                {
                    this.VacuumTimeExceededEvent.Invoke(theCurrentTime_s, theMaxTime_s);
                }
            }
        }

        /// <summary>
        /// COM clients get the closed dialog and an int flag. ToolMightHaveChanged true becomes 1
        /// and false becomes 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Pritalio_DialogClosed(object theSender, DialogClosedEventArgs theEventArgs)
        {
            if (this.DialogClosedEvent != null)
            {
                int toolMightHaveChanged = 0;
                if (theEventArgs.ToolMightHaveChanged)
                {
                    toolMightHaveChanged = 1;
                }

                this.DialogClosedEvent.Invoke(theEventArgs.Dialog, toolMightHaveChanged);
            }
        }

        /// <summary>
        /// Converts MakeMillingWidthAdjustment to 1 or 0 before raising the COM event with the tool
        /// id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Pritalio_ToolExchangeNeeded(object theSender, ToolExchangeNeededEventArgs theEventArgs)
        {
            if (this.ToolExchangeNeededEvent != null)
            {
                int useMillingWidthAdjustment = 0;
                if (theEventArgs.MakeMillingWidthAdjustment)
                {
                    useMillingWidthAdjustment = 1;
                }

                this.ToolExchangeNeededEvent.Invoke(theEventArgs.ToolId, useMillingWidthAdjustment);
            }
        }

        /// <summary>
        /// Hidden from COM, because a PritalioController reference is only usable by .NET callers
        /// in the same process. Returns SUCCESS with the live controller, or null with
        /// E_CONNECTIONMADE before creation or after Dispose.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ComVisible(false)]
        public Result GetPritalioObject(out PritalioController thePritalio)
        {
            if (this.m_Pritalio != null)
            {
                thePritalio = this.m_Pritalio;
                return Result.SUCCESS;
            }
            thePritalio = null;
            return Result.E_CONNECTIONMADE;
        }


        /// <summary>
        /// Turns a Result value into its enum name through ToString. For example,
        /// Result.E_PARAMETER gives "E_PARAMETER", and a number with no enum member gives its
        /// digits. It always returns SUCCESS and needs no controller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ResultToString(Result theResult, out string theMessage)
        {
            theMessage = theResult.ToString();
            return Result.SUCCESS;
        }

        /// <summary>
        /// Reports the static type field and does not ask the controller. It returns UNDEFINED
        /// until some instance's CreatePritalioObject gets past the parameter check. Always
        /// SUCCESS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetType(out PritalioTypes theType)
        {
            theType = m_PritalioType;
            return Result.SUCCESS;
        }

        /// <summary>
        /// Creates the controller for the requested type. The steps are: reject UNDEFINED, record
        /// the type, create the controller with HostApplication.BoardMaster, switch it to
        /// asynchronous processing, set invariant culture on the calling thread, then hook
        /// process-wide exception handlers. InitClient should follow before the machine is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result CreatePritalioObject(PritalioTypes theType)
        {
            // UNDEFINED is refused with E_PARAMETER before anything changes, so the static type
            // and m_Pritalio keep their previous values.
            if (theType != PritalioTypes.UNDEFINED)
            {
                // The type is stored before the creation attempt. GetType reports the new type
                // even if the creation below fails.
                m_PritalioType = theType;
            }
            else
            {
                return Result.E_PARAMETER;
            }

            try
            {
                // The out parameter writes straight into m_Pritalio, so the field holds whatever
                // the factory assigned, whatever result code comes back.
                Result creationResult = PritalioController.CreatePritalioController(m_PritalioType, out this.m_Pritalio, HostApplication.BoardMaster);

                // A SUCCESS result with a null controller is turned into E_CONNECTIONMADE. Any
                // non-success code from the factory is returned unchanged, and in both cases the
                // steps below are skipped.
                if (this.m_Pritalio == null || creationResult != Result.SUCCESS)
                {
                    if (creationResult == Result.SUCCESS)
                    {
                        creationResult = Result.E_CONNECTIONMADE;
                    }
                    return creationResult;
                }
                // Asynchronous processing is the mode every newly created controller starts in.
                // SetProcessingMode can change it later.
                this.m_Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;
                // Only the thread calling CreatePritalioObject gets invariant culture. Number
                // formatting and parsing on that thread then use '.' as the decimal separator,
                // whatever the Windows locale. Other threads keep their own culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            }
            catch (Exception)
            {
                // Any exception during creation becomes E_FAIL, and the exception handlers below
                // are then not registered.
                return Result.E_FAIL;
            }
            try
            {
                // Both handlers are static and show a top-most message box through ShowException.
                // ThreadException covers unhandled exceptions on Windows Forms UI threads.
                // UnhandledException covers every other thread in the AppDomain.
                Application.ThreadException += Application_ThreadException;
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            }
            catch (Exception)
            { }
            // Errors while hooking the handlers are swallowed, so a successfully created
            // controller always yields SUCCESS here.
            return Result.SUCCESS;
        }


        /// <summary>
        /// Builds and shows the text for an unhandled exception. The text contains a translated
        /// header, then "type: calling method: An exception of type ... occured.", then the
        /// exception's own message and any inner message, then a stack trace. The exception's own
        /// trace is used if it has one, otherwise the trace captured here. The box title is also
        /// looked up through TranslationController.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowException(Exception theException)
        {
            string theMessage = GALDELIO.Core.Utility.TranslationController.tr("MSG_UNHANDLED_EXCEPTION", new EventsAndMessages(null)) + Environment.NewLine;
            string methodName = String.Empty;
            string stackTraceString = String.Empty;
            System.Diagnostics.StackTrace trace = null;
            try
            {
                trace = new System.Diagnostics.StackTrace();
                // Frame 0 is ShowException and frame 1 the static handler that called it. Frame 2
                // is therefore the method that invoked that handler, and its name fills the middle
                // field of the message. With two or fewer frames the name stays empty.
                if (trace.FrameCount > 2)
                {
                    methodName = trace.GetFrame(2).GetMethod().Name;
                }
            }
            catch(Exception ex)
            {
                // If capturing the stack fails, a note and the failure's message are appended, and
                // the method still goes on to build and show the box.
                theMessage += "Unable to get Stack Trace.";
                if (ex != null)
                {
                    theMessage += ex.Message;
                }
            }

            if (!String.IsNullOrEmpty(theException.StackTrace))
            {
                // The exception's own trace shows where it was thrown, so it is preferred. The
                // trace captured here only shows the handler path and is the fallback.
                stackTraceString = theException.StackTrace;
            }
            else if (trace != null)
            {
                stackTraceString = trace.ToString();
            }

            string infoSource = "Unknown";
            if (theException != null)
            {
                infoSource = theException.GetType().ToString();
            }
            // For a System.InvalidOperationException raised while methodName is "Run", this
            // appends "System.InvalidOperationException: Run: An exception of type
            // System.InvalidOperationException occured.".
            theMessage += String.Format("{0}: {1}: {2}", infoSource, methodName, String.Format("An exception of type {0} occured.", infoSource));

            if (infoSource != null && theException != null)
            {
                theMessage += Environment.NewLine + Environment.NewLine + String.Format("Exception message: {0}", theException.Message);

                if (theException.InnerException!=null)
                {
                    // Only the first level of inner exception is reported. Deeper nested
                    // exceptions are not walked.
                    theMessage += Environment.NewLine + String.Format("Inner Exception message: {0}", theException.InnerException.Message);
                }
            }
            theMessage += Environment.NewLine + stackTraceString;

            // TopMostMessage is called with OK and the error icon. ShowException returns only
            // after the user has closed the box.
            UIHelper.TopMostMessage(theMessage, GALDELIO.Core.Utility.TranslationController.tr("FRM_UNHANDLED_EXCEPTION", new EventsAndMessages(null)),
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Error);
        }

        /// <summary>
        /// ExceptionObject is typed object, and a thrown value that is not an Exception leaves the
        /// 'as' cast null. In that case, and when the args are null, null is passed on to
        /// ShowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = null;
            if (e != null)
            {
                exception = e.ExceptionObject as Exception;
            }
            ShowException(exception);
        }

        /// <summary>
        /// Takes the exception from the Windows Forms args, or null when the args are null, and
        /// passes it to ShowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Exception exception = null;
            if (e != null)
            {
                exception = e.Exception;
            }
            ShowException(exception);
        }

        /// <summary>
        /// Calls the full overload with -1 as the parent handle, which skips the window lookup so a
        /// hidden Form becomes the parent, and with an empty config path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result InitClient()
        {
            // String.Empty goes unchanged to the controller's InitClient. How an empty config path
            // is treated depends on the controller.
            return this.InitClient(-1, String.Empty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result InitClient(int theParentHandle, string theConfigPath)
        {
            // Works on m_Pritalio, so CreatePritalioObject must have succeeded first. Otherwise
            // initSpecifiedClient returns E_CONNECTIONMADE.
            return this.initSpecifiedClient(theParentHandle, theConfigPath, this.m_Pritalio);
        }

        /// <summary>
        /// Shared by InitClient and TryConnectDevices, so it works on the controller passed in
        /// rather than always on m_Pritalio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result initSpecifiedClient(int theParentHandle, string theConfigPath, PritalioController theController)
        {
            // Returns E_CONNECTIONMADE for a null controller before any window is created.
            Result initResult = Result.E_CONNECTIONMADE;
            if (theController == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            IWin32Window parent = null;
            // A negative handle skips the lookup. A handle for which NativeWindowHelper finds no
            // window also leaves parent null, which leads to the hidden-form fallback below.
            if (theParentHandle >= 0)
            {
                NativeWindow nativeParent;
                bool doesWindowExistForHandle = NativeWindowHelper.GetWindowFromHandle(theParentHandle, out nativeParent);
                if (doesWindowExistForHandle && nativeParent != null)
                {
                    parent = nativeParent;
                }
            }

            // The controller's InitClient always gets a non-null owner. When the host supplies no
            // usable window, a new Form that is never shown takes its place.
            if (parent == null)
            {
                parent = new Form();
                ((Form)parent).Visible = false;
            }

            try
            {
                // The controller is initialised before its events are subscribed. If InitClient
                // returns a failure code, the subscription still happens. Only an exception skips
                // connectToEvents and yields E_FAIL.
                initResult = theController.InitClient(parent, theConfigPath, null);

                this.connectToEvents(theController);
            }
            catch (Exception)
            {
                return Result.E_FAIL;
            }
            // Passes on the controller's own InitClient result.
            return initResult;
        }

        /// <summary>
        /// Forwards ExitClient to the controller. It neither disposes nor clears m_Pritalio, so the
        /// controller can still be reached afterwards. Dispose releases it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ExitClient()
        {
            if (this.m_Pritalio == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.ExitClient();
        }

        /// <summary>
        /// theVersion is a ref for COM but is passed to the controller as out, so its incoming
        /// value is never read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetVersion(SubVersion theSubVersion, ref string theVersion)
        {
            if (this.m_Pritalio != null)
            {
                return this.m_Pritalio.GetVersion(theSubVersion, out theVersion);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Forwards the motion I/O configuration call to the controller and returns its result
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetMotionIOConfig()
        {
            if (this.m_Pritalio == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.SetMotionIOConfig();
        }

        /// <summary>
        /// Forwards to the controller's Startup object and returns what StartUp reports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Startup()
        {
            if (this.m_Pritalio == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.Startup.StartUp();
        }
        /// <summary>
        /// When no controller exists this returns E_CONNECTION, not the E_CONNECTIONMADE most
        /// methods use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ConnectDevice()
        {
            if (this.m_Pritalio != null)
            {
                Result resultOfConnection = this.m_Pritalio.Connection.ConnectDevice();
                return resultOfConnection;
            }
            else
            {
                return Result.E_CONNECTION;
            }
        }

        /// <summary>
        /// With no controller there is nothing to disconnect, so the call reports SUCCESS rather
        /// than an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result DisconnectDevice()
        {
            if (this.m_Pritalio != null)
            {
                return this.m_Pritalio.Connection.DisconnectDevice();
            }
            return Result.SUCCESS;
        }

        /// <summary>
        /// This method and the settings accessors that follow need both the controller and its
        /// PritalioSettings. Without them they return E_CONNECTIONMADE. An exception while the
        /// property is accessed becomes E_FAIL, and the ref value may then be left as the caller
        /// passed it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetCurrentConnectionType(ref ConnectionType theConnectionType)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    theConnectionType = this.m_Pritalio.PritalioSettings.TypeOfConnection;
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Requires PritalioSettings even though only the controller's ShowSettings is called. An
        /// exception from the dialog becomes E_FAIL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ShowSettings()
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    this.m_Pritalio.ShowSettings();
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Returns whatever SaveSettings on the settings object reports. Only an exception is
        /// replaced by E_FAIL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SaveSettings()
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    result = this.m_Pritalio.PritalioSettings.SaveSettings();
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Open and Closed call the clamp. Any other ToolClampState value leaves the clamp alone
        /// and returns the preset E_PARAMETER. TryClampAction behaves differently: it treats every
        /// value other than Open as Close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetClampState(ToolClampState theState)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Clamp == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            Result res = Result.E_PARAMETER;
            switch (theState)
            {
                case ToolClampState.Open:
                    res = this.m_Pritalio.Clamp.Open();
                    break;

                case ToolClampState.Closed:
                    res = this.m_Pritalio.Clamp.Close();
                    break;

                default:
                    break;
            }
            return res;
        }

        /// <summary>
        /// Needs the Movement object. The axis value goes through unchanged, and the movement
        /// result comes back as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveAxisToReference(Axis theAxis)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Movement != null)
            {
                return this.m_Pritalio.Movement.MoveAxisToReference(theAxis);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// theAxis is cast straight to Axis with no range check. theIsOff treats 0 as false and any
        /// other value as true, so for example 2 switches the soft frame off just as 1 does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ControlSoftFrame(short theAxis, short theIsOff)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.AxisRanges != null)
            {
                Axis axisValue = (Axis)theAxis;
                return this.m_Pritalio.AxisRanges.ControlSoftFrame(axisValue, theIsOff == 0 ? false : true);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The ref description is passed to the controller as out, so the caller's incoming text is
        /// discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetErrorDescription(int theErrorCode, ref string theDescription)
        {
            if (this.m_Pritalio != null)
            {
                return this.m_Pritalio.GetErrorDescription(theErrorCode, out theDescription);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Always aborts with AbortReason.AbortByUser. The COM caller cannot give another reason.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result AbortExecution()
        {
            if (this.m_Pritalio != null)
            {
                return this.m_Pritalio.AbortExecution(AbortReason.AbortByUser);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// With no controller or no MotionIO this reports state 0 with SUCCESS, not an error code.
        /// A caller polling before creation therefore just sees state 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetConnectionState(ref short theState)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.MotionIO == null)
            {
                theState = 0;  
                return Result.SUCCESS;
            }

            try
            {
                int value = this.m_Pritalio.MotionIO.GetConnectionState(ref theState);
                // The raw int from MotionIO is converted by
                // MotionIOConstants.ConvertMotionIOReturnValue, not by the sign test other
                // MotionIO wrappers here use.
                return MotionIOConstants.ConvertMotionIOReturnValue(value);
            }
            catch (Exception)
            {
                // On an exception, state 0 and E_FAIL are returned together, so callers get a
                // defined state even on failure.
                theState = 0;
                return Result.E_FAIL;
            }
        }

        /// <summary>
        /// Sends a raw script command through MotionIO. Only a return equal to the integer value of
        /// Result.SUCCESS counts as success. Every other value, positive ones included, becomes
        /// E_CONNECTION. That is stricter than the non-negative test used by the other MotionIO
        /// wrappers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result PutScriptCommand(string theCommand)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.MotionIO != null)
            {
                int retVal = this.m_Pritalio.MotionIO.PutScriptCommand(theCommand);
                if (retVal != (int)Result.SUCCESS)
                {
                    return Result.E_CONNECTION;
                }
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// theTimeout_ms goes to MotionIO unchanged. A negative return becomes E_CONNECTIONMADE,
        /// and zero or any positive value becomes SUCCESS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result WaitExecutionFinished(int theTimeout_ms)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.MotionIO != null)
            {
                Int32 retVal = this.m_Pritalio.MotionIO.WaitExecutionFinished(theTimeout_ms);
                if (retVal < 0)
                {
                    return Result.E_CONNECTIONMADE;
                }
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The port value comes back through the controller's out parameter. The branch below
        /// returns the controller's result as is, so SUCCESS and failure codes both go straight
        /// through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetIOPort(UInt32 thePortId, ref int thePortValue)
        {
            if (this.m_Pritalio != null)
            {
                Result value = this.m_Pritalio.GetIOPort(thePortId, out thePortValue);
                if (value != Result.SUCCESS)
                {
                    return value;
                }
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Writes a port value through the controller and returns its result unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetIOPort(UInt32 thePortId, int thePortValue)
        {
            if (this.m_Pritalio != null)
            {
                return this.m_Pritalio.SetIOPort(thePortId, thePortValue);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Fills theString from MotionIO. Zero or more is SUCCESS, and a negative return is
        /// E_CONNECTIONMADE.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetScriptResponse(ref string theString)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.MotionIO != null)
            {
                Int32 retVal = this.m_Pritalio.MotionIO.GetScriptResponse(ref theString);
                if (retVal >= 0)
                {
                    return Result.SUCCESS;
                }
                else
                {
                    return Result.E_CONNECTIONMADE;
                }
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The position is stored in one of two settings slots, chosen by IsVacuumTableMounted at
        /// the time of the call. After SetVacuumTableMounted changes the flag, the same call writes
        /// the other slot. Nothing is pushed to the machine here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetHomePosition(double theX, double theY, double theZ)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    if (this.m_Pritalio.PritalioSettings.IsVacuumTableMounted == true)
                        this.m_Pritalio.PritalioSettings.HomePosition_WithVacuumTable_mm = new Point3D(theX, theY, theZ);
                    else
                        this.m_Pritalio.PritalioSettings.HomePosition_NoVacuumTable_mm = new Point3D(theX, theY, theZ);
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Stores the pause position in settings only, with no synchronisation call. Exceptions
        /// become E_FAIL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetPausePosition(double theX, double theY, double theZ)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    this.m_Pritalio.PritalioSettings.PausePosition_mm = new Point3D(theX, theY, theZ);
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Reads the controller's MirroringAxis directly. Only a missing controller is checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetMirroringAxis(ref MirroringAxisType theType)
        {
            if (this.m_Pritalio == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            theType = this.m_Pritalio.MirroringAxis;
            return Result.SUCCESS;
        }

        /// <summary>
        /// Reads through HomePosition_mm, which settings resolves itself. On failure, and when no
        /// controller exists, all three outputs are set to zero so the caller never keeps its input
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetHomePosition(ref double theX, ref double theY, ref double theZ)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    theX = this.m_Pritalio.PritalioSettings.HomePosition_mm.X;
                    theY = this.m_Pritalio.PritalioSettings.HomePosition_mm.Y;
                    theZ = this.m_Pritalio.PritalioSettings.HomePosition_mm.Z;
                    result = Result.SUCCESS;
                }
                catch
                {
                    theX = 0d;
                    theY = 0d;
                    theZ = 0d;
                    result = Result.E_FAIL;
                }
            }
            else
            {
                theX = 0d;
                theY = 0d;
                theZ = 0d;

                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Unlike GetHomePosition, failure leaves the three ref values as the caller passed them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetPausePosition(ref double theX, ref double theY, ref double theZ)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    theX = this.m_Pritalio.PritalioSettings.PausePosition_mm.X;
                    theY = this.m_Pritalio.PritalioSettings.PausePosition_mm.Y;
                    theZ = this.m_Pritalio.PritalioSettings.PausePosition_mm.Z;
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Stores the init string in settings only. It is not sent to the machine here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetInitString(string theInitString)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    this.m_Pritalio.PritalioSettings.InitString = theInitString;
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Returns the init string held in settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetInitString(ref string theInitString)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    theInitString = this.m_Pritalio.PritalioSettings.InitString;
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// All three values are read from settings, not from the machine. They are copied in the
        /// order rotation, XY speed, Z speed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetSpeedAndMaxRotation(ref double theJumpSpeedXY_mm_s, ref double theJumpSpeedZ_mm_s, ref long theMaxRotation_rpm)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    theMaxRotation_rpm = this.m_Pritalio.PritalioSettings.MaxRotation_rpm;
                    theJumpSpeedXY_mm_s = this.m_Pritalio.PritalioSettings.JumpSpeedXY_mm_s;
                    theJumpSpeedZ_mm_s = this.m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s;
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// The values are applied in a fixed order: rotation and XY speed are stored, XY is
        /// synchronised, then Z is stored and synchronised. If the XY synchronisation fails, that
        /// code is returned and Z is not touched, but the stored rotation and XY speed stay
        /// changed. For example, XY 40 and Z 10 with an XY failure leave Z at its old value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetSpeedAndMaxRotation(double theJumpSpeedXY_mm_s, double theJumpSpeedZ_mm_s, long theMaxRotation_rpm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    this.m_Pritalio.PritalioSettings.MaxRotation_rpm = theMaxRotation_rpm;
                    this.m_Pritalio.PritalioSettings.JumpSpeedXY_mm_s = theJumpSpeedXY_mm_s;

                    // setJumpSpeedXY reads the value just stored in settings, so the store has to
                    // come before this call.
                    Result res = SettingSynchronization.setJumpSpeedXY(this.m_Pritalio, this.m_Pritalio.PritalioSettings);

                    if (res != Result.SUCCESS)
                    {
                        return res;
                    }

                    this.m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s = theJumpSpeedZ_mm_s;

                    // The Z synchronisation likewise reads the JumpSpeedZ_mm_s value written on
                    // the line above.
                    res = SettingSynchronization.setZSpeedValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                    if (res != Result.SUCCESS)
                    {
                        return res;
                    }
                    return Result.SUCCESS;
                }
                catch
                {
                    return Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
        }

        /// <summary>
        /// With no controller or settings this returns E_SETUP, where the neighbouring accessors
        /// use E_CONNECTIONMADE.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetConnectionString(ref string theConnectionString)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    theConnectionString = this.m_Pritalio.PritalioSettings.ConnectionString;
                    result = Result.SUCCESS;
                }
                catch (Exception)
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_SETUP;
            }
            return result;
        }

        /// <summary>
        /// A port ID is only stored for ConnectionType.COM. For any other type, theConnectionPortID
        /// is not used and the stored port stays as it was. The connection type itself is always
        /// written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetConnection(ConnectionType theConnectonType, int theConnectionPortID)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    switch (theConnectonType)
                    {
                        case ConnectionType.COM:
                            this.m_Pritalio.PritalioSettings.ConnectionPortID = theConnectionPortID;
                            break;

                        default:
                            break;
                    }
                    this.m_Pritalio.PritalioSettings.TypeOfConnection = theConnectonType;

                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Reads ScaledResolution_mm three times, once for each axis.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetAxisResolution(ref double theX_mm, ref double theY_mm, ref double theZ_mm)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    theX_mm = this.m_Pritalio.PritalioSettings.ScaledResolution_mm.X;
                    theY_mm = this.m_Pritalio.PritalioSettings.ScaledResolution_mm.Y;
                    theZ_mm = this.m_Pritalio.PritalioSettings.ScaledResolution_mm.Z;
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// The new resolution is stored first, because setScaledResolution reads it from settings.
        /// Its result is then returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetAxisResolution(double theX_mm, double theY_mm, double theZ_mm)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    this.m_Pritalio.PritalioSettings.ScaledResolution_mm = new Point3D(theX_mm, theY_mm, theZ_mm);
                    result = SettingSynchronization.setScaledResolution(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                }
                catch (Exception)
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Rect3D takes the bounds in the order X min, X max, Y min, Y max, Z min, Z max. This
        /// setter has no try/catch, so an exception reaches the COM caller as a failed HRESULT
        /// instead of E_FAIL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetSoftFrame(double theXmin_mm, double theXMax_mm, double theYMin_mm, double theYMax_mm, double theZMin_mm, double theZMax_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                this.m_Pritalio.PritalioSettings.SoftFrame_mm = new Rect3D(theXmin_mm, theXMax_mm, theYMin_mm, theYMax_mm, theZMin_mm, theZMax_mm);
                // Returns the synchronisation result. The new frame stays stored in settings even
                // when that result is a failure.
                return SettingSynchronization.setSoftFrame(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Works like SetSpeedAndMaxRotation. XY is stored and synchronised before Z. If XY fails,
        /// the function returns early with Z unchanged and XY already stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetAxisAccelerations(double theAccelerationXY_m_s_s, double theAccelerationZ_m_s_s)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    this.m_Pritalio.PritalioSettings.AxisAccelerationXY_m_s = theAccelerationXY_m_s_s;

                    Result res = SettingSynchronization.setAxisAccelerationsXY_m_s(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                    if (res != Result.SUCCESS)
                    {
                        return res;
                    }

                    this.m_Pritalio.PritalioSettings.AxisAccelerationZ_m_s = theAccelerationZ_m_s_s;

                    res = SettingSynchronization.setAxisAccelerationZ_m_s(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                    if (res != Result.SUCCESS)
                    {
                        return res;
                    }
                    return Result.SUCCESS;
                }
                catch
                {
                    return Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
        }

        /// <summary>
        /// Returns the two accelerations held in settings, not values read from the machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetAxisAccelerations(ref double theAccelerationXY_m_s_s, ref double theAccelerationZ_m_s_s)
        {
            Result result;
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                try
                {
                    theAccelerationXY_m_s_s = this.m_Pritalio.PritalioSettings.AxisAccelerationXY_m_s;
                    theAccelerationZ_m_s_s = this.m_Pritalio.PritalioSettings.AxisAccelerationZ_m_s;
                    result = Result.SUCCESS;
                }
                catch
                {
                    result = Result.E_FAIL;
                }
            }
            else
            {
                return Result.E_CONNECTIONMADE;
            }
            return result;
        }

        /// <summary>
        /// Relative XY move through Movement. The result comes back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveRel(double theX, double theY)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Movement == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.Movement.MoveRel(theX, theY);
        }

        /// <summary>
        /// The ref values serve as input and output. They are packed into a Point3D, passed by ref,
        /// and copied back whatever the returned code. Without AxisRanges the refs stay as passed
        /// and E_CONNECTIONMADE is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetHardClipLimits(ref double aX, ref double aY, ref double aZ)
        {
            Result funcResult = Result.E_CONNECTIONMADE;
            if (this.m_Pritalio != null && this.m_Pritalio.AxisRanges != null)
            {
                Point3D limit = new Point3D(aX, aY, aZ);
                funcResult = this.m_Pritalio.AxisRanges.GetHardClipLimits(ref limit);
                aX = limit.X;
                aY = limit.Y;
                aZ = limit.Z;
            }
            return funcResult;
        }

        /// <summary>
        /// The rotation value goes to SpindleMotor unchanged. Without a controller or spindle, the
        /// preset E_CONNECTIONMADE is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetSpindelMotor(long theRotation)
        {
            Result result = Result.E_CONNECTIONMADE;
            if (this.m_Pritalio != null && this.m_Pritalio.SpindleMotor != null)
            {
                result = this.m_Pritalio.SpindleMotor.SetRotation(theRotation);
            }
            return result;
        }

        /// <summary>
        /// Asks the pen for its expected state. If the pen answers E_NOT_SUPPORTED, the method
        /// falls back to the ExpectedState property and treats that as SUCCESS. UP maps to 0 and
        /// every other state to 1. Any other failure leaves thePenState as passed and returns that
        /// failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetPenState(ref short thePenState)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Pen != null)
            {
                // DOWN is only an initial value. It matters if GetExpectedPenState returns SUCCESS
                // without setting the ref.
                PenState expectedState = PenState.DOWN;
                Result expectedResult = m_Pritalio.Pen.GetExpectedPenState(ref expectedState);
                if(expectedResult == Result.E_NOT_SUPPORTED)
                {
                    expectedState = this.m_Pritalio.Pen.ExpectedState;
                    expectedResult = Result.SUCCESS;
                }
                if (expectedResult == Result.SUCCESS)
                {
                    if (expectedState == PenState.UP)
                    {
                        thePenState = 0;
                    }
                    else
                    {
                        thePenState = 1;
                    }
                }
                return (expectedResult);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Only 1 means DOWN. 0, 2, -1 and every other value mean UP. This matches the 0/1 mapping
        /// of GetPenState.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetPenState(short thePenState)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Pen != null)
            {
                PenState wantedState;
                if (thePenState == 1)
                {
                    wantedState = PenState.DOWN;
                }
                else
                {
                    wantedState = PenState.UP;
                }
                return this.m_Pritalio.Pen.SetPenState(wantedState);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Uses the same 1 means DOWN rule as SetPenState, but passes
        /// ForceType.ForceAndSwitchAirCushion to the pen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ForcePenState(short thePenState)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Pen != null)
            {
                if (thePenState == 1)
                {
                    return this.m_Pritalio.Pen.SetPenState(PenState.DOWN, Pen.ForceType.ForceAndSwitchAirCushion);
                }
                else
                {
                    return this.m_Pritalio.Pen.SetPenState(PenState.UP, Pen.ForceType.ForceAndSwitchAirCushion);
                }
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Absolute XY move through Movement. Z has its own methods, which go through the ZAxis
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveAbs(double theX, double theY)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Movement == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.Movement.MoveAbs(theX, theY);
        }

        /// <summary>
        /// Absolute Z move. It is guarded by ZAxis, not Movement, so it works even when Movement is
        /// missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveAbsZ(double theZ)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.ZAxis == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.ZAxis.MoveAbsZ(theZ);
        }

        /// <summary>
        /// Relative Z move through ZAxis.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveRelZ(double theZ)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.ZAxis == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.ZAxis.MoveRelZ(theZ);
        }

        /// <summary>
        /// Moves to the home position resolved by Movement. The value set through SetHomePosition
        /// is stored in settings, and whether MoveToHome uses it depends on Movement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveToHomePos()
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Movement == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.Movement.MoveToHome();
        }

        /// <summary>
        /// Moves to the pause position through Movement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveToPausePos()
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Movement == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.Movement.MoveToPause();
        }

        /// <summary>
        /// Forwards to the controller's Startup object to put the machine into the state for
        /// switching off.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result EnterSafeStateForSwitchingOff()
        {
            if (this.m_Pritalio != null)
            {
                return this.m_Pritalio.Startup.EnterSafeStateForSwitchingOff();
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The four coordinates are packed into start and end Point2D objects for Milling.MillLine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MillLine(double theXStart, double theYStart, double theXEnd, double theYEnd)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Milling == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            return this.m_Pritalio.Milling.MillLine(new Point2D(theXStart, theYStart), new Point2D(theXEnd, theYEnd));
        }

        /// <summary>
        /// Exceptions from the arc move become E_FAIL. The angle is in radians, as the parameter
        /// name states.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveArcAbsolute(double theX, double theY, double theAngle_rad)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Movement == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            try
            {
                return this.m_Pritalio.Movement.MoveArcAbsolute(theX, theY, theAngle_rad);
            }
            catch
            {
                return Result.E_FAIL;
            }
        }

        /// <summary>
        /// Same as MoveArcAbsolute, with the target given relative to the current position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveArcRelative(double theX, double theY, double theAngle_rad)
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Movement == null)
            {
                return Result.E_CONNECTIONMADE;
            }

            try
            {
                return this.m_Pritalio.Movement.MoveArcRelative(theX, theY, theAngle_rad);
            }
            catch
            {
                return Result.E_FAIL;
            }
        }

        /// <summary>
        /// The buffer specifier goes to MotionIO unchanged. A negative return becomes
        /// E_CONNECTIONMADE.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetBufferFillSize(int theBufferSpecification, ref int theFillSize)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.MotionIO != null)
            {
                Int32 fillResult = this.m_Pritalio.MotionIO.GetBufferFillSize(theBufferSpecification, ref theFillSize);
                if (fillResult >= 0)
                {
                    return Result.SUCCESS;
                }
                else
                {
                    return Result.E_CONNECTIONMADE;
                }
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Needs at least four stored times, and any beyond the fourth are ignored. With fewer, the
        /// refs stay as passed and E_CONNECTIONMADE is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetMillingTimes(ref double theTm1_ms, ref double theTm2_ms, ref double theTm3_ms, ref double theTm4_ms)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                double[] times = this.m_Pritalio.PritalioSettings.MillingTimes;
                if (times.Length >= 4)
                {
                    theTm1_ms = times[0];
                    theTm2_ms = times[1];
                    theTm3_ms = times[2];
                    theTm4_ms = times[3];
                    return Result.SUCCESS;
                }
                return Result.E_CONNECTIONMADE;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Success is judged by reading the times back after setMillingTimes. Each stored value
        /// must be within 0.001 ms of the request. For example, 12.0 read back as 12.0005 passes,
        /// but 12.002 fails with E_CONNECTIONMADE. A stored array shorter than four entries also
        /// gives E_CONNECTIONMADE.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetMillingTimes(double theTm1_ms, double theTm2_ms, double theTm3_ms, double theTm4_ms)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                this.m_Pritalio.PritalioSettings.MillingTimes = new double[] { theTm1_ms, theTm2_ms, theTm3_ms, theTm4_ms };
                // Runs after the new array is stored, because the synchronisation reads
                // MillingTimes from settings.
                SettingSynchronization.setMillingTimes(this.m_Pritalio, this.m_Pritalio.PritalioSettings);

                double[] times = this.m_Pritalio.PritalioSettings.MillingTimes;
                if (times.Length >= 4)
                {
                    bool isEqual = (Math.Abs(theTm1_ms - times[0]) <= 0.001) && (Math.Abs(theTm2_ms - times[1]) <= 0.001) &&
                                   (Math.Abs(theTm3_ms - times[2]) <= 0.001) && (Math.Abs(theTm4_ms - times[3]) <= 0.001);
                    if (isEqual == true)
                    {
                        return Result.SUCCESS;
                    }
                    return Result.E_CONNECTIONMADE;
                }
                return Result.E_CONNECTIONMADE;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Same four-value read as GetMillingTimes, applied to the drilling times.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetDrillingTimes(ref double theTd1_ms, ref double theTd2_ms, ref double theTd3_ms, ref double theTd4_ms)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                double[] times = this.m_Pritalio.PritalioSettings.DrillingTimes;
                if (times.Length >= 4)
                {
                    theTd1_ms = times[0];
                    theTd2_ms = times[1];
                    theTd3_ms = times[2];
                    theTd4_ms = times[3];
                    return Result.SUCCESS;
                }
                return Result.E_CONNECTIONMADE;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Same store, synchronise and read-back check as SetMillingTimes, with the same 0.001 ms
        /// tolerance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetDrillingTimes(double theTd1_ms, double theTd2_ms, double theTd3_ms, double theTd4_ms)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                this.m_Pritalio.PritalioSettings.DrillingTimes = new double[] { theTd1_ms, theTd2_ms, theTd3_ms, theTd4_ms };
                SettingSynchronization.setDrillingTimes(this.m_Pritalio, this.m_Pritalio.PritalioSettings);

                double[] times = this.m_Pritalio.PritalioSettings.DrillingTimes;
                if (times.Length >= 4)
                {
                    bool isEqual = (Math.Abs(theTd1_ms - times[0]) <= 0.001) && (Math.Abs(theTd2_ms - times[1]) <= 0.001) &&
                                   (Math.Abs(theTd3_ms - times[2]) <= 0.001) && (Math.Abs(theTd4_ms - times[3]) <= 0.001);
                    if (isEqual == true)
                    {
                        return Result.SUCCESS;
                    }
                    return Result.E_CONNECTIONMADE;
                }
                return Result.E_CONNECTIONMADE;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Unlike SetClampState, any value other than Open closes the clamp, so an undefined state
        /// never returns E_PARAMETER.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result TryClampAction(ToolClampState theWantedState)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Clamp != null))
            {
                if (theWantedState == ToolClampState.Open)
                {
                    return this.m_Pritalio.Clamp.Open();
                }
                else
                {
                    return (this.m_Pritalio.Clamp.Close());
                }
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// A negative MotionIO return and a missing MotionIO both end in E_CONNECTIONMADE. The ref
        /// is only meaningful after SUCCESS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetCommandFilterState(ref short theState)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.MotionIO != null)
            {
                Int32 retVal = this.m_Pritalio.MotionIO.GetCommandFilterState(ref theState);
                if (retVal >= 0)
                {
                    return Result.SUCCESS;
                }
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The short state goes to MotionIO unchanged. Zero or above is SUCCESS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetCommandFilterState(short theState)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.MotionIO != null)
            {
                Int32 retVal = this.m_Pritalio.MotionIO.SetCommandFilterState(theState);
                if (retVal >= 0)
                {
                    return Result.SUCCESS;
                }
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Passes the error code to the controller's ClearError and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ClearError(int theErrorCode)
        {
            if (this.m_Pritalio != null)
            {
                return this.m_Pritalio.ClearError(theErrorCode);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// theAxis goes to MotionIO as a short. A non-negative return is SUCCESS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result StartAxisProcesses(short theAxis)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.MotionIO != null)
            {
                Int32 retVal = this.m_Pritalio.MotionIO.StartAxisProcesses(theAxis);
                if (retVal >= 0)
                {
                    return Result.SUCCESS;
                }
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Sets the status light through the StatusLight object. Without it, E_CONNECTIONMADE is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetStatusLightColor(StatusLightColor theColor)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.StatusLight != null)
            {
                return this.m_Pritalio.StatusLight.SetLight(theColor);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The colour comes back through the ref, together with the light's own result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetStatusLightColor(ref StatusLightColor theColor)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.StatusLight != null)
            {
                return this.m_Pritalio.StatusLight.GetStatusLightColor(ref theColor);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Switches the vacuum cleaner to the requested ExhaustState and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetVacuumStatus(ExhaustState theWantedState)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.VacuumCleaner != null)
            {
                return this.m_Pritalio.VacuumCleaner.SetVacuumStatus(theWantedState);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Forwards to the vacuum cleaner's ForceSwitchOff and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Vacuum_ForceSwitchOff()
        {
            if (this.m_Pritalio!=null && this.m_Pritalio.VacuumCleaner != null)
            {
                return this.m_Pritalio.VacuumCleaner.ForceSwitchOff();
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Read from settings, not from the vacuum cleaner object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Vacuum_GetSoftSwitchOffTime(ref double theSoftSwitchOffTime_s)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                theSoftSwitchOffTime_s = this.m_Pritalio.PritalioSettings.VacuumTable_SoftSwitchOffTime_s;
                return Result.SUCCESS;
            }
            return  Result.E_CONNECTIONMADE;
        }
        
        /// <summary>
        /// Stored in settings only. No synchronisation call is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Vacuum_SetSoftSwitchOffTime(double theSoftSwitchOffTime_s)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                this.m_Pritalio.PritalioSettings.VacuumTable_SoftSwitchOffTime_s = theSoftSwitchOffTime_s;
                return Result.SUCCESS;
            }
            return  Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Passes the ref through to the vacuum cleaner and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetVacuumStatus(ref ExhaustState theState)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.VacuumCleaner != null)
            {
                return this.m_Pritalio.VacuumCleaner.GetVacuumStatus(ref theState);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Reads the current and maximum vacuum times straight from the vacuum cleaner object.
        /// Always SUCCESS once the object exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetVacuumTime(ref double theCurrentValue, ref double theMaxVacuumTime)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.VacuumCleaner != null)
            {
                theCurrentValue = this.m_Pritalio.VacuumCleaner.CurrentVacuumTime_s;
                theMaxVacuumTime = this.m_Pritalio.VacuumCleaner.MaxVacuumTime_s;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Overwrites both counters on the vacuum cleaner object directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetVacuumTime(int theCurrentValue, int theMaxVacuumTime)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.VacuumCleaner != null)
            {
                this.m_Pritalio.VacuumCleaner.CurrentVacuumTime_s = theCurrentValue;
                this.m_Pritalio.VacuumCleaner.MaxVacuumTime_s = theMaxVacuumTime;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Hours are the whole total hours, so days are folded in, while minutes and seconds are
        /// the 0 to 59 components. For example, 1 day 2 h 3 min 4 s gives 26, 3 and 4. Math.Max
        /// clamps negative parts to 0 before the unsigned cast, so -1 h 30 min gives 0, 0 and 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetMachineOperatingTime(ref UInt32 theHours_h, ref UInt32 theMinutes_min, ref UInt32 theSeconds_sec)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.LifeTimeCounter != null)
            {
                System.TimeSpan operatingTime;
                // The counter's result is returned after the conversion, so the outputs come from
                // whatever span it produced, even when that result is a failure.
                var res = this.m_Pritalio.LifeTimeCounter.GetMachineOperatingTime(out operatingTime);
                theHours_h = (UInt32)Math.Max((long)operatingTime.TotalHours, 0);
                theMinutes_min = (UInt32)Math.Max(operatingTime.Minutes, 0);
                theSeconds_sec = (UInt32)Math.Max(operatingTime.Seconds, 0);
                return res;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Stores the id on the controller's transaction state and marks the current transaction as
        /// coming from the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetTransactionId(UInt32 theTransactionId)
        {
            if (this.m_Pritalio != null)
            {
                this.m_Pritalio.Transactions.CurrentTransactionId = theTransactionId;
                this.m_Pritalio.Transactions.CurrentTransactionData.Operation = TransactionOperations.FromApplication;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// A negative MotionIO return becomes E_VER here, not the connection error used by the
        /// other MotionIO wrappers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetVersionFromMotionIO(int theSubVersion, ref string theVersion)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.MotionIO != null)
            {
                Int32 retVal = this.m_Pritalio.MotionIO.GetVersion(theSubVersion, ref theVersion);
                if (retVal >= 0)
                {
                    return Result.SUCCESS;
                }
                return Result.E_VER;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The wait time in ms goes to MotionIO.TimeToWait. Zero or above is SUCCESS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetTimeToWait(double theTimeToWait_ms)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.MotionIO != null)
            {
                Int32 retVal = this.m_Pritalio.MotionIO.TimeToWait(theTimeToWait_ms);
                if (retVal >= 0)
                {
                    return Result.SUCCESS;
                }
                return Result.E_CONNECTIONMADE;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Always returns E_NOT_SUPPORTED and leaves the ref untouched. The pen-up and pen-down
        /// velocity pairs below are read and written instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetTrajectoryVelocity(ref double theVelocity_mm_s)
        {
            return Result.E_NOT_SUPPORTED;
        }

        /// <summary>
        /// Always returns E_NOT_SUPPORTED, whatever the velocity and whether or not a controller
        /// exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetTrajectoryVelocity(double theVelocity_mm_s)
        {
            return Result.E_NOT_SUPPORTED;
        }

        /// <summary>
        /// Returns the pen-down trajectory velocity held in settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetTrajectoryVelocityPenDown(ref double theVelocity_mm_s)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                theVelocity_mm_s = this.m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetTrajectoryVelocityPenDown(double theVelocity_mm_s)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                // The value is written to settings first. If the stored value then differs from
                // the request by more than 0.001 mm/s, E_CONNECTION is returned without calling
                // the synchronisation. setTrajectoryVelocityPenDown only runs when the setter
                // stored the requested value.
                this.m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s = theVelocity_mm_s;
                if (Math.Abs(this.m_Pritalio.PritalioSettings.TrajectoryVelocity_PenDown_mm_s - theVelocity_mm_s) > 0.001)
                {
                    return Result.E_CONNECTION;
                }
                return SettingSynchronization.setTrajectoryVelocityPenDown(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Returns the pen-up trajectory velocity held in settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetTrajectoryVelocityPenUp(ref double theVelocity_mm_s)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                theVelocity_mm_s = this.m_Pritalio.PritalioSettings.TrajectoryVelocity_PenUp_mm_s;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Unlike the pen-down setter, the store and any checks are left to the settings object's
        /// SetTrajectoryVelocityPenUp, and its result is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetTrajectoryVelocityPenUp(double theVelocity_mm_s)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                return this.m_Pritalio.PritalioSettings.SetTrajectoryVelocityPenUp(theVelocity_mm_s);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Stores the default drilling rotation in settings only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetDefaultDrillRotation(long theDrillingRotation_rpm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                this.m_Pritalio.PritalioSettings.DefaultMotorRotationDrill_rpm = theDrillingRotation_rpm;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Returns the stored default drilling rotation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetDefaultDrillRotation(ref long theDrillingRotation_rpm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                theDrillingRotation_rpm = this.m_Pritalio.PritalioSettings.DefaultMotorRotationDrill_rpm;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetProcessingMode(ProcessingMode theMode)
        {
            if (this.m_Pritalio != null)
            {
                // This affects all following commands. In ASYNCHRONOUS mode, the default set by
                // CreatePritalioObject, commands return before completion.
                this.m_Pritalio.ProcessingMode = theMode;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Reports the mode currently set on the controller, which is ASYNCHRONOUS unless
        /// SetProcessingMode has changed it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetProcessingMode(ref ProcessingMode theMode)
        {
            if (this.m_Pritalio != null)
            {
                theMode = this.m_Pritalio.ProcessingMode;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The position is read once into a local, so X, Y and Z all come from the same Point3D
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetCurrentPosition(ref double theX, ref double theY, ref double theZ)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Movement.CurrentPosition_mm != null)
            {
                Point3D currentPosition = this.m_Pritalio.Movement.CurrentPosition_mm;
                theX = currentPosition.X;
                theY = currentPosition.Y;
                theZ = currentPosition.Z;

                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;

        }

        /// <summary>
        /// Reads the controller's ApplicationMode property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetApplicationMode(ref ApplicationMode theMode)
        {
            if (this.m_Pritalio != null)
            {
                theMode = this.m_Pritalio.ApplicationMode;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Writes the controller's ApplicationMode property and returns SUCCESS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetApplicationMode(ApplicationMode theMode)
        {
            if (this.m_Pritalio != null)
            {
                this.m_Pritalio.ApplicationMode = theMode;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The bool IsCorrectionActive becomes SwitchState.ON or SwitchState.OFF.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result IsCAACorrectionSwitchedOn(ref SwitchState theCurrentState)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Movement != null))
            {
                if (this.m_Pritalio.Movement.IsCorrectionActive)
                {
                    theCurrentState = SwitchState.ON;
                }
                else
                {
                    theCurrentState = SwitchState.OFF;
                }
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Passes the SwitchState straight to Movement.SwitchCorrection and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetCAACorrection(SwitchState theState)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Movement != null))
            {
                return this.m_Pritalio.Movement.SwitchCorrection(theState);
            }
            return Result.SUCCESS;
        }


        /// <summary>
        /// isAllowed is set from the out bool whatever the result code, with 1 for allowed and 0
        /// otherwise. Callers should check the returned Result as well. With no controller or
        /// Movement, E_SETUP is returned and isAllowed is untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result IsCAACalibrationKeyAllowed(string theKey, ref int isAllowed)
        {
            if ((this.m_Pritalio == null) || (this.m_Pritalio.Movement == null))
            {
                return Result.E_SETUP;
            }

            bool isKeyAllowed;
            Result res = this.m_Pritalio.Movement.IsCAACalibrationKeyAllowed(theKey, out isKeyAllowed);
            if (isKeyAllowed == true)
            {
                isAllowed = 1;
            }
            else
            {
                isAllowed = 0;
            }
            return res;
        }


        /// <summary>
        /// Passes the key to Movement and returns its result. E_SETUP is returned when there is no
        /// controller or Movement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetCAACalibrationKey(string theKey)
        {
            if ((this.m_Pritalio == null) || (this.m_Pritalio.Movement == null))
            {
                return Result.E_SETUP;
            }
            return this.m_Pritalio.Movement.SetCAACalibrationKey(theKey);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetCurrentToolZHub(Double theHub_mm)
        {
            return Result.SUCCESS;
        }


        /// <summary>
        /// Returns the current tool's Z hub held in settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetCurrentToolZHub(ref double theHub_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                theHub_mm = this.m_Pritalio.PritalioSettings.CurrentToolZHub_mm;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }
        /// <summary>
        /// This setter and the table height, vacuum table, material and underlay setters below
        /// store their value, then push the pen values from settings with setPenValues. They return
        /// SUCCESS whatever setPenValues reports.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetFreeDriveHeight(double theHeight_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                this.m_Pritalio.PritalioSettings.FreeDriveHeight_mm = theHeight_mm;
                SettingSynchronization.setPenValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Returns the stored free drive height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetFreeDriveHeight(ref double theHeight_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                theHeight_mm = this.m_Pritalio.PritalioSettings.FreeDriveHeight_mm;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Stores the table height level and then pushes the pen values again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetTableHeightLevel(double theHeight_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                this.m_Pritalio.PritalioSettings.TableHeightLevel_mm = theHeight_mm;
                SettingSynchronization.setPenValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Returns the stored table height level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetTableHeightLevel(ref double theHeight_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                theHeight_mm = this.m_Pritalio.PritalioSettings.TableHeightLevel_mm;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// 0 means not mounted and any other value means mounted. The flag also chooses which
        /// home-position slot SetHomePosition writes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetVacuumTableMounted(int theIsMounted)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                this.m_Pritalio.PritalioSettings.IsVacuumTableMounted = (theIsMounted == 0) ? false : true;
                SettingSynchronization.setPenValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Reports the mounted flag as 1 or 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetVacuumTableMounted(ref int theIsMounted)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                if (this.m_Pritalio.PritalioSettings.IsVacuumTableMounted == true)
                {
                    theIsMounted = 1;
                }
                else
                {
                    theIsMounted = 0;
                }
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Stores the material thickness and then pushes the pen values again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetMaterialThickness(double theThickness_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                this.m_Pritalio.PritalioSettings.MaterialThickness_mm = theThickness_mm;
                SettingSynchronization.setPenValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Returns the stored material thickness in mm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetMaterialThickness(ref double theThickness_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                theThickness_mm = this.m_Pritalio.PritalioSettings.MaterialThickness_mm;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Settings hold the surface thickness in mm, and COM callers work in µm. For example,
        /// 0.035 mm is reported as 35.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetCopperThickness(ref double theThickness_um)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                theThickness_um = (this.m_Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm) * 1000;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Converts µm back to mm by dividing by 1000, so 35 becomes 0.035. Unlike the thickness
        /// setters above, no pen-value synchronisation is done here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetCopperThickness(double theThickness_um)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                this.m_Pritalio.PritalioSettings.MaterialSettings.Material_SurfaceThickness_mm = theThickness_um / 1000;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Stores the underlay plate thickness and then pushes the pen values again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetUnderlayPlateThickness(double theThickness_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                this.m_Pritalio.PritalioSettings.UnderlayPlateThickness_mm = theThickness_mm;
                SettingSynchronization.setPenValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Returns the stored underlay plate thickness.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetUnderlayPlateThickness(ref double theThickness_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                theThickness_mm = this.m_Pritalio.PritalioSettings.UnderlayPlateThickness_mm;
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Shows a service info box over the main form, then stores the speed as
        /// PenDownVelocity_mm. The stored value is read back, and a difference of more than 0.001
        /// gives E_CONNECTION.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetPenParams(double theHub_mm, double theSpeed_mm_s)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                UIHelper.ShowServiceInfo(this.m_Pritalio.ApplicationMainForm, String.Format("Set PenPenParams called with value for PenDownHub {0}.{1}{2}", theHub_mm, Environment.NewLine, "Function is old. Please make sure that the values are set correctly in settings"));

                this.m_Pritalio.PritalioSettings.PenDownVelocity_mm = theSpeed_mm_s;

                if (Math.Abs(this.m_Pritalio.PritalioSettings.PenDownVelocity_mm - theSpeed_mm_s) > 0.001)
                {
                    return Result.E_CONNECTION;
                }
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetPenUpHeight(double theHeight_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                UIHelper.ShowServiceInfo(this.m_Pritalio.ApplicationMainForm, String.Format("Set PenUpHeight called with value {0}.{1}{2}", theHeight_mm, Environment.NewLine, "Function is old. Please make sure that the values are set correctly in settings"));

                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Uses the same 1 means DOWN mapping as SetPenState and passes both heights to the pen's
        /// 2.5D call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetPenState2_5D(short thePenState, double thePenUpHeight_mm, double thePenDownHub_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Pen != null)
            {
                PenState wantedState;
                if (thePenState == 1)
                {
                    wantedState = PenState.DOWN;
                }
                else
                {
                    wantedState = PenState.UP;
                }

                return this.m_Pritalio.Pen.SetPenState2_5D(wantedState, thePenUpHeight_mm, thePenDownHub_mm);
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Stores the speed and reads it back. A difference of more than 0.001 gives E_CONNECTION,
        /// otherwise SUCCESS. No synchronisation call is made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetPenDownVelocity(double theSpeed_mm_s)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                this.m_Pritalio.PritalioSettings.PenDownVelocity_mm = theSpeed_mm_s;
                if (Math.Abs(this.m_Pritalio.PritalioSettings.PenDownVelocity_mm - theSpeed_mm_s) > 0.001)
                {
                    return Result.E_CONNECTION;
                }
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// A controller without a MachineSetUpController returns E_OLD. Otherwise the dialog is
        /// shown over the main form with true as the second argument, and SUCCESS is returned
        /// without waiting for a result from the dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ShowMachineInitialSetUpDialog()
        {
            if (this.m_Pritalio != null)
            {
                if (this.m_Pritalio.MachineSetUpController != null)
                {
                    this.m_Pritalio.MachineSetUpController.Show(this.m_Pritalio.ApplicationMainForm, true);
                    return Result.SUCCESS;
                }
                return Result.E_OLD;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The dialog is shown with a null owner. doShow uses 0 for false and any other value for
        /// true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ShowCameraDialog(int doShow)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Camera != null)
            {
                this.m_Pritalio.Camera.ShowCameraDialog(null, doShow == 0 ? false : true);
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// When no controller exists, the availability is set to DISABLED as well as returning the
        /// error, so callers always get a defined state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetOptionAvailability(Options theOption, ref OptionState theAvailability)
        {
            if (this.m_Pritalio != null)
            {
                theAvailability = this.m_Pritalio.GetOptionAvailability(theOption);
                return Result.SUCCESS;
            }
            theAvailability = OptionState.DISABLED;
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// When SoftFrame_mm is null, the refs stay as passed and E_CONNECTIONMADE is returned, the
        /// same code as for a missing controller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetSoftFrame(ref double theXMin_mm, ref double theXMax_mm, ref double theYMin_mm, ref double theYMax_mm, ref double theZMin_mm, ref double theZMax_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                if (this.m_Pritalio.PritalioSettings.SoftFrame_mm != null)
                {
                    theXMin_mm = this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMin;
                    theXMax_mm = this.m_Pritalio.PritalioSettings.SoftFrame_mm.XMax;
                    theYMin_mm = this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMin;
                    theYMax_mm = this.m_Pritalio.PritalioSettings.SoftFrame_mm.YMax;
                    theZMin_mm = this.m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin;
                    theZMax_mm = this.m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax;
                    return Result.SUCCESS;
                }
                return Result.E_CONNECTIONMADE;
            }
            return Result.E_CONNECTIONMADE;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetWorkingArea(ref double theXMin_mm, ref double theXMax_mm, ref double theYMin_mm, ref double theYMax_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                // The fallback sizes are written into the Rect2D that WorkingArea_mm returned. The
                // outputs below read WorkingArea_mm again. If settings return the same stored
                // instance, the fallback persists in it. For example, an SMCU2 machine with XMax 0
                // then reports 0 to 317 by 0 to 245.
                Rect2D workingArea = this.m_Pritalio.PritalioSettings.WorkingArea_mm;
                if (workingArea != null)
                {
                    // A stored XMax or YMax of zero or less is replaced with fixed sizes for
                    // Pritalio_SMCU2 machines: 382 x 366 mm for H100Pritalio and 317 x 245 mm
                    // otherwise. The H100Pritalio check sits inside the SMCU2 check, so only
                    // machines that are both get the larger area. Other types return their stored
                    // values unchanged.
                    if (workingArea.XMax <= 0d || workingArea.YMax <= 0d)
                    {
                        //Hard coded maximum working area for our machines
                        if (this.m_Pritalio is Pritalio_SMCU2)
                        {
                            if (this.m_Pritalio is H100Pritalio)
                            {
                                workingArea.XMax = 382d;
                                workingArea.XMin = 0d;
                                workingArea.YMin = 0d;
                                workingArea.YMax = 366d;
                            }
                            else
                            {
                                workingArea.XMax = 317d;
                                workingArea.XMin = 0d;
                                workingArea.YMin = 0d;
                                workingArea.YMax = 245d;
                            }
                        }
                    }

                    // The outputs come from a fresh read of WorkingArea_mm, not from the local
                    // workingArea.
                    theXMin_mm = this.m_Pritalio.PritalioSettings.WorkingArea_mm.XMin;
                    theXMax_mm = this.m_Pritalio.PritalioSettings.WorkingArea_mm.XMax;
                    theYMin_mm = this.m_Pritalio.PritalioSettings.WorkingArea_mm.YMin;
                    theYMax_mm = this.m_Pritalio.PritalioSettings.WorkingArea_mm.YMax;
                    return Result.SUCCESS;
                }
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// When WorkingArea_mm is null, only whichever of the two vacuum-table-specific areas is
        /// null gets a new Rect2D. One that already exists keeps its old bounds. When
        /// WorkingArea_mm exists, its four bounds are overwritten in place. No synchronisation is
        /// done. E_SETUP is returned when there is no controller or settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetWorkingArea(double theXMin_mm, double theXMax_mm, double theYMin_mm, double theYMax_mm)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null)
            {
                if (this.m_Pritalio.PritalioSettings.WorkingArea_mm == null)
                {
                    if (this.m_Pritalio.PritalioSettings.WorkingArea_NoVacuumTable_mm == null)
                    {
                        this.m_Pritalio.PritalioSettings.WorkingArea_NoVacuumTable_mm = new Rect2D(theXMin_mm, theXMax_mm, theYMin_mm, theYMax_mm);
                    }
                    if (this.m_Pritalio.PritalioSettings.WorkingArea_WithVacuumTable_mm == null)
                    {
                        this.m_Pritalio.PritalioSettings.WorkingArea_WithVacuumTable_mm = new Rect2D(theXMin_mm, theXMax_mm, theYMin_mm, theYMax_mm);
                    }
                }
                else
                {
                    Rect2D workingArea = this.m_Pritalio.PritalioSettings.WorkingArea_mm;
                    workingArea.XMax = theXMax_mm;
                    workingArea.YMax = theYMax_mm;
                    workingArea.XMin = theXMin_mm;
                    workingArea.YMin = theYMin_mm;
                }
                return Result.SUCCESS;
            }
            return Result.E_SETUP;
        }

        /// <summary>
        /// Shows the service mode operations dialog through the controller and returns SUCCESS.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ShowServiceModeOperationsDialog()
        {
            if (this.m_Pritalio != null)
            {
                this.m_Pritalio.ShowServiceModeOperationsDialog();
                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The cover calls here need a connected machine, otherwise they return
        /// OBJECT_DISCONNECTED. The state is read with the second argument true. Any state other
        /// than CLOSED is reported as open (1), so unknown states count as open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Cover_GetCoverState(ref int isCoverOpen)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Cover != null)
            {
                if (this.m_Pritalio.IsConnected)
                {
                    CoverState state;
                    Result result = this.m_Pritalio.Cover.GetCoverState(out state, true);
                    if (state != CoverState.CLOSED)
                    {
                        isCoverOpen = 1;
                    }
                    else
                    {
                        isCoverOpen = 0;
                    }
                    return result;
                }
                return Result.OBJECT_DISCONNECTED;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// 0 switches cover control off and any other value switches it on. A connected machine is
        /// required.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Cover_SwitchCoverControl(int isControlled)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Cover != null)
            {
                if (this.m_Pritalio.IsConnected)
                {
                    return this.m_Pritalio.Cover.SwitchCoverControl(isControlled == 0 ? false : true);
                }
                return Result.OBJECT_DISCONNECTED;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// 0 turns fast stop off and any other value turns it on. A connected machine is required.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Cover_SwitchFastStop(int isFastStopActive)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Cover != null)
            {
                if (this.m_Pritalio.IsConnected)
                {
                    Result result = this.m_Pritalio.Cover.SwitchFastStop(isFastStopActive == 0 ? false : true);
                    return result;
                }
                return Result.OBJECT_DISCONNECTED;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// The bool from GetPressureState with the second argument true becomes 1 for OK and 0
        /// otherwise. The cover's result is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Cover_GetPressureState(ref int isPressureOK)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Cover != null)
            {
                if (this.m_Pritalio.IsConnected)
                {
                    bool isPressureOKBool = false;
                    Result result = this.m_Pritalio.Cover.GetPressureState(ref isPressureOKBool, true);
                    if (isPressureOKBool == true)
                    {
                        isPressureOK = 1;
                    }
                    else
                    {
                        isPressureOK = 0;
                    }
                    return result;
                }
                return Result.OBJECT_DISCONNECTED;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Sets the nominal circle diameter, then the min and max diameters, applies them with
        /// SetFiducialValues, and searches. A non-zero return from SetFiducialCircle and a failed
        /// apply both give E_NO_FIDUCIAL. At most one fiducial is reported. When none is found, the
        /// count is 0 and position and score are left as passed. With no controller or camera,
        /// E_OLD is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_FindBestFiducial(double theFiducialDiameter_mm, double theFiducialMinDiameter_mm, double theFiducialMaxDiameter_mm, ref int theNumberOfFiducials, ref double thePositionX_mm, ref double thePositionY_mm, ref double theScore)
        {
            if (this.m_Pritalio != null && this.m_Pritalio.Camera != null)
            {
                int retVal = this.m_Pritalio.Camera.SetFiducialCircle(theFiducialDiameter_mm);
                if (retVal != 0)
                {
                    return Result.E_NO_FIDUCIAL;
                }
                // Min and max are written into the shared FiducialSearchConfig, so they stay in
                // effect for later searches and are what Camera_GetFiducialSearchParameters
                // reports.
                this.m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter = theFiducialMinDiameter_mm;
                this.m_Pritalio.Camera.FiducialSearchConfig.MaxFiducialDiameter = theFiducialMaxDiameter_mm;

                Result res = this.m_Pritalio.Camera.SetFiducialValues();
                if (res != Result.SUCCESS)
                {
                    return Result.E_NO_FIDUCIAL;
                }

                bool fiducialFound;
                FiducialSearchResult fiducial;
                res = this.m_Pritalio.Camera.FindBestFiducial(out fiducialFound, out fiducial);
                if (res != Result.SUCCESS)
                {
                    return res;
                }

                if (fiducialFound == true && (fiducial != null))
                {
                    theNumberOfFiducials = 1;
                    thePositionX_mm = fiducial.PosX;
                    thePositionY_mm = fiducial.PosY;
                    theScore = fiducial.Score;
                }
                else
                {
                    theNumberOfFiducials = 0;
                }

                return Result.SUCCESS;
            }
            return Result.E_OLD;
        }


        /// <summary>
        /// Passes both refs through to the camera's ImageSettings and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_GetCameraImageSize(ref Double theSizeX, ref Double theSizeY)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Camera != null))
            {
                Result res = m_Pritalio.Camera.ImageSettings.GetCameraImageSize(ref theSizeX, ref theSizeY);
                return res;
            }
            return Result.E_CONNECTIONMADE;
        }
        /// <summary>
        /// Returns the camera version through out. E_NOT_INITIALIZED is returned when there is no
        /// controller or camera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_GetVersion(ref string theVersion)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Camera != null))
            {
                return this.m_Pritalio.Camera.GetVersion(out theVersion);
            }
            return Result.E_NOT_INITIALIZED;
        }

        /// <summary>
        /// The offset is copied to the refs whatever result the head returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Head_GetOffset(HeadTypes theHead, ref double theOffsetX_mm, ref double theOffsetY_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Head != null))
            {
                Point2D offset;
                Result retVal = this.m_Pritalio.Head.GetOffset(theHead, out offset);
                theOffsetX_mm = offset.X;
                theOffsetY_mm = offset.Y;
                return retVal;
            }
            return Result.E_NOT_INITIALIZED;
        }

        /// <summary>
        /// Packs the two offsets into a Point2D for the chosen head and returns the head's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Head_SetOffset(HeadTypes theHead, double theOffsetX_mm, double theOffsetY_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Head != null))
            {
                Point2D offset = new Point2D(theOffsetX_mm, theOffsetY_mm);
                return this.m_Pritalio.Head.SetOffset(theHead, offset);
            }
            return Result.E_NOT_INITIALIZED;
        }

        /// <summary>
        /// Runs a spiral fiducial search with a new SpiralSearchController. SpiralSearchParameters
        /// takes, in order, the search area length, the acceptance flag (0 is false), the show
        /// time, the stop distance, and a fixed false. Tolerance and the two percentage thresholds
        /// are set on the parameters before Run.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_SpiralSearch(double theSearchAreaLength_mm, double theStopIfCloserThan_mm, double theScoreThresholdToMoveOn_Percent, double theScoreImprovementToContinue_Percent,
                                          double theShowFiducialTime_s, int theIsAcceptanceNeeded, double theFiducialDiameterTolerance_mm,
                                          ref int theIsFiducialFound, ref double theFiducialPositionX_mm, ref double theFiducialPositionY_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Camera != null))
            {
                SpiralSearchController controller = new SpiralSearchController(this.m_Pritalio, 
                                                                               new SpiralSearchParameters(theSearchAreaLength_mm,theIsAcceptanceNeeded==0?false:true,
                                                                                                          theShowFiducialTime_s,theStopIfCloserThan_mm,false));

                controller.Parameters.DiameterTolerance_mm = theFiducialDiameterTolerance_mm;
                
                controller.Parameters.ContinueCenteringIfQualityAugmentationBiggerThan = theScoreImprovementToContinue_Percent;
                controller.Parameters.MinQualityForCenteringTry = theScoreThresholdToMoveOn_Percent;

                // Run's result is returned as is, whether or not a fiducial was found. Callers
                // must check theIsFiducialFound as well.
                Result res= controller.Run(null);
                if (controller.IsFiducialFoundAndCentered == false || controller.FoundPosition_mm == null)
                {
                    // When the search did not end with a found, centred fiducial, or gave no
                    // position, the flag is 0 and both coordinates are set to 9999 in place of a
                    // position.
                    theIsFiducialFound = 0;
                    theFiducialPositionX_mm = 9999d;
                    theFiducialPositionY_mm = 9999d;
                }
                else
                {
                    theIsFiducialFound = 1;
                    theFiducialPositionX_mm = controller.FoundPosition_mm.X;
                    theFiducialPositionY_mm = controller.FoundPosition_mm.Y;
                }
                return res;
            }
            return Result.E_NOT_INITIALIZED;
        }
        /// <summary>
        /// Passes the search distance to the camera's auto-focus around the current position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_AutoFocusAroundCurrentPosition(double theSearchDistance_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Camera != null))
            {
                 return this.m_Pritalio.Camera.AutoFocusAroundCurrentPosition(theSearchDistance_mm);
            }
            return Result.E_NOT_INITIALIZED;
        }

        /// <summary>
        /// Returns the stored vacuum table height, or E_NOT_INITIALIZED when there is no controller
        /// or settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Settings_GetVacuumTableHeight(ref double theHeight_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                theHeight_mm = this.m_Pritalio.PritalioSettings.VacuumTableHeight_mm;
                return Result.SUCCESS;
            }
            return Result.E_NOT_INITIALIZED;
        }
        /// <summary>
        /// Stores the vacuum table height in settings only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Settings_SetVacuumTableHeight(double theHeight_mm)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.PritalioSettings != null))
            {
                this.m_Pritalio.PritalioSettings.VacuumTableHeight_mm = theHeight_mm;
                return Result.SUCCESS;
            }
            return Result.E_NOT_INITIALIZED;
        }

        
        /// <summary>
        /// Looks up the parent window up to ten times. Between tries it pumps messages with
        /// DoEvents and sleeps 100 ms, so the lookup waits about 900 ms at most. If no window is
        /// found, the dialog is shown without a parent. The camera form is then made top-most so it
        /// is not hidden behind other windows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result ShowCameraDialogWithParent(int theParentHandle, int doShow)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Camera != null))
            {
                NativeWindow parent = null;
                int counter = 0;
                bool doesWindowExistForHandle = false;
                while (doesWindowExistForHandle == false)
                {
                    doesWindowExistForHandle = NativeWindowHelper.GetWindowFromHandle(theParentHandle, out parent);
                    if (doesWindowExistForHandle == true)
                    {
                        break;
                    }
                    counter++;
                    // On the tenth failed try the loop stops before sleeping, which is why there
                    // are nine sleeps and not ten.
                    if (counter >= 10)
                    {
                        parent = null;
                        break;
                    }
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }

                IWin32Window owner = parent;
                if (owner == null)
                {
                    owner = this.m_Pritalio.ApplicationMainForm;
                }

                // The dialog receives the NativeWindow itself, which is null when the lookup
                // failed.
                var result = this.m_Pritalio.Camera.ShowCameraDialog(parent, doShow == 0 ? false : true);

                Form cameraViewForm = this.m_Pritalio.Camera.CameraView as Form;
                // TopMost is only set when there is no parent and the camera view is a live Form.
                if (cameraViewForm != null && !cameraViewForm.IsDisposed && parent == null)
                {
                    cameraViewForm.TopMost = true;
                }
                return result;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Creates a FiducialSearchConfiguration if none exists, writes all nine values into it,
        /// and applies them with SetFiducialValues. The values stay in the config even when that
        /// apply fails. theBiggestFittingFiducialOnly uses 0 for false and any other value for
        /// true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_SetFiducialSearchParameters(double theFiducialDiameter_mm,
                                                        double theFiducialMinDiameter_mm,
                                                        double theFiducialMaxDiameter_mm,
                                                        int theFiducialCount,
                                                        double theMinQuality_Percent,
                                                        int theBiggestFittingFiducialOnly,
                                                        double theTresholdFactor,
                                                        double theFormFactor,
                                                        int theMinContourLength_px)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Camera != null))
            {
                if (this.m_Pritalio.Camera.FiducialSearchConfig == null)
                {
                    this.m_Pritalio.Camera.FiducialSearchConfig = new FiducialSearchConfiguration();
                }

                this.m_Pritalio.Camera.FiducialSearchConfig.FiducialCircleDiameter = theFiducialDiameter_mm;
                this.m_Pritalio.Camera.FiducialSearchConfig.FiducialCount = theFiducialCount;
                this.m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter = theFiducialMinDiameter_mm;
                this.m_Pritalio.Camera.FiducialSearchConfig.MinFiducialQuality_Percent = theMinQuality_Percent;
                this.m_Pritalio.Camera.FiducialSearchConfig.SetBiggestFittingFiducialOnly = (theBiggestFittingFiducialOnly == 0) ? false : true;
                this.m_Pritalio.Camera.FiducialSearchConfig.ThresholdFactor = theTresholdFactor;
                this.m_Pritalio.Camera.FiducialSearchConfig.MinContourLength_px = theMinContourLength_px;
                this.m_Pritalio.Camera.FiducialSearchConfig.MaxFiducialDiameter = theFiducialMaxDiameter_mm;
                this.m_Pritalio.Camera.FiducialSearchConfig.FiducialFormFactor = theFormFactor;

                Result retVal = this.m_Pritalio.Camera.SetFiducialValues();
                return retVal;
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Reads back every field written by Camera_SetFiducialSearchParameters, with the bool flag
        /// reported as 1 or 0. If no config exists yet, all refs stay as passed and E_SETUP is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_GetFiducialSearchParameters(ref double theFiducialDiameter_mm,
                                                        ref double theFiducialMinDiameter_mm,
                                                        ref double theFiducialMaxDiameter_mm,
                                                        ref int theFiducialCount,
                                                        ref double theMinQuality_Percent,
                                                        ref int theBiggestFittingFiducialOnly,
                                                        ref double theTresholdFactor,
                                                        ref double theFormFactor,
                                                        ref int theMinContourLength_px)
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Camera != null))
            {
                if (this.m_Pritalio.Camera.FiducialSearchConfig == null)
                {
                    return Result.E_SETUP;
                }

                theFiducialDiameter_mm = this.m_Pritalio.Camera.FiducialSearchConfig.FiducialCircleDiameter;
                theFiducialCount = this.m_Pritalio.Camera.FiducialSearchConfig.FiducialCount;
                theFiducialMinDiameter_mm = this.m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter;
                theMinQuality_Percent = this.m_Pritalio.Camera.FiducialSearchConfig.MinFiducialQuality_Percent;
                theBiggestFittingFiducialOnly = 0;
                if (this.m_Pritalio.Camera.FiducialSearchConfig.SetBiggestFittingFiducialOnly)
                {
                    theBiggestFittingFiducialOnly = 1;
                }
                theFiducialMaxDiameter_mm = this.m_Pritalio.Camera.FiducialSearchConfig.MaxFiducialDiameter;
                theFormFactor = this.m_Pritalio.Camera.FiducialSearchConfig.FiducialFormFactor;
                theMinContourLength_px = this.m_Pritalio.Camera.FiducialSearchConfig.MinContourLength_px;
                theTresholdFactor = this.m_Pritalio.Camera.FiducialSearchConfig.ThresholdFactor;

                return Result.SUCCESS;
            }
            return Result.E_CONNECTIONMADE;
        }

        
        /// <summary>
        /// Forwards to the camera's AutoFocus and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_AutoFocus()
        {
            if ((this.m_Pritalio != null) && (this.m_Pritalio.Camera != null))
            {
                return this.m_Pritalio.Camera.AutoFocus();
            }
            return Result.E_CONNECTIONMADE;
        }

        /// <summary>
        /// Disposes the controller and clears the field. Later calls then take the no-controller
        /// branches, and CreatePritalioObject can build a new controller. An exception from the
        /// controller's Dispose gives E_FAIL, and the field is not cleared in that case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Dispose()
        {
            try
            {
                if (this.m_Pritalio != null)
                {
                    this.m_Pritalio.Dispose();
                    this.m_Pritalio = null;
                }
                return Result.SUCCESS;
            }
            catch (Exception)
            {
                return Result.E_FAIL;
            }
        }

        /// <summary>
        /// Scans for devices with a temporary S43 controller, created without the BoardMaster
        /// argument. The scan never touches m_Pritalio. initSpecifiedClient subscribes this
        /// instance's handlers to the temporary controller, so its events reach COM during the
        /// scan. The finally block always exits and disposes the temporary controller, and sets the
        /// count from m_TryConnectResults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result TryConnectDevices(int theParentHandle, string theConfigPath, ref int theNumberOfConnectedDevices)
        {
            PritalioController controller = null;
            try
            {
                // A missing config directory is created before the temporary controller is
                // initialised with that path.
                if (!Directory.Exists(theConfigPath))
                {
                    Directory.CreateDirectory(theConfigPath);
                }
                // The list is replaced before the scan, so failure paths after this point report
                // zero devices.
                this.m_TryConnectResults = new List<TryConnectResult>();

                theNumberOfConnectedDevices = 0;

                Result nachgebautInitResult = PritalioController.CreatePritalioController(PritalioTypes.S43, out controller);
                // A SUCCESS result with a null controller becomes E_CONNECTION, where
                // CreatePritalioObject uses E_CONNECTIONMADE.
                if (nachgebautInitResult != Result.SUCCESS || controller == null)
                {
                    if (nachgebautInitResult == Result.SUCCESS)
                    {
                        nachgebautInitResult = Result.E_CONNECTION;
                    }
                    return nachgebautInitResult;
                }

                Result initResult = this.initSpecifiedClient(theParentHandle, theConfigPath, controller);
                if (initResult != Result.SUCCESS)
                {
                    return initResult;
                }

                Dictionary<ConnectionDescription.Immutable, PritalioTypes> result;

                // Only a successful scan fills the list. Any other result is returned with the
                // list still empty.
                Result connectionResult = controller.Connection.TryConnectDevices(out result, false);
                if (connectionResult == Result.SUCCESS)
                {
                    foreach (KeyValuePair<ConnectionDescription.Immutable, PritalioTypes> theKeyValuePair in result)
                    {
                        this.m_TryConnectResults.Add(new TryConnectResult(theKeyValuePair.Value, theKeyValuePair.Key));
                    }
                }
                return connectionResult;
            }
            finally
            {
                // This runs on every return and on exceptions, so the count always matches what
                // GetTryConnectDevicesResult can read back.
                theNumberOfConnectedDevices = this.m_TryConnectResults.Count;
                if (controller != null)
                {
                    // ExitClient comes before Dispose, mirroring InitClient on the temporary
                    // controller.
                    controller.ExitClient();
                    controller.Dispose();
                }
            }
        }

        /// <summary>
        /// The index is zero-based over the last scan. After a scan that found two devices, 0 and 1
        /// are valid, and 2 or -1 give E_PARAMETER. In that case the outputs are set to UNKNOWN, -1
        /// and UNDEFINED rather than left as passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetTryConnectDevicesResult(int theResultNumber, ref PritalioTypes theType, ref ConnectionType theConnectionType, ref int thePortId)
        {
            if (this.m_TryConnectResults == null || theResultNumber < 0 || theResultNumber >= this.m_TryConnectResults.Count)
            {
                theConnectionType = ConnectionType.UNKNOWN;
                thePortId = -1;
                theType = PritalioTypes.UNDEFINED;
                return Result.E_PARAMETER;
            }

            theConnectionType = this.m_TryConnectResults[theResultNumber].ConnectionDescription.TypeOfConnection;
            thePortId = this.m_TryConnectResults[theResultNumber].ConnectionDescription.PortId;
            theType = this.m_TryConnectResults[theResultNumber].PritalioType;
            return Result.SUCCESS;
        }

        /// <summary>
        /// The path is a ref for COM, but it is only read and copied to the controller's
        /// SmcuConfigurationDataPath.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetMachineConfigurationDataPath(ref string thePath)
        {
            if (this.m_Pritalio == null)
            {
                return Result.E_NOT_INITIALIZED;
            }
            this.m_Pritalio.SmcuConfigurationDataPath = thePath;
            return Result.SUCCESS;
        }

        /// <summary>
        /// Forwards to the camera's CloseCamera. E_NOT_INITIALIZED is returned when there is no
        /// controller or camera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_CloseCamera()
        {
            if (this.m_Pritalio == null || this.m_Pritalio.Camera == null)
            {
                return Result.E_NOT_INITIALIZED;
            }
            return this.m_Pritalio.Camera.CloseCamera();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result DrillReferenceHoles(short theHoles, double theDistanceOfReferenceHoles_mm, double theOffsetOfHoles_mm)
        {
            // The drilling controller works on the current m_Pritalio.
            ReferenceHoleDrillingController controller = new ReferenceHoleDrillingController(this.m_Pritalio, true);

            // A distance of zero or less falls back to the controller's
            // ReferenceHoleDistanceDefault_mm. For example, passing 0 uses that default, while 150
            // is used as given.
            if (theDistanceOfReferenceHoles_mm <= 0)
            {
                controller.Parameters.DistanceOfReferenceHoles_mm = this.m_Pritalio.ReferenceHoleDistanceDefault_mm;
            }
            else
            {
                controller.Parameters.DistanceOfReferenceHoles_mm = theDistanceOfReferenceHoles_mm;
            }
            // The hole offset is passed as OffsetToHome_mm exactly as given, with no default
            // substituted.
            controller.Parameters.OffsetToHome_mm = theOffsetOfHoles_mm;

            controller.Parameters.HolderWithRefHoleDrillingTool = -2;

            Result retVal;
            // 1 drills the first hole, 2 the second and 3 both. Any other value gives E_PARAMETER.
            // The controller has already been built and configured by then, but nothing is
            // drilled.
            switch (theHoles)
            {
                case 1:
                    retVal = controller.ExecuteDrillFirst();
                    break;

                case 2:
                    retVal = controller.ExecuteDrillSecond();
                    break;

                case 3:
                    retVal = controller.ExecuteDrillBoth();
                    break;

                default:
                    retVal = Result.E_PARAMETER;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// The camera image-setting calls from here to the end of the group return E_SETUP when
        /// there is no controller or camera. Otherwise they return the ImageSettings result
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_GetContrast(ref int theValue)
        {
            if ((this.m_Pritalio == null) || (this.m_Pritalio.Camera == null))
            {
                return Result.E_SETUP;
            }

            Result retVal = this.m_Pritalio.Camera.ImageSettings.GetContrast(out theValue);
            return retVal;
        }

        /// <summary>
        /// Passes the contrast value unchanged to ImageSettings.SetContrast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_SetContrast(int theValue)
        {
            if ((this.m_Pritalio == null) || (this.m_Pritalio.Camera == null))
            {
                return Result.E_SETUP;
            }

            Result retVal = m_Pritalio.Camera.ImageSettings.SetContrast(theValue);
            return retVal;
        }

        /// <summary>
        /// Reads the master gain through out from ImageSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_GetMasterGain(ref int theValue)
        {
            if ((this.m_Pritalio == null) || (this.m_Pritalio.Camera == null))
            {
                return Result.E_SETUP;
            }

            Result retVal = m_Pritalio.Camera.ImageSettings.GetMasterGain(out theValue);
            return retVal;
        }

        /// <summary>
        /// Passes the master gain value unchanged to ImageSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_SetMasterGain(int theValue)
        {
            if ((this.m_Pritalio == null) || (this.m_Pritalio.Camera == null))
            {
                return Result.E_SETUP;
            }

            Result retVal = m_Pritalio.Camera.ImageSettings.SetMasterGain(theValue);
            return retVal;
        }

        /// <summary>
        /// Reads the brightness through out from ImageSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_GetBrightness(ref int theValue)
        {
            if ((this.m_Pritalio == null) || (this.m_Pritalio.Camera == null))
            {
                return Result.E_SETUP;
            }

            Result retVal = m_Pritalio.Camera.ImageSettings.GetBrightness(out theValue);
            return retVal;
        }

        /// <summary>
        /// Passes the brightness value unchanged to ImageSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_SetBrightness(int theValue)
        {
            if ((this.m_Pritalio == null) || (this.m_Pritalio.Camera == null))
            {
                return Result.E_SETUP;
            }

            Result retVal = m_Pritalio.Camera.ImageSettings.SetBrightness(theValue);
            return retVal;
        }

        /// <summary>
        /// Tells the camera to save its current parameter set and returns the camera's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result Camera_SaveCurrentParameterSet()
        {
            if ((this.m_Pritalio == null) || (this.m_Pritalio.Camera == null))
            {
                return Result.E_SETUP;
            }

            Result retVal = this.m_Pritalio.Camera.SaveCameraParameterSet();
            return retVal;
        }

        /// <summary>
        /// These delegate types are hidden from COM. COM clients see the events through
        /// IPritalioEvents, whose signatures must match these, including the ref strings.
        /// </summary>
        [ComVisible(false)]
        public delegate void CameraInfoEventDelegate(CameraInfoCodes theCameraInfo, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theType, int theInfoCode, ref string theMessage, ref string theInfoTime);

        /// <summary>
        /// Carries the new cover state. Raised directly from Pritalio_CoverStateChanged.
        /// </summary>
        [ComVisible(false)]
        public delegate void CoverEventDelegate(CoverState theCurrentState);

        /// <summary>
        /// theToolMightHaveChanged is 1 or 0, converted from the controller's bool.
        /// </summary>
        [ComVisible(false)]
        public delegate void DialogClosedEventDelegate(Dialogs theDialog, int theToolMightHaveChanged);

        /// <summary>
        /// theEventType is the controller's EventType cast to int.
        /// </summary>
        [ComVisible(false)]
        public delegate void ErrorOccuredEventDelegate(int theEventType, int theErrorCode, int theShortErrorCode);

        /// <summary>
        /// Coordinates are read from Movement.CurrentPosition_mm when a PositionChanged info code
        /// is handled.
        /// </summary>
        [ComVisible(false)]
        public delegate void PositionChangedEventDelegate(double theX, double theY, double theZ);

        /// <summary>
        /// Carries the new pressure state. Raised directly from Pritalio_PressureStateChanged.
        /// </summary>
        [ComVisible(false)]
        public delegate void PressureEventDelegate(PressureState theCurrentState);

        /// <summary>
        /// The message is passed by ref. Each raise builds its own string, so a subscriber's
        /// changes do not carry over.
        /// </summary>
        [ComVisible(false)]
        public delegate void PritalioInfoEventDelegate(PritalioInfoCodes thePritalioInfo, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theType, ref string theMessage);

        /// <summary>
        /// Raised both from the SpindleMotorRotationChanged info code and from the RotationChanged
        /// event, each time with the spindle's current rotation.
        /// </summary>
        [ComVisible(false)]
        public delegate void RotationChangedEventDelegate(double theRotation_rpm);

        /// <summary>
        /// UseMillingWidthAdjustment is 1 or 0, converted from MakeMillingWidthAdjustment.
        /// </summary>
        [ComVisible(false)]
        public delegate void ToolExchangeNeededEventDelegate(int theToolId, int UseMillingWidthAdjustment);

        /// <summary>
        /// Also used privately by fireTransactionFinished for BeginInvoke and for Invoke on the
        /// form's thread.
        /// </summary>
        [ComVisible(false)]
        public delegate void TransactionFinishedEventDelegate(uint theTransactionId);

        /// <summary>
        /// Raised with whole seconds, current value first and maximum second.
        /// </summary>
        [ComVisible(false)]
        public delegate void VacuumTimeExceededEventDelegate(int theCurrentTime_s, int theMaxTime_s);

        /// <summary>
        /// Used only to marshal fireVacuumTimeExceededEvent onto the form's thread through Invoke.
        /// Its parameters must match that method's signature and the order of the object array
        /// passed to Invoke.
        /// </summary>
        private delegate void delegate_fireVacuumTimeExceededEvent(int theCurrentTime_s, int theMaxTime_s);
    }
}
