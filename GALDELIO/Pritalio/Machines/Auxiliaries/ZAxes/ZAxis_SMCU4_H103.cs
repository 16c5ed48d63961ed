using System;
using System.Windows.Forms; //form

using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;

using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Machine;

using GALDELIO.Core.Client.IContracts.Enumerations.Type;//InfoType
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.CPro2DBase.Machines.Common;


namespace GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes
{
    /// <summary>
    /// Class handling the z axis of the SMCU4 machine
    /// </summary>
    public class ZAxis_SMCU4_H103 : ZAxis_SMCU4
    {
        #region public constructors

        public ZAxis_SMCU4_H103(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #endregion
        #region public override properties

        /// <summary>
        /// axis code of the axis
        /// </summary>
        /// <remarks>Z1 = 4, Z2 = 5</remarks>
        public override AxisID ZAxisCode
        {
            get
            {
                return AxisID.Z2;
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Ask, whether the maximum of the axis is not from a mechanical max position, but from a corrected value, e.g. maxZ2
        /// </summary>
        /// <returns></returns>
        protected override bool getUseMaxZ2AsMaxValue()
        {
            return true;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Move the z axes to the maximum
        /// </summary>
        /// <returns></returns>
        public override Result MoveToMax()
        {
            // Drives to the corrected MaxZ2_mm setting rather than a mechanical end stop, which
            // matches getUseMaxZ2AsMaxValue returning true; MoveAbsZ still applies every limit,
            // cover and pen check.
            return MoveAbsZ(m_Pritalio.Settings2D.Dimensions.MaxZ2_mm);
        }//MoveToMax


        /// <summary>
        /// Returns true, if the z axis is at its maximum z2 value
        /// </summary>
        public override Boolean IsIn25DMode
        {
            get
            {
                // get the position from the axis
                double aZ_mm = 0;

                ReadMachinePosition(ref aZ_mm);

                // Within 0.001 mm (one motor step at 1000 steps/mm) counts as at MaxZ2, so
                // rounding in the read position does not hide that mode. A failed read leaves
                // aZ_mm at 0 and returns false unless MaxZ2 is itself within 0.001 of 0.
                if (Math.Abs(aZ_mm - m_Pritalio.Settings2D.Dimensions.MaxZ2_mm) <= 0.001)
                {
                    return true;
                }

                return false;
            }
        }//IsIn25DMode

        #endregion

        #region protected methods

        /// <summary>
        /// Ask, whether the movement is allowed
        /// Input in mm
        /// </summary>
        /// <param name="theZ_mm">target z position</param>
        /// <param name="theIsRelative">target position is relative</param>
        /// <returns>Returns Ok, if the movement is allowed</returns>
        /// <remarks></remarks>
        protected override Result isZMovementAllowed(double theZ_mm, Boolean theIsRelative)
        {
            double aPosition_mm;
            Point2D aExpectedPosition;
            Point2D aLaserOffset;
            Result aResult;

            // is the target position valid at all?
            if (isZPositionValid(theZ_mm, theIsRelative) == false)
            {
                return Result.BoundaryError;
            }

            if (IsFullAxis == false)
            {
                return Result.Ok;
            }

            // calculate the absolute position of the z axis
            if (theIsRelative == true) // if move is relative, move relative
            {
                // A relative request is resolved against the expected position, not a fresh
                // machine read, so queued moves that have not finished are taken into account.
                aPosition_mm = this.ExpectedZPosition_mm + theZ_mm;
            }
            else // if move is absolute, move in absolute coordinates
            {
                aPosition_mm = theZ_mm;
            }

            // no further checks for these hosts and modes
            if (IsFullAxis == false
                || HostApplication.HDPWCMD == m_Machine.Host
                || HostApplication.HDPGUI == m_Machine.Host
                || m_Machine.ApplicationMode == ApplicationMode.Simulation)
            {
                return Result.Ok;
            }

            aExpectedPosition = m_Machine.Movement.GetExpectedPosition();

            // with the laser tool the laser offset has to be taken into account
            if (m_Pritalio.Pen.CurrentToolType == PritalioToolType.LASER
                && (m_Pritalio.MachineType == PritalioTypes.VIRTUALLASER
                    || m_Pritalio.MachineType == PritalioTypes.VIRTUAL
                    || m_Pritalio.MachineType == PritalioTypes.H103))
            {
                // Placeholder only; GetLaserOffset sets the out parameter before it is used.
                aLaserOffset = new Point2D(-9999, -9999);

                // The lookup can fail, and its Result is handed back unchanged rather than turned
                // into a BoundaryError.
                aResult = m_Pritalio.Movement.GetLaserOffset(aExpectedPosition, out aLaserOffset);
                if (aResult != Result.Ok)
                {
                    return aResult;
                }

                // With the laser it is the laser spot, at the expected position plus the offset,
                // that has to lie inside the working area, not the tool head itself.
                if (aExpectedPosition != null
                    && m_Machine.Settings2D.WorkingArea_mm.IsInside(aExpectedPosition + aLaserOffset))
                {
                    return isMovementAllowedInsideWorkingArea(aPosition_mm);
                }

                return isZMovementAllowedOutsideWorkingArea(aPosition_mm);
            }

            // A null expected position counts as outside the working area and gets the
            // outside-area rules.
            if (aExpectedPosition != null
                && m_Machine.Settings2D.WorkingArea_mm.IsInside(aExpectedPosition))
            {
                return isMovementAllowedInsideWorkingArea(aPosition_mm);
            }

            return isZMovementAllowedOutsideWorkingArea(aPosition_mm);
        }//isZMovementAllowed

        #endregion

        #region public methods

        /// <summary>
        /// Move the axes to position theZ
        /// </summary>
        /// <param name="theZ_mm">target z position</param>
        /// <returns>Result</returns>
        /// <remarks>Z1 and Z2 have 1000 steps/mm</remarks>
        public override Result MoveAbsZ(double theZ_mm)
        {
            // round tiny negative values to zero
            if (theZ_mm < 0 && theZ_mm > -0.001)
            {
                theZ_mm = 0;
            }

            // is this axis available at all?
            if (m_Machine.MotionIO == null)
            {
                return Result.NotSupported;
            }

            Result aResult;//isZATBMovementAllowed

            // Check ZAT limits
            aResult = isZATBMovementAllowed(theZ_mm);

            if (aResult == Result.BoundaryError)
            {
                if (m_Machine.Host == HostApplication.HDPWCMD || m_Machine.BaseCommunicationController == null)
                {
                    UI.UIHelper.ShowServiceInfo(m_Machine.MainApplicationForm, "" + theZ_mm + "");
                }
                else
                {
                    m_Machine.BaseCommunicationController.ExecuteMessageNeeded(this, MessageEventType.BoundaryError, InfoType.Error);
                }

                return aResult;
            }

            if (aResult != Result.Ok)
            {
                return aResult;
            }

            // The cover and pen checks run only after the limit check has passed, so a move out of
            // range is always reported as a BoundaryError first.
            Result aCoverResult = m_Machine.BaseCoverController.IsOperatonAllowed(false);
            if (aCoverResult != Result.Ok)
            {
                return aCoverResult;
            }

            Result aPenResult = checkPenState(theZ_mm);
            if (aPenResult != Result.Ok)
            {
                return aPenResult;
            }

            double aZ_mm = 0;
            Result aResult2;//ReadMachinePosition

            // read current z position
            aResult2 = ReadMachinePosition(ref aZ_mm);

            // be sure, no transaction is active
            m_Machine.BaseTransactionController.SetTransactionIdInMotionIO();

            Result aMoveResult = Result.Undefined;

            ThreadSafeAccess.InvokeIfRequired(m_Machine.MotionIO,
                delegate
                {
                    // The controller takes steps, at 1000 steps/mm, e.g. 12.345 mm is sent as
                    // 12345. The call is marshalled to the thread that owns MotionIO.
                    aMoveResult = m_Machine.MotionIO.MoveAxisAbsolute(this.ZAxisCode, theZ_mm * 1000);
                });

            // if error occured, return
            if (aMoveResult != Result.Ok)
            {
                // Any controller failure is folded into MoveError, so the exact cause is lost
                // here.
                return Result.MoveError;
            }

            // wait until the machine is synchronized
            if (m_Machine.ProcessingMode == ProcessingMode.Synchronous)
            {
                // The lifetime data below is updated only after synchronisation has succeeded; a
                // failed wait returns early and the move is not counted.
                Result aWaitResult = Result.Undefined;

                ThreadSafeAccess.InvokeIfRequired(m_Machine.MotionIO,
                    delegate
                    {
                        aWaitResult = m_Machine.SynchronizeMachine();
                    });

                if (aWaitResult != Result.Ok)
                {
                    return aWaitResult;
                }
            }

            // update the life time data
            if (aResult2 == Result.Ok && aZ_mm >= -0.001 && m_Machine.Settings2D.BaseLifeTime != null)
            {
                // Counted in whole micrometres, with the fraction cut off, e.g. a move from 2.5 to
                // 0.75 mm adds 1750 um. Each move adds its own truncated value.
                m_Machine.Settings2D.BaseLifeTime.TotalDistanceZ2_um += (ulong)(1000 * Math.Abs(aZ_mm - theZ_mm));
            }

            return Result.Ok;
        }//MoveAbsZ

        #endregion

        #region private methods

        /// <summary>
        /// Ask, whether the movement with the ZAT component is allowed
        /// Input in mm
        /// </summary>
        /// <param name="theZ_mm">target z position</param>
        /// <returns>Returns Ok, if the movement is allowed</returns>
        /// <remarks></remarks>
        private Result isZATBMovementAllowed(double theZ_mm)
        {
            // Zero is allowed and the upper limit MaxZ2_mm is inclusive; callers must round tiny
            // negative values before calling.
            if (theZ_mm < 0)
            {
                return Result.BoundaryError;
            }

            if (theZ_mm > m_Pritalio.Settings2D.Dimensions.MaxZ2_mm)
            {
                return Result.BoundaryError;
            }

            return Result.Ok;
        }//isZATBMovementAllowed.
        #endregion
    } //ZAxis_SMCU4_H103
}//GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes
