/*
 * Controls a tool clamp that opens and closes through one digital output, and runs fixed sequences
 * that hand a tool between the spindle clamp, an auxiliary clamp at the exchange position and a
 * tool magazine. Each transfer method first checks that the controller and the objects it needs
 * exist, returning ParameterConflict if any is missing. It then runs its steps in order: toolbox
 * down or up, spindle stop, axis moves and clamp changes. It returns the first result that is not
 * Ok and does not undo the steps already done. State reading, the operation counter and the
 * maintenance cycle return fixed values.
 */
#region Using Directives

using System;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Core.MotionIO.Enumerations;

#endregion

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
    /// <summary>
    /// Uses m_Pritalio and setClampStateByIoPort from the ToolClamp base; every step below reaches
    /// the machine through m_Pritalio.
    /// </summary>
    internal class AuxiliaryClamp_H100 : ToolClamp
    {
        #region Constants

        /// <summary>
        /// Passed as the settling time with every port write made in executeSetClampState.
        /// </summary>
        protected const int m_SettlingTime_ms = 1000;
        /// <summary>
        /// The only output this clamp drives; the open or close flag is written to this port.
        /// </summary>
        protected const MotionIOConstants.DigitalPorts m_ClampPort = MotionIOConstants.DigitalPorts.OUT6;
        protected const int m_PortValue_Open = 1;
        protected const int m_PortValue_Close = 0;

        #endregion

        #region Variables

        /// <summary>
        /// Yields null when the controller or its ToolController is missing, or when the current
        /// ToolExchange is not the auxiliary-clamp kind, because the as cast gives null. The
        /// exchange-position methods treat null as ParameterConflict.
        /// </summary>
        private GALDELIO.Pritalio.Machines.ToolControlling.ToolExchangeWithAuxiliaryClamp ToolExchange
        {
            get
            {
                return (m_Pritalio == null || m_Pritalio.ToolController == null) ? null :
                    m_Pritalio.ToolController.ToolExchange as GALDELIO.Pritalio.Machines.ToolControlling.ToolExchangeWithAuxiliaryClamp;
            }
        }

        #endregion

        #region Construtor and Destructor

        public AuxiliaryClamp_H100(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #endregion

        #region ClampInterface

        /// <summary>
        /// Always reads 0, and writes are discarded.
        /// </summary>
        protected override UInt32 ClampOperationCounter
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Sets spindle rotation to 0 and passes that result back; every sequence calls this after
        /// the first toolbox move and before any axis move, and stops if it fails.
        /// </summary>
        private Result preAuxClampOP()
        {
            Result theResult = m_Pritalio.SpindleMotor.SetRotation(0);
            return theResult;
        }

        /// <summary>
        /// theForceAsynchronous is not used: every change goes to the fixed port with the fixed
        /// settling time.
        /// </summary>
        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            Result theResult= setClampStateByIoPort(m_ClampPort, theOpen, m_SettlingTime_ms );
            return theResult;
        }

        /// <summary>
        /// Hands the tool from the spindle clamp to the exchange-position clamp. Order: toolbox
        /// down, spindle stop, move to the exchange position, open the exchange clamp, toolbox up,
        /// close the exchange clamp, open the spindle clamp, toolbox down. The exchange clamp is
        /// closed before the spindle clamp is opened.
        /// </summary>
        internal Result LayDownToolInExchangePosition()
        {
            if (m_Pritalio == null)
            {
                return Result.ParameterConflict;
            }
            else if (ToolExchange == null)
            {
                return Result.ParameterConflict ;
            }

            Result theResult;

            theResult = m_Pritalio.ToolBox.MoveDown();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = preAuxClampOP();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            // The target comes from settings, so the same position is used by
            // PickToolFromExchangePosition.
            theResult = m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = ToolExchange.ExchangePositionClamp.Open();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.ToolBox.MoveUp();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = ToolExchange.ExchangePositionClamp.Close();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Open, false);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.ToolBox.MoveDown();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            return Result.Ok;
        }

        /// <summary>
        /// Reverse of LayDownToolInExchangePosition. The spindle clamp is opened before the toolbox
        /// rises and closed while it is up. Only then does the exchange clamp open to let go, so
        /// the tool is taken by the spindle before it is released by the exchange clamp.
        /// </summary>
        internal Result PickToolFromExchangePosition()
        {
            if (m_Pritalio == null)
            {
                return Result.ParameterConflict;
            }
            else if (ToolExchange == null)
            {
                return Result.ParameterConflict;
            }

            Result theResult;

            theResult = m_Pritalio.ToolBox.MoveDown();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = preAuxClampOP();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Open, false);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.ToolBox.MoveUp();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Closed, false);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = ToolExchange.ExchangePositionClamp.Open();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.ToolBox.MoveDown();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            return Result.Ok;
        }

        /// <summary>
        /// Returns the active tool to its magazine spot. ActiveToolId 0 gives NoActiveTool. A
        /// negative id returns Ok with nothing moved. A magazine that is missing, an id greater
        /// than Count, an empty entry or a null position gives ParameterConflict before any motion
        /// starts.
        /// </summary>
        internal Result LayDownToolToMagazine()
        {
            if (m_Pritalio == null)
            {
                return Result.ParameterConflict;
            }
            else if (m_Pritalio.ToolController == null)
            {
                return Result.ParameterConflict;
            }

            Int32 theActiveTool = m_Pritalio.ToolController.ActiveToolId;
            if (theActiveTool == 0)
            {
                return Result.NoActiveTool;
            }
            else if (theActiveTool < 0)
            {
                return Result.Ok;
            }

            Result theResult;
            Point2D thePosition;
            Point2D newPoint;

            // Check the magazine spot of the active tool
            if (m_Pritalio.ToolController.ToolHolderMagazine == null)
            {
                return Result.ParameterConflict;
            }
            else if (m_Pritalio.ToolController.ToolHolderMagazine.Count < theActiveTool)
            {
                return Result.ParameterConflict;
            }
            else if (m_Pritalio.ToolController.ToolHolderMagazine[theActiveTool] == null)
            {
                return Result.ParameterConflict;
            }

            // A null magazine position is rejected below.
            thePosition = m_Pritalio.ToolController.ToolHolderMagazine[theActiveTool].Position;
            if (thePosition == null)
            {
                return Result.ParameterConflict;
            }

            theResult = m_Pritalio.ToolBox.MoveDown();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = preAuxClampOP();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            // Go to the position in front of the magazine spot
            newPoint = thePosition + new Point2D(m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolMagazineOutwardMovement_mm, 0);
            theResult = m_Pritalio.Movement.MoveAbs(newPoint);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.ToolBox.MoveUp();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            // Move the tool into the magazine spot
            theResult = m_Pritalio.Movement.MoveAbs(thePosition);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            // Now open clamp
            theResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Open, false);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.ToolBox.MoveDown();
            return theResult;
        }

        /// <summary>
        /// Fetches tool theTool from its magazine spot into the spindle clamp. Id 0, an id greater
        /// than Count, a missing magazine, an empty entry or a null position gives
        /// ParameterConflict. The spindle clamp is opened first, before any motion, so it can
        /// receive the tool.
        /// </summary>
        internal Result PickToolFromMagazine(Int32 theTool, PritalioToolType theToolType)
        {
            if (m_Pritalio == null)
            {
                return Result.ParameterConflict;
            }
            else if (m_Pritalio.ToolController == null)
            {
                return Result.ParameterConflict;
            }

            // Check the magazine spot of the tool
            if (m_Pritalio.ToolController.ToolHolderMagazine == null)
            {
                return Result.ParameterConflict;
            }
            else if (m_Pritalio.ToolController.ToolHolderMagazine.Count < theTool)
            {
                return Result.ParameterConflict;
            }
            else if (theTool == 0)
            {
                return Result.ParameterConflict;
            }
            else if (m_Pritalio.ToolController.ToolHolderMagazine[theTool] == null)
            {
                return Result.ParameterConflict;
            }

            Result theResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Open, false);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            // The position check comes after the clamp has already been opened, so a null position
            // leaves the clamp open.
            Point2D thePosition = m_Pritalio.ToolController.ToolHolderMagazine[theTool].Position;
            if (thePosition == null)
            {
                return Result.ParameterConflict;
            }

            theResult = m_Pritalio.ToolBox.MoveDown();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = this.preAuxClampOP();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            // Now go to the tool
            theResult = m_Pritalio.Movement.MoveAbs(thePosition);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.ToolBox.MoveUp();
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            // Grips the tool while the toolbox is up at the spot.
            theResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Closed, false);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            // And move out of the magazine spot
            Point2D newPoint = thePosition + new Point2D(m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolMagazineOutwardMovement_mm,0);
            theResult = m_Pritalio.Movement.MoveAbs(newPoint);
            if (theResult != Result.Ok)
            {
                return theResult;
            }

            theResult = m_Pritalio.ToolBox.MoveDown();
            return theResult;
        }

        #endregion

        /// <summary>
        /// Always reports Unknown with Fail, so callers never get a state read from the machine.
        /// </summary>
        public override Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            theState = ToolClampState.Unknown;
            return Result.Fail;
       }

        #region Override Functions

        /// <summary>
        /// Takes no action and always reports Ok.
        /// </summary>
        internal override Result CreateSafeStateForClamp()
        {
            return Result.Ok;
        }

        #endregion

        /// <summary>
        /// Always 0 for this clamp.
        /// </summary>
        protected override int clampMaintenanceCycle
        {
            get
            {
                return 0;
            }
        }
    }
}
