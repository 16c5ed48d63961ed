using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches
{
    /// <summary>
    /// Base for cover and pressure monitoring. Caches the last known cover and pressure state,
    /// fires events only on real changes, and leaves the hardware access to the abstract execute
    /// methods.
    /// </summary>
    [ComVisible(false)]
    public abstract class Cover
    {
        /// <summary>
        /// Owner that supplies I/O access, application mode, status light and the event sink; it is
        /// dereferenced without a null check everywhere.
        /// </summary>
        protected PritalioController m_Pritalio;
        protected bool m_IsCurrentlySwitchedOn;
        protected bool m_IsPressureControlNecessary;

        /// <summary>
        /// UNKNOWN means "not read yet or I/O unusable" and forces the next GetCoverState to go to
        /// the machine.
        /// </summary>
        protected CoverState m_CoverState;
        protected PressureState m_PressureState;

        protected bool m_IsCoverControlled;
        protected bool m_IsFastStopActive;

        private string m_LogFileName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Cover(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            m_IsCurrentlySwitchedOn = false;
            m_CoverState = CoverState.UNKNOWN;
            m_PressureState = PressureState.UNKNOWN;
            m_IsCoverControlled = false;
            m_IsFastStopActive = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetCoverState(out CoverState theState, bool theForceReadFromMachine)
        {
            // Reads hardware only when forced or when nothing is cached; otherwise the cached
            // state is returned with SUCCESS.
            if (theForceReadFromMachine || (m_CoverState == CoverState.UNKNOWN))
            {
                bool isOpen = false;
                Result res = executeGetCoverState(ref isOpen);
                switch (res)
                {
                    // I/O not usable: drop the cache so the next call reads again, but keep the
                    // IO_NOT_OPERATABLE result so callers can treat it as "not monitored".
                    case Result.IO_NOT_OPERATABLE:
                        m_CoverState = CoverState.UNKNOWN;
                        break;

                    // Goes through CoverStateChanged so the cover event fires only when the state
                    // really changes.
                    case Result.SUCCESS:
                        if (isOpen)
                            res = CoverStateChanged(CoverState.OPEN);
                        else
                            res = CoverStateChanged(CoverState.CLOSED);
                        break;

                    // The cached state is kept as it is, so theState still reports the last known
                    // value alongside NOT_FOUND.
                    case Result.NOT_FOUND:
                        res = Result.NOT_FOUND;
                        isOpen = (CoverState.CLOSED != m_CoverState);
                        break;

                    // Any other failure clears the cache to UNKNOWN; callers then see UNKNOWN and
                    // the error result.
                    default:
                        isOpen = true;
                        m_CoverState = CoverState.UNKNOWN;
                        break;
                }
                theState = m_CoverState;
                return res;
            }//fi m_CoverState

            theState = m_CoverState;
            return Result.SUCCESS;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetPressureState(ref bool isPressureOK, bool theForceReadFromMachine)
        {
            // Same caching rule as GetCoverState; any result other than SUCCESS or
            // IO_NOT_OPERATABLE leaves the cache untouched.
            if (theForceReadFromMachine || (m_PressureState == PressureState.UNKNOWN))
            {
                Result res = executeGetPressureState(ref isPressureOK);
                switch (res)
                {
                    case Result.IO_NOT_OPERATABLE:
                        m_PressureState = PressureState.UNKNOWN;
                        break;

                    case Result.SUCCESS:
                        if (isPressureOK)
                            res = PressureStateChanged(PressureState.OK);
                        else
                            res = PressureStateChanged(PressureState.LOW);
                        break;
                }
                return res;
            }//fi m_PressureState

            // Cached UNKNOWN is not LOW, so this reads as OK; only a cached LOW reports false.
            isPressureOK = (PressureState.LOW != m_PressureState);
            return Result.SUCCESS;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result PressureStateChanged(PressureState theState)
        {
            // UNKNOWN is rejected here, unlike CoverStateChanged, so the pressure cache can only
            // become UNKNOWN through an IO_NOT_OPERATABLE read.
            if (PressureState.UNKNOWN == theState)
                return Result.NOT_EXECUTABLE;

            if (m_PressureState != theState)
            {
                m_PressureState = theState;
                m_Pritalio.EventsAndMessages.firePressureEvent(theState);
            }
            return Result.SUCCESS;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SwitchFastStop(bool theFastStopActive)
        {
            // The status light is refreshed even if switching failed, so it reflects whatever
            // state the controller kept.
            Result res = executeSwitchFastStop(theFastStopActive);
            m_Pritalio.StatusLight.UpdateStatusLight();
            return res;
        }

        public bool IsCoverControlled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_IsCoverControlled;
            }
        }

        public bool IsFastStopActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_IsFastStopActive;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Result CoverStateChanged(CoverState theState)
        {
            // Going to UNKNOWN only clears the cache and fires no event, so listeners see only
            // OPEN and CLOSED.
            if (CoverState.UNKNOWN == theState)
            {
                m_CoverState = theState;
                return Result.SUCCESS;
            }
            if (m_CoverState != theState)
            {
                m_CoverState = theState;
                m_Pritalio.EventsAndMessages.fireCoverEvent(theState);
            }
            return Result.SUCCESS;
        }

        /*
        @concept : Operation is allowed if machine is in service mode or:
            - not disrupted by open cover
            - not disrupted by pressure too low

        @return Result : 
            - SUCCESS - mode service or Operation allowed according to errorlists
            - !SUCCESS otherwise
        */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result IsOperatonAllowed(bool theForceReadFromMachine)
        {
            // In service mode an unforced check passes without touching hardware; a forced check
            // still reads both switches to refresh the cache.
            if (!theForceReadFromMachine && (ApplicationMode.SERVICE == m_Pritalio.ApplicationMode))
                return Result.SUCCESS;

            Result res = checkCoverAllowed(theForceReadFromMachine);
            // IO_NOT_OPERATABLE means the cover is not monitored on this machine, so the check
            // goes on to pressure.
            if (Result.SUCCESS != res && Result.IO_NOT_OPERATABLE != res)
                return res;

            //Maschine da - jetzt prüfen, ob Pressure überwacht werden muss
            Result erg = checkPressureAllowed(theForceReadFromMachine);
            // Unmonitored pressure does not block machining.
            if (Result.IO_NOT_OPERATABLE == erg)
                return Result.SUCCESS;

            return erg;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        [Conditional("CoverLogging")]
        internal void Log(string theMessage, params object[] theParams)
        {
            // Logging failures are reported to the user instead of being thrown, so a broken log
            // path cannot stop a machine operation.
            try
            {
                // The file name is built once per instance from the date at first use, so a
                // session running past midnight keeps writing to the same file.
                if (String.IsNullOrEmpty(m_LogFileName))
                {
                    m_LogFileName = String.Empty;
                    m_Pritalio.AddPathInformation(ref m_LogFileName);
                    m_LogFileName += String.Format(@"CoverLog\Log_{0}.txt", (Object)PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.Date));
                    PritalioUtility.CreateDirectoryForFile(m_LogFileName);
                }

                StreamWriter w = File.AppendText(m_LogFileName);
                w.WriteLine("-----------------");
                w.WriteLine(String.Format(theMessage, theParams));

                StackTrace stackTrace = new StackTrace();
                w.WriteLine(stackTrace.ToString());

                w.WriteLine(String.Format("Current State: {0}", m_CoverState));
                w.WriteLine("-----------------");
                w.Flush();
                w.Close();
            }
            catch (Exception ex)
            {
                // Keeps the message format argument non-null when the path could not be built.
                if (String.IsNullOrEmpty(m_LogFileName))
                    m_LogFileName = String.Empty;
                m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, ex, "Error logging to {0}.", new object[] { m_LogFileName });
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result checkPressureAllowed(bool theForceReadFromMachine)
        {
            bool isPressureOK = true;
            Result erg = GetPressureState(ref isPressureOK, theForceReadFromMachine);
            // A read error blocks only outside service mode; in service mode it falls through to
            // SUCCESS.
            if ((Result.SUCCESS != erg) && (Result.IO_NOT_OPERATABLE != erg))
            {
                if (ApplicationMode.SERVICE != m_Pritalio.ApplicationMode)
                    return erg;
            }
                else
                {
                    if (Result.IO_NOT_OPERATABLE == erg)
                        return Result.SUCCESS;

                    // A low reading from the cache is confirmed by one forced read before it
                    // blocks, so a stale LOW does not stop machining.
                    if (((ApplicationMode.SERVICE != m_Pritalio.ApplicationMode) && !isPressureOK))
                    {
                        if (!theForceReadFromMachine)
                        {
                            erg = GetPressureState(ref isPressureOK, true);
                            if ((Result.SUCCESS != erg) && (Result.IO_NOT_OPERATABLE != erg))
                                return erg;
                        }

                        if (!isPressureOK)
                            return Result.PRESSURE_TOO_LOW;
                    }//fi Service Mode
                }//esle Operation not controlled
            return Result.SUCCESS;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result checkCoverAllowed(bool theForceReadFromMachine)
        {
            CoverState cvs = CoverState.UNKNOWN;
            Result res = GetCoverState(out cvs, theForceReadFromMachine);
            // A read error is tolerated in service mode and blocks otherwise.
            if ((Result.SUCCESS != res) && (Result.IO_NOT_OPERATABLE != res))
            {
                if (ApplicationMode.SERVICE == m_Pritalio.ApplicationMode)
                    return Result.SUCCESS;
                return res;
            }

            if (Result.IO_NOT_OPERATABLE == res)
                return Result.SUCCESS;

            //Richtige Maschine gefunden, jetzt prüfen, auf das Cover überwacht werden muss
            if (ApplicationMode.SERVICE != m_Pritalio.ApplicationMode)
            {
                // An open cover is accepted while teaching the 2.5D material height is active.
                if ((CoverState.CLOSED != cvs) && !m_Pritalio.ActiveOperations.Contains(ActiveOperation.TeachMaterialHeight25D))
                {
                    if (!theForceReadFromMachine)
                    {
                        // Lets pending UI messages run and waits briefly so a queued cover event
                        // can update the cache before it is checked again.
                        Application.DoEvents();
                        Thread.Sleep(5);
                        Application.DoEvents();
                        // Reads the cache rather than the hardware; the cache may have been
                        // updated by the events processed above.
                        res = GetCoverState(out cvs, false);
                        if ((Result.SUCCESS != res) && (Result.IO_NOT_OPERATABLE != res))
                            return res;
                    }//fi theForceReadFromMachine

                    if (CoverState.CLOSED != cvs)
                        return Result.COVER_OPEN;
                }//fi not closed
                return Result.SUCCESS;
            }
            else
                return Result.SUCCESS;
        }


        /// <summary>
        /// Must set isCoverOpen only on SUCCESS; IO_NOT_OPERATABLE means the machine has no cover
        /// switch.
        /// </summary>
        protected abstract Result executeGetCoverState(ref bool isCoverOpen);
        protected abstract Result executeGetPressureState(ref bool isPressureOK);
        protected abstract Result executeSwitchFastStop(bool theFastStopActive);
        public abstract Result SwitchCoverControl(bool isControlled);
    }
}
