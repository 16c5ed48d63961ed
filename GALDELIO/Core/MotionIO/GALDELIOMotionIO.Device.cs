using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO.Enumerations;

namespace GALDELIO.Core.MotionIO
{
    /// <summary>
    /// The device methods of the control: each forwards to the native motion library that the
    /// control owns and hands back its result code.
    /// </summary>
    public unsafe partial class GALDELIOMotionIO
    {
        public GALDELIOMotionIO()
        {
            m_pMotionIO_Lib = CLPKFMotionIO_Lib.New();
            m_CallbackEventTriggered = new DelegateEventTriggered(CBEventTriggered);
            m_GCHandleEventTriggered = GCHandle.Alloc(m_CallbackEventTriggered);
            m_CallbackInlineProcessControlFinished = new DelegateInlineProcessControlFinished(CBInlineProcessControlFinished);
            m_GCHandleInlineProcessControlFinished = GCHandle.Alloc(m_CallbackInlineProcessControlFinished);
            m_CallbackItemValueChanged = new DelegateItemValueChanged(CBItemValueChanged);
            m_GCHandleItemValueChanged = GCHandle.Alloc(m_CallbackItemValueChanged);
            m_CallbackPositionChanging = new DelegatePositionChanging(CBPositionChanging);
            m_GCHandlePositionChanging = GCHandle.Alloc(m_CallbackPositionChanging);
            m_CallbackPositionChanged = new DelegatePositionChanged(CBPositionChanged);
            m_GCHandlePositionChanged = GCHandle.Alloc(m_CallbackPositionChanged);
            m_CallbackTransactionFinished = new DelegateTransactionFinished(CBTransactionFinished);
            m_GCHandleTransactionFinished = GCHandle.Alloc(m_CallbackTransactionFinished);
            CLPKFMotionIO_Lib.SetCallbacks(m_pMotionIO_Lib, IntPtr.Zero,
                                           Marshal.GetFunctionPointerForDelegate(m_CallbackEventTriggered),
                                           Marshal.GetFunctionPointerForDelegate(m_CallbackPositionChanging),
                                           Marshal.GetFunctionPointerForDelegate(m_CallbackPositionChanged),
                                           Marshal.GetFunctionPointerForDelegate(m_CallbackTransactionFinished));
        }

        public Result ConnectDevice() => (Result)CLPKFMotionIO_Lib.Connect(m_pMotionIO_Lib, true);

        public Result DisconnectDevice() => (Result)CLPKFMotionIO_Lib.Connect(m_pMotionIO_Lib, false);

        /// <summary>
        /// The connect dialog connects the device; other dialogs have nothing to show here.
        /// </summary>
        public Result ShowDialog(DialogID theDialogID, DialogState theDialogState)
        {
            return theDialogID == DialogID.MOTIONIO_ID_CONNECT_DIALOG ? ConnectDevice() : Result.OK;
        }

        public Result GetConnectionState(ref bool theIsConnected)
        {
            theIsConnected = CLPKFMotionIO_Lib.IsConnected(m_pMotionIO_Lib) != 0;
            return Result.OK;
        }

        public Result GetConnectionPort(ref string thePort)
        {
            ATL.CString text;
            Result result = (Result)CLPKFMotionIO_Lib.GetPort(m_pMotionIO_Lib, &text);
            thePort = CStringToString(&text);
            return result;
        }

        public Result PutScriptCommand(string theCommand) => (Result)CLPKFMotionIO_Lib.PutScript(m_pMotionIO_Lib, theCommand);

        public Result GetScriptResponse(ref string theResponse)
        {
            ATL.CString text;
            Result result = (Result)CLPKFMotionIO_Lib.GetScriptResponse(m_pMotionIO_Lib, &text);
            theResponse = CStringToString(&text);
            return result;
        }

        public Result MoveAxisAbsolute(AxisID theAxis, double thePosition) => (Result)CLPKFMotionIO_Lib.MoveAxis(m_pMotionIO_Lib, (int)theAxis, thePosition, false);

        public Result MoveAxisToReference(AxisID theAxis) => (Result)CLPKFMotionIO_Lib.MoveToReference(m_pMotionIO_Lib, (int)theAxis);

        public Result MoveMeasureAxisMotionRange(AxisID theAxis, MotionIOConstants.MeasureTypes theType) => (Result)CLPKFMotionIO_Lib.MeasureRange(m_pMotionIO_Lib, (int)theAxis, (int)theType);

        public Result SetAxisLimits(AxisID theAxis, double theMin, double theMax)
        {
            int result = CLPKFMotionIO_Lib.SetAxisValue(m_pMotionIO_Lib, (int)theAxis, 0, theMin);
            return (Result)(result != 0 ? result : CLPKFMotionIO_Lib.SetAxisValue(m_pMotionIO_Lib, (int)theAxis, 1, theMax));
        }

        /// <summary>
        /// Reads the lower and upper limit, then the velocity and the resolution of the axis.
        /// </summary>
        public Result GetAxisLimits(AxisID theAxis, ref double theMin, ref double theMax, ref double theVelocity, ref double theResolution)
        {
            double min, max, velocity, resolution;
            int result = CLPKFMotionIO_Lib.GetAxisValue(m_pMotionIO_Lib, (int)theAxis, 0, &min);
            CLPKFMotionIO_Lib.GetAxisValue(m_pMotionIO_Lib, (int)theAxis, 1, &max);
            CLPKFMotionIO_Lib.GetAxisValue(m_pMotionIO_Lib, (int)theAxis, 2, &velocity);
            CLPKFMotionIO_Lib.GetAxisValue(m_pMotionIO_Lib, (int)theAxis, 3, &resolution);
            if (result == 0)
            {
                theMin = min; theMax = max; theVelocity = velocity; theResolution = resolution;
            }
            return (Result)result;
        }

        public Result SetAxisVelocity(AxisID theAxis, double theVelocity) => (Result)CLPKFMotionIO_Lib.SetAxisValue(m_pMotionIO_Lib, (int)theAxis, 2, theVelocity);

        public Result GetAxisVelocity(AxisID theAxis, out double theVelocity)
        {
            double value = 0;
            Result result = (Result)CLPKFMotionIO_Lib.GetAxisValue(m_pMotionIO_Lib, (int)theAxis, 2, &value);
            theVelocity = value;
            return result;
        }

        public Result GetAxisResolution(AxisID theAxis, out double theResolution)
        {
            double value = 0;
            Result result = (Result)CLPKFMotionIO_Lib.GetAxisValue(m_pMotionIO_Lib, (int)theAxis, 3, &value);
            theResolution = value;
            return result;
        }

        public Result SetPenState(MotionIOConstants.PenState theState) => (Result)CLPKFMotionIO_Lib.SetPen(m_pMotionIO_Lib, (int)theState);

        public Result GetPenState(ref MotionIOConstants.PenState theState)
        {
            int state;
            Result result = (Result)CLPKFMotionIO_Lib.GetPen(m_pMotionIO_Lib, &state);
            theState = (MotionIOConstants.PenState)state;
            return result;
        }

        public Result SetWorkingMode(MotionIOConstants.WorkingMode theMode) => (Result)CLPKFMotionIO_Lib.SetWorkingMode(m_pMotionIO_Lib, (int)theMode);

        public Result GetWorkingMode(ref MotionIOConstants.WorkingMode theMode)
        {
            int mode;
            Result result = (Result)CLPKFMotionIO_Lib.GetWorkingMode(m_pMotionIO_Lib, &mode);
            theMode = (MotionIOConstants.WorkingMode)mode;
            return result;
        }

        public Result SetSimulatePenWithAxis(AxisID theAxis, double theHub, double theSpeed) => (Result)CLPKFMotionIO_Lib.SetPenAxis(m_pMotionIO_Lib, (int)theAxis, theHub, theSpeed);

        public Result GetSimulatePenWithAxis(ref AxisID theAxis, ref double theHub, ref double theSpeed)
        {
            int axis;
            double hub, speed;
            Result result = (Result)CLPKFMotionIO_Lib.GetPenAxis(m_pMotionIO_Lib, &axis, &hub, &speed);
            theAxis = (AxisID)axis; theHub = hub; theSpeed = speed;
            return result;
        }

        public Result GetBufferFillSize(MotionIOConstants.BufferType theBuffer, ref int theSize)
        {
            int size;
            Result result = (Result)CLPKFMotionIO_Lib.GetBufferFillSize(m_pMotionIO_Lib, (int)theBuffer, &size);
            theSize = size;
            return result;
        }

        public Result WaitExecutionFinished(int theTimeout_ms) => (Result)CLPKFMotionIO_Lib.Wait(m_pMotionIO_Lib, theTimeout_ms);

        public Result TimeToWait(int theTime_ms)
        {
            System.Threading.Thread.Sleep(theTime_ms);
            return Result.OK;
        }

        public Result TimeToWait(double theTime_ms) => TimeToWait((int)theTime_ms);

        public Result GetLastError(ref int theErrorCode)
        {
            int code;
            Result result = (Result)CLPKFMotionIO_Lib.GetLastError(m_pMotionIO_Lib, &code);
            theErrorCode = code;
            return result;
        }

        public Result GetErrorDescription(int theErrorCode, ref string theDescription)
        {
            ATL.CString text;
            Result result = (Result)CLPKFMotionIO_Lib.GetErrorDescription(m_pMotionIO_Lib, theErrorCode, &text);
            theDescription = CStringToString(&text);
            return result;
        }

        public Result ClearFault(int theErrorCode) => (Result)CLPKFMotionIO_Lib.ClearError(m_pMotionIO_Lib, theErrorCode);

        public Result ClearError(int theErrorCode) => (Result)CLPKFMotionIO_Lib.ClearError(m_pMotionIO_Lib, theErrorCode);

        public Result MoveLineAbsolute(double theX, double theY) => (Result)CLPKFMotionIO_Lib.MoveLine(m_pMotionIO_Lib, theX, theY);

        public Result ExecuteMotionStop() => (Result)CLPKFMotionIO_Lib.Stop(m_pMotionIO_Lib);

        public Result SetAxisAcceleration(AxisID theAxis, double theAcceleration) => (Result)CLPKFMotionIO_Lib.SetAxisValue(m_pMotionIO_Lib, (int)theAxis, 4, theAcceleration);

        public Result SetAxisResolution(AxisID theAxis, double theResolution) => (Result)CLPKFMotionIO_Lib.SetAxisValue(m_pMotionIO_Lib, (int)theAxis, 3, theResolution);

        public Result SetTrajectoryVelocityPenUp(double theVelocity) => SetValue("VelocityPenUp", theVelocity);

        public Result SetTrajectoryVelocityPenDown(double theVelocity) => SetValue("VelocityPenDown", theVelocity);

        public Result GetTrajectoryVelocityPenUp(out double theVelocity) => GetValue("VelocityPenUp", out theVelocity);

        public Result GetTrajectoryVelocityPenDown(out double theVelocity) => GetValue("VelocityPenDown", out theVelocity);

        public Result SetTimesForDrilling(double thePenDown, double theDwellOn, double thePenUp, double theDwellOff) => SetTimes("Drilling", thePenDown, theDwellOn, thePenUp, theDwellOff);

        public Result SetTimesForMilling(double thePenDown, double theDwellOn, double thePenUp, double theDwellOff) => SetTimes("Milling", thePenDown, theDwellOn, thePenUp, theDwellOff);

        public Result GetTimesForDrilling(out double thePenDown, out double theDwellOn, out double thePenUp, out double theDwellOff)
        {
            GetValue("Drilling0", out thePenDown);
            GetValue("Drilling1", out theDwellOn);
            GetValue("Drilling2", out thePenUp);
            return GetValue("Drilling3", out theDwellOff);
        }

        public Result SetIOPort(MotionIOConstants.DigitalPorts thePortId, int thePortValue) => SetValue("Port" + (int)thePortId, thePortValue);

        public Result GetIOPort(MotionIOConstants.DigitalPorts thePortId, out int thePortValue)
        {
            Result result = GetValue("Port" + (int)thePortId, out double value);
            thePortValue = (int)value;
            return result;
        }

        public Result SetSimulatePenWithPort(uint thePort, int theValue) => SetValue("PenPort" + thePort, theValue);

        public Result EnableLaser(bool theSwitch, int theMode) => SetValue("Laser" + theMode, theSwitch ? 1 : 0);

        public Result SetTransactionId(uint theTransactionId) => SetValue("TransactionId", theTransactionId);

        public Result StartAxisProcesses(AxisID theAxis) => SetValue("AxisProcesses" + (int)theAxis, 1);

        private Result SetTimes(string theKind, double thePenDown, double theDwellOn, double thePenUp, double theDwellOff)
        {
            SetValue(theKind + "0", thePenDown);
            SetValue(theKind + "1", theDwellOn);
            SetValue(theKind + "2", thePenUp);
            return SetValue(theKind + "3", theDwellOff);
        }

        private Result SetValue(string theName, double theValue) => (Result)CLPKFMotionIO_Lib.SetValue(m_pMotionIO_Lib, theName, theValue);

        private Result GetValue(string theName, out double theValue)
        {
            double value;
            Result result = (Result)CLPKFMotionIO_Lib.GetValue(m_pMotionIO_Lib, theName, &value);
            theValue = value;
            return result;
        }
    

        /// <summary>
        /// Reads the axis' position (µm).
        /// </summary>
        public Result GetAxisPosition(AxisID theAxis, ref double thePosition)
        {
            double value = 0;
            Result result = (Result)CLPKFMotionIO_Lib.GetAxisValue(m_pMotionIO_Lib, (int)theAxis, 5, &value);
            if (result == 0)
            {
                thePosition = value;
            }
            return result;
        }

        /// <summary>
        /// Arc of theAngle_rad around the center (µm), absolute or relative to the position.
        /// </summary>
        public Result MoveArcAbsolute(double theCenterX, double theCenterY, double theAngle_rad) => (Result)CLPKFMotionIO_Lib.MoveArc(m_pMotionIO_Lib, theCenterX, theCenterY, theAngle_rad, false);

        public Result MoveArcRelative(double theCenterX, double theCenterY, double theAngle_rad) => (Result)CLPKFMotionIO_Lib.MoveArc(m_pMotionIO_Lib, theCenterX, theCenterY, theAngle_rad, true);

        public Result StopAxisProcesses(AxisID theAxis) => SetValue("AxisProcesses" + (int)theAxis, 0);

        public Result MoveAxisRelative(AxisID theAxis, double theDistance) => (Result)CLPKFMotionIO_Lib.MoveAxis(m_pMotionIO_Lib, (int)theAxis, theDistance, true);

        #region read back by the 035 machine settings
        public Result GetAxisAcceleration(AxisID theAxis, ref double theAcceleration)
        {
            double value = 0;
            Result result = (Result)CLPKFMotionIO_Lib.GetAxisValue(m_pMotionIO_Lib, (int)theAxis, 4, &value);
            theAcceleration = value;
            return result;
        }

        public Result GetTimesForMilling(ref double thePenDown, ref double theDwellOn, ref double thePenUp, ref double theDwellOff)
        {
            GetValue("Milling0", out thePenDown);
            GetValue("Milling1", out theDwellOn);
            GetValue("Milling2", out thePenUp);
            return GetValue("Milling3", out theDwellOff);
        }
        #endregion

        #region Script variables
        /// <summary>The prefix of a script variable in a script command (a name's value is the name itself).</summary>
        public const string SCTVariable = "SCTVariable";

        /// <summary>The script variable of the spindle's PWM.</summary>
        public const string SCT_Spindle = "SCT_Spindle";
        #endregion

        #region outputs at the end of a job
        public Result SetOutputsSafeState(bool theIsSafe) => SetValue("OutputsSafeState", theIsSafe ? 1 : 0);

        /// <summary>Each value goes to the controller when set: nothing is buffered to flush.</summary>
        public Result FlushOutputs() => Result.OK;
        #endregion
    }
}
