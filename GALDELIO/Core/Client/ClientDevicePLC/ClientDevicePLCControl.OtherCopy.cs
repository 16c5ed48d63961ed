/*
 * Exposes the PLC operations of the IPLC contract on a client device control, and in this class
 * each operation reports FUNCTION_NOT_AVAILABLE instead of exchanging anything with a PLC. Every
 * method takes the same path: mark the call with UtilityLastMethod.Begin under its own name, fix
 * the result code in a local, pass that code to UtilityLastMethod.End, and return it. Getters
 * first write a fixed default into their out parameter, so callers always receive a defined value
 * next to the code. An exception inside the try block is shown in a modal error box and turned
 * into FUNCTION_EXCEPTION_OCCURED. Every operation is virtual, so a derived class can replace it,
 * and construction binds resources and then stores the calling assembly's name in the client
 * settings.
 */
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.Controls;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace GALDELIO.Core.Client.ClientDevicePLC
{
    /// <summary>
    /// Combines the base device control with the IPLC contract; callers learn about failure from
    /// the returned Result rather than from exceptions, because every public operation here catches
    /// whatever its try block throws.
    /// </summary>
    public class ClientDevicePLCControl : ClientDeviceControl, IPLC
    {       
        #region constructor
        /// <summary>
        /// Runs the base constructor first, then binds resources, then records which assembly
        /// created the control; the last two steps run again for every new instance.
        /// </summary>
        public ClientDevicePLCControl() : base()
        {
            // Inherited call placed ahead of the settings write, so whatever it prepares is in
            // place before the assembly name is stored.
            BindResources();

            // GetCallingAssembly resolves the assembly whose code called this constructor, and
            // GetName().Name keeps only the simple name without version or culture; for example a
            // form in an assembly named Viewer that runs new ClientDevicePLCControl() yields
            // "Viewer", while a subclass constructor chaining through base() yields the subclass's
            // assembly.
            string callingAssemblyName = Assembly.GetCallingAssembly().GetName().Name;
            // Goes through the protected helper so the settings key is written in one place; a
            // later construction writes the key again with its own caller's name.
            SetCallingAssemblyName(callingAssemblyName);
        }
        #endregion

        #region methods

        /// <param name="theHandshakingState">PLC alive/handshaking state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetAliveHandshakingState(out HandshakingState theHandshakingState)
        {
            // Assigned before the try block so both the normal return and the catch path leave the
            // out value defined; a caller therefore reads OFF whenever the returned code is not a
            // success.
            theHandshakingState = HandshakingState.OFF;

            try
            {
                // The recorded name is a string literal, so renaming this method does not change
                // what UtilityLastMethod receives unless the text is edited as well.
                UtilityLastMethod.Begin("GetAliveHandshakingState");

                // Nothing is read from a PLC; this code is the result regardless of the device's
                // real handshaking state.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                // End gets the same local that is returned next, so on this path the recorded
                // outcome and the returned code agree.
                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                // Builds the text for the error box; for a Source of "Drv", a stack trace T and a
                // message "Timeout" it reads "Source:", a tab and Drv, a tab and T, a blank line,
                // "Reason:", then a tab and Timeout.
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                // MessageBox.Show is modal and blocks the calling thread until OK is pressed, so
                // the method returns only after the user dismisses the box.
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                // A code distinct from FUNCTION_NOT_AVAILABLE, so callers can tell a thrown
                // exception from an unsupported call; End is never reached on this path.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }


        /// <param name="theDebugMode">PLC debug mode</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetDebugMode(out DebugMode theDebugMode)
        {
            // OFF is what callers see alongside any non-success code; the value does not come from
            // the device.
            theDebugMode = DebugMode.OFF;

            try
            {
                // Only Begin and End can throw inside this try block, since the remaining
                // statements are a local assignment and a return.
                UtilityLastMethod.Begin("GetDebugMode");

                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {                
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Reached only after the error box closes; the out parameter still holds the OFF
                // written before the try block.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }


        /// <param name="theEmergencyStopState">PLC emergency stop state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetEmergencyStopState(out EmergencyStopState theEmergencyStopState)
        {
            // DISABLED comes back with every code this method returns, so a caller must check the
            // Result before acting on it as the real emergency stop state.
            theEmergencyStopState = EmergencyStopState.DISABLED;

            try
            {
                UtilityLastMethod.Begin("GetEmergencyStopState");

                // The answer does not depend on the device, so repeated calls give the same code
                // and the same DISABLED value.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {                
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                // The caller gets this code with DISABLED still in the out parameter, because that
                // assignment precedes the try block.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }


        /// <param name="theExecutionState">PLC execution state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetExecutionState(out ExecutionState theExecutionState)
        {
            // STOPPED is the value the caller receives on both return paths.
            theExecutionState = ExecutionState.STOPPED;

            try
            {
                UtilityLastMethod.Begin("GetExecutionState");

                // Fixed code; because the method is virtual, a derived class can override it and
                // produce a different state and code.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                // End is not called on this path, so this code reaches the caller but is never
                // passed to UtilityLastMethod.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }


        /// <param name="theOperatingMode">PLC Operating Mode</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetOperatingMode(out PLCOperatingMode theOperatingMode)
        {
            // AUTOMATIC is handed back whenever the code is not a success, so reading it without
            // checking the Result can mistake the default for the real mode.
            theOperatingMode = PLCOperatingMode.AUTOMATIC;

            try
            {
                UtilityLastMethod.Begin("GetOperatingMode");

                // Returned as is; no operating mode is requested from a PLC here.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }
        
        /// <param name="thePLCStep">Current PLC Step</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetPLCStep(out int thePLCStep)
        {
            // -1 is handed back with each code this method returns; for example a caller receiving
            // FUNCTION_NOT_AVAILABLE also reads thePLCStep as -1.
            thePLCStep = -1;

            try
            {
                UtilityLastMethod.Begin("GetPLCStep");

                // Same code on every call, so a loop polling the step until it changes never sees
                // a change.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                // The exception's Source, StackTrace and Message appear in the box; the exception
                // object itself is not rethrown to the caller.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="thePortNo">Port number of requested IO port</param>
        /// <param name="thePortState">PLC IO port state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetPort(int thePortNo, out IOPortState thePortState)
        {
            // OFF for any port number, since this default is written before anything else runs.
            thePortState = IOPortState.OFF;

            try
            {
                UtilityLastMethod.Begin("GetPort");

                // The result is the same for every thePortNo; port 3 and port -1 both return
                // FUNCTION_NOT_AVAILABLE together with OFF.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theAxisID">Requested axis ID </param>
        /// <param name="thePosition_mm">Current position of the requested axis in millimeters</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetPositionCurrent(AxisID theAxisID, out double thePosition_mm)
        {
            // 0.0 mm is also a plausible real position, so only the Result tells a caller whether
            // this value came from the axis.
            thePosition_mm = 0.0;

            try
            {
                UtilityLastMethod.Begin("GetPositionCurrent");

                // Same result for every AxisID passed in.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theAxisID">Requested axis ID </param>
        /// <param name="thePosition_mm">Target position of the requested axis in millimeters</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetPositionTarget(AxisID theAxisID, out double thePosition_mm)
        {
            // Defaults to 0.0 mm like GetPositionCurrent, so a caller comparing current and target
            // positions sees them equal whenever both calls return a non-success code.
            thePosition_mm = 0.0;

            try
            {
                UtilityLastMethod.Begin("GetPositionTarget");

                // No target is tracked anywhere in this class, so a preceding SetPositionAbs does
                // not change this answer.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theAxisID">Requested axis ID</param>
        /// <param name="theQuickStopState">Axis quick stop state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetQuickStopState(AxisID theAxisID, out QuickStopState theQuickStopState)
        {
            // DISABLED for any axis; set before the try block so the catch path hands it back too.
            theQuickStopState = QuickStopState.DISABLED;

            try
            {
                UtilityLastMethod.Begin("GetQuickStopState");

                // Returned without checking theAxisID, so an axis the machine does not have yields
                // the same code.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theType">Hardware configuration type</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result GetSystemConfigurationType(out SystemConfigurationType theType)
        {
            // The default is one specific configuration member rather than a neutral value, so a
            // caller that ignores the Result sees this configuration type as if the device had
            // reported it.
            theType = SystemConfigurationType.Fusion_3D_1000;

            try
            {
                UtilityLastMethod.Begin("GetSystemConfigurationType");

                // Fixed code; the configuration type is never determined here.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                // Returned after the user closes the box, with Fusion_3D_1000 still in the out
                // parameter.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }
               

        /// <param name="theAxisID">Requested axis ID </param>
        /// <param name="theSyncMode">Sync mode</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result ReferenceAxis(AxisID theAxisID, SyncMode theSyncMode)
        {              
            // This operation has no out parameter, so the try block is the first statement and the
            // caller gets only the Result.
            try
            {
                UtilityLastMethod.Begin("ReferenceAxis");

                // Returned for every axis and sync mode combination; no referencing takes place
                // here.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theInfoCode">The requested information</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result ResetInfo(InfoCode theInfoCode)
        {
            try
            {
                // Recorded under "ResetInfo" whatever theInfoCode holds.
                UtilityLastMethod.Begin("ResetInfo");

                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <returns>Result Success or generic error code</returns>
        public virtual Result ResetPLC()
        {
            try
            {
                // Takes no arguments, so every call records the same name and returns the same
                // code unless Begin or End throws.
                UtilityLastMethod.Begin("ResetPLC");

                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {                
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                // Same conversion as in every other operation, so callers can handle
                // FUNCTION_EXCEPTION_OCCURED in one place for the whole interface.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theHandshakingState">PLC alive/handshaking state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetAliveHandshakingState(HandshakingState theHandshakingState)
        {
            try
            {
                UtilityLastMethod.Begin("SetAliveHandshakingState");

                // The requested state is not stored, so a later GetAliveHandshakingState still
                // reports OFF.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theDebugMode">PLC debug mode</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetDebugMode(DebugMode theDebugMode)
        {
            try
            {
                UtilityLastMethod.Begin("SetDebugMode");

                // This setter and its getter share no state: SetDebugMode followed by GetDebugMode
                // yields OFF from the getter regardless of the mode passed.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theEmergencyStopState">PLC emergency stop state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetEmergencyStopState(EmergencyStopState theEmergencyStopState)
        {
            try
            {
                UtilityLastMethod.Begin("SetEmergencyStopState");

                // Nothing is changed, so calling this with any emergency stop state leaves
                // GetEmergencyStopState returning DISABLED.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theExecutionState">PLC execution state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetExecutionState(ExecutionState theExecutionState)
        {
            try
            {
                UtilityLastMethod.Begin("SetExecutionState");

                // Returns FUNCTION_NOT_AVAILABLE for every ExecutionState, including STOPPED, the
                // value the getter reports.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theInfoCode">The requested information</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetInfo(InfoCode theInfoCode)
        {
            try
            {
                // Pairs with ResetInfo by name only; each records its own method name and returns
                // the same fixed code.
                UtilityLastMethod.Begin("SetInfo");

                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetNextPLCStep()
        {
            try
            {
                UtilityLastMethod.Begin("SetNextPLCStep");

                // No step counter is kept, so after this call GetPLCStep still yields -1.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theOperatingMode">PLC Operating Mode</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetOperatingMode(PLCOperatingMode theOperatingMode)
        {
            try
            {
                UtilityLastMethod.Begin("SetOperatingMode");

                // Whatever mode is passed, GetOperatingMode afterwards still reports AUTOMATIC.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }
       
        /// <param name="thePLCStep">The PLC Step that should become active</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetPLCStep(int thePLCStep)
        {
            try
            {
                UtilityLastMethod.Begin("SetPLCStep");

                // Any integer, including negative values and the -1 default of GetPLCStep,
                // produces this same code.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                // The box appears on the thread that called SetPLCStep, and that thread stays
                // blocked until OK is pressed.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="thePortNo">Port number of requested IO port</param>
        /// <param name="thePortState">PLC IO port state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetPort(int thePortNo, IOPortState thePortState)
        {
            try
            {
                UtilityLastMethod.Begin("SetPort");

                // Neither thePortNo nor thePortState affects the result.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }


        /// <param name="theAxisID">Requested axis ID</param>
        /// <param name="thePosition_mm">Position to be set in millimeters</param>
        /// <param name="theSyncMode">Sync mode</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetPositionAbs(AxisID theAxisID, double thePosition_mm, SyncMode theSyncMode)
        {
            try
            {
                UtilityLastMethod.Begin("SetPositionAbs");

                // Absolute, relative and zeroing moves all return this code, so a sequence such as
                // SetPositionAbs then WaitTargetPositionReached stops at the first non-success
                // code.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theAxisID">Requested axis ID</param>
        /// <param name="thePosition_mm">Position to be set in millimeters</param>
        /// <param name="theSyncMode">Sync mode</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetPositionRel(AxisID theAxisID, double thePosition_mm, SyncMode theSyncMode)
        {
            try
            {
                UtilityLastMethod.Begin("SetPositionRel");

                // A relative move of 5.0 mm leaves GetPositionCurrent reporting 0.0 mm afterwards,
                // since no position is held in this class.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theAxisID">Requested axis ID</param>
        /// <param name="thePosition">Position that shall be set to '0'</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetPositionZero(AxisID theAxisID, double thePosition)
        {
            try
            {
                UtilityLastMethod.Begin("SetPositionZero");

                // The same code for any thePosition value, zero and negative values included.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetPreviousPLCStep()
        {
            try
            {
                UtilityLastMethod.Begin("SetPreviousPLCStep");

                // Mirrors SetNextPLCStep: no step is changed and the code is fixed.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theAxisID">Requested axis ID</param>
        /// <param name="theQuickStopState">Axis quick stop state</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetQuickStopState(AxisID theAxisID, QuickStopState theQuickStopState)
        {
            try
            {
                UtilityLastMethod.Begin("SetQuickStopState");

                // A later GetQuickStopState for the same axis still reports DISABLED.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theType">Hardware configuration type</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result SetSystemConfigurationType(SystemConfigurationType theType)
        {
            try
            {
                UtilityLastMethod.Begin("SetSystemConfigurationType");

                // Passing another configuration type does not change what
                // GetSystemConfigurationType reports afterwards.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theAxisID">Requested axis ID</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result StoreReferenceOffset(AxisID theAxisID)
        {
            try
            {
                UtilityLastMethod.Begin("StoreReferenceOffset");

                // Nothing is stored for the axis, so no offset exists for any later call to use.
                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <param name="theAxisID">Requested axis ID</param>
        /// <param name="theTimeout_ms">Timeout in milliseconds</param>
        /// <returns>Result Success or generic error code</returns>
        public virtual Result WaitTargetPositionReached(AxisID theAxisID, int theTimeout_ms)
        {
            try
            {
                // Returns at once unless the error box is shown; a timeout of 0 and one of 10000
                // both come back immediately with this code.
                UtilityLastMethod.Begin("WaitTargetPositionReached");

                Result aResultCode = Result.FUNCTION_NOT_AVAILABLE;

                UtilityLastMethod.End(aResultCode);

                return aResultCode;
            }
            catch (Exception aException)
            {
                String aText = String.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}",
                                             aException.Source,
                                             aException.StackTrace,
                                             aException.Message);
                MessageBox.Show(aText, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                // Because the wait returns this code, a caller cannot read it as a timeout
                // expiring; it means Begin or End threw.
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }


        #endregion

        /// <summary>
        /// Sets the name of the calling assembly in the settings
        /// </summary>
        protected void SetCallingAssemblyName(string Name)
        {
            // Writes under the fixed key "CallingAssemblyName", the key the constructor's lookup
            // ends up in; Name is passed on without any check, so whatever the caller supplies, an
            // empty string included, is what gets stored.
            ClientSettings.Set("CallingAssemblyName", Name);
        }
    }
}
