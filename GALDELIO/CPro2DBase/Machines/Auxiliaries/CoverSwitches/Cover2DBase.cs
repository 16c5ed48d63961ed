using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Pritalio.Machines;
using System.Threading;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches
{
    /// <summary>
    /// Base for cover and pressure monitoring. Caches the last known cover and pressure state,
    /// fires events only on real changes, and leaves the hardware access to the abstract execute
    /// methods.
    /// </summary>
    [ComVisible(false)]
    public abstract class Cover2DBase
    {
        /// <summary>
        /// Owner that supplies I/O access, application mode, status light and the event sink; it is
        /// dereferenced without a null check everywhere.
        /// </summary>
        protected Machine2D m_Machine;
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Cover2DBase(Machine2D theMachine)
        {
            m_Machine = theMachine;
            m_IsCurrentlySwitchedOn = false;
            m_CoverState = CoverState.UNKNOWN;
            m_PressureState = PressureState.UNKNOWN;
            m_IsCoverControlled = false;
            m_IsFastStopActive = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result GetCoverState(ref CoverState theState, bool theForceReadFromMachine)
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
        public Result SwitchFastStop(bool theFastStopActive)
        {
            // The status light is refreshed even if switching failed, so it reflects whatever
            // state the controller kept.
            Result res = executeSwitchFastStop(theFastStopActive);
            m_Machine.StatusLight.UpdateStatusLight();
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
                m_Machine.CommunicationController.fireCoverEvent(theState);
            }
            return Result.SUCCESS;
        }

        /// <summary>
        /// Whether an operation is allowed with the current cover (and pressure) state.
        /// </summary>
        public abstract Result IsOperatonAllowed(bool theForceReadFromMachine);

        /// <summary>
        /// Whether this instance stands for a real cover.
        /// </summary>
        public abstract bool IsRealCover { get; }

        protected abstract Result executeGetCoverState(ref bool isCoverOpen);
        protected abstract Result executeGetPressureState(ref bool isPressureOK);
        protected abstract Result executeSwitchFastStop(bool theFastStopActive);
        public abstract Result SwitchCoverControl(bool isControlled);
    }
}
