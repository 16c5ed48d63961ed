/*
 * Drives a tool clamp that is opened and closed through an I/O port, and runs tool transfers
 * between this clamp, the clamp at the tool-exchange position and the tool holder magazine. Each
 * transfer method first checks that the controller parts it needs exist. It then runs a fixed
 * series of toolbox down/up moves, absolute moves and clamp changes, and stops at the first step
 * that does not return Result.Ok. All steps act on the PritalioController handed to the base
 * constructor, and ToolExchange is looked up again on each access rather than cached.
 */
using GALDELIO.Core.Client.IContracts.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.SysMessage;
using GALDELIO.Core.IContracts.IMachine;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Auxiliaries.Clamp;
using GALDELIO.Machines.Pritalio.Communication;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.System;
using GALDELIO.Machines.Pritalio.Tooling;
using System;
using System.Linq;
using GALDELIO.Machines.Pritalio.ToolControlling;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.BasicFunctions;
using GALDELIO.Machines.Pritalio.Xml;
using GALDELIO.Xml;
using GALDELIO.Core.DataAccess;
using GALDELIO.Core.Utility.Xml;
using GALDELIO.Core.Xml;
using GALDELIO.Core.Xml.IContracts;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers 
    {
    internal class AuxiliaryClamp_H100 : ToolClamp 
    {
        #region I. Variablen

        protected const int m_SettlingTime_ms = 1000;
        protected const uint m_ClampPort = 20;
        protected const int m_PortValue_Open = 1;
        protected const int m_PortValue_Close = 0;

        /// <summary>
        /// Null when there is no controller or when the active ToolExchange is not the
        /// auxiliary-clamp kind; the transfer methods then return
        /// PritalioError_NoPritalioAvailable.
        /// </summary>
        private GALDELIO.Machines.Pritalio.ToolControlling.ToolExchangeWithAuxiliaryClamp ToolExchange
        {
            get
            {
                if (null == m_Pritalio || null == m_Pritalio.ToolController)
                {
                    return null;
                }
                return m_Pritalio.ToolController.ToolExchange as GALDELIO.Machines.Pritalio.ToolControlling.ToolExchangeWithAuxiliaryClamp;
            }
        }

        #endregion  I. Variablen

        #region II. Konstruktor

        public AuxiliaryClamp_H100(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #endregion  II. Konstruktor

        #region Memberfunktionen

        /// <summary>
        /// Reads always give 0 and writes are discarded, so this clamp keeps no count of its
        /// operations.
        /// </summary>
        protected override uint ClampOperationCounter
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Switches the clamp through setClampStateByIoPort on port m_ClampPort, passing
        /// m_SettlingTime_ms (1000 ms) as the settling time; theForceAsynchronous is not passed on.
        /// </summary>
        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            Result myResult = setClampStateByIoPort(m_ClampPort, theOpen, m_SettlingTime_ms);
            return myResult;
        }

        /// <summary>
        /// Hands the held tool to the exchange-position clamp and returns the first non-Ok step
        /// result, or Ok.
        /// </summary>
        internal Result LayDownToolInExchangePosition()
        {
            if (null == m_Pritalio)
            {
                return Result.PritalioError_NoPritalioAvailable;
            }

            if (null == ToolExchange)
            {
                return Result.PritalioError_NoPritalioAvailable;
            }

            // The toolbox is lowered before the absolute move, so the travel to the exchange
            // position happens with the toolbox down.
            Result myResult = m_Pritalio.ToolBox.MoveDown();
            if (Result.Ok != myResult)
            {
                return myResult;
            }

            myResult = m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm);
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            // The exchange clamp is opened before the toolbox rises, so it is open when the
            // toolbox comes up to it.
            myResult = ToolExchange.ExchangePositionClamp.Open();
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            myResult = m_Pritalio.ToolBox.MoveUp();
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            // The exchange clamp closes before this clamp opens at the next step, so at no step
            // are both clamps open while the toolbox is up.
            myResult = ToolExchange.ExchangePositionClamp.Close();
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            myResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Open);
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            myResult = m_Pritalio.ToolBox.MoveDown();
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            return Result.Ok;
        }

        /// <summary>
        /// Takes the tool from the exchange-position clamp, mirroring LayDownToolInExchangePosition
        /// with the roles of the two clamps swapped.
        /// </summary>
        internal Result PickToolFromExchangePosition()
        {
            if (null == m_Pritalio)
            {
                return Result.PritalioError_NoPritalioAvailable;
            }

            if (null == ToolExchange)
            {
                return Result.PritalioError_NoPritalioAvailable;
            }

            Result myResult = m_Pritalio.ToolBox.MoveDown();
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            myResult = m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolExchangePositionForAuxiliaryClamp_mm);
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            // This clamp is opened before the toolbox rises to the tool and is closed again before
            // the exchange clamp releases it.
            myResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Open);
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            myResult = m_Pritalio.ToolBox.MoveUp();
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            myResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Closed);
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            myResult = ToolExchange.ExchangePositionClamp.Open();
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            myResult = m_Pritalio.ToolBox.MoveDown();
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            return Result.Ok;
        }
        /// <summary>
        /// Returns the active tool to its magazine slot: it approaches from outside the slot, moves
        /// in, releases the tool and lowers the toolbox.
        /// </summary>
        internal Result LayDownToolToMagazine()
        {
            // The active tool id is used directly as the magazine index.
            int myToolIndex = m_Pritalio.ToolController.ActiveToolId;
            // An id of 0 yields ToolController_ToolSlotIsAlreadyActive, and a negative id returns
            // Ok without any motion.
            if (0 == myToolIndex)
            {
                return Result.ToolController_ToolSlotIsAlreadyActive;
            }
            if (0 > myToolIndex)
            {
                return Result.Ok;
            }
            // Any missing controller part, a magazine with fewer entries than the index, or an
            // empty slot yields PritalioError_NoPritalioAvailable.
            if (null == m_Pritalio || null == m_Pritalio.ToolController || null == m_Pritalio.ToolController.ToolHolderMagazine || m_Pritalio.ToolController.ToolHolderMagazine.Count < myToolIndex || null == m_Pritalio.ToolController.ToolHolderMagazine[myToolIndex])
            {
                return Result.PritalioError_NoPritalioAvailable;
            }
            Point2D myToolMagazinePosition = m_Pritalio.ToolController.ToolHolderMagazine[myToolIndex].Position;
            if (null == myToolMagazinePosition)
            {
                return Result.PritalioError_NoPritalioAvailable;
            }
            Result myResult = m_Pritalio.ToolBox.MoveDown();
            if (myResult != Result.Ok)
            {
                return myResult;
            }
            // The approach point is the slot position shifted along X by
            // ToolMagazineOutwardMovement_mm; for example, a slot at (100, 50) with an outward
            // movement of 20 gives (120, 50).
            Point2D myPositionOutside = myToolMagazinePosition + new Point2D(m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolMagazineOutwardMovement_mm, 0);
            myResult = m_Pritalio.Movement.MoveAbs(myPositionOutside);
            if (myResult != Result.Ok)
            {
                return myResult;
            }
            // The toolbox is raised only at the outside point; the move into the slot follows with
            // the tool up.
            myResult = m_Pritalio.ToolBox.MoveUp();
            if (myResult != Result.Ok)
            {
                return myResult;
            }
            myResult = m_Pritalio.Movement.MoveAbs(myToolMagazinePosition);
            if (myResult != Result.Ok)
            {
                return myResult;
            }
            myResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Open);
            if (myResult != Result.Ok)
            {
                return myResult;
            }
            // The result of the final lowering is returned directly, so a failure here is reported
            // even though the tool has already been released.
            myResult = m_Pritalio.ToolBox.MoveDown();
            return myResult;
        }
        /// <summary>
        /// Collects tool theTool from its magazine slot and leaves the slot by the outward point;
        /// theToolType is not used in the code shown here.
        /// </summary>
        internal Result PickToolFromMagazine(int theTool, PritalioToolType theToolType)
        {
            // Index 0 is rejected here along with missing controller parts, a short magazine or an
            // empty slot, all with PritalioError_NoPritalioAvailable.
            if (null == m_Pritalio || null == m_Pritalio.ToolController || null == m_Pritalio.ToolController.ToolHolderMagazine || m_Pritalio.ToolController.ToolHolderMagazine.Count < theTool || 0 == theTool || null == m_Pritalio.ToolController.ToolHolderMagazine[theTool])
            {
                return Result.PritalioError_NoPritalioAvailable;
            }
            // The clamp is opened before any motion, so it is already open when the toolbox rises
            // into the tool at the slot.
            Result myResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Open);
            if (Result.Ok != myResult)
            {
                return myResult;
            }
            Point2D myToolMagazinePosition = m_Pritalio.ToolController.ToolHolderMagazine[theTool].Position;
            if (null == myToolMagazinePosition)
            {
                return Result.PritalioError_NoPritalioAvailable;
            }

            myResult = m_Pritalio.Movement.MoveAbs(myToolMagazinePosition);
            if (myResult != Result.Ok)
            {
                return myResult;
            }
            myResult = m_Pritalio.ToolBox.MoveUp();
            if (myResult != Result.Ok)
            {
                return myResult;
            }
            // The clamp closes on the tool before the outward move, so the tool leaves the slot
            // held by this clamp.
            myResult = m_Pritalio.Clamp.SetClampState(ToolClampState.Closed);
            if (myResult != Result.Ok)
            {
                return myResult;
            }
            // The same outward offset as in LayDownToolToMagazine is used, so a tool leaves the
            // slot along the path that a returned tool takes to come in.
            Point2D myPositionOutside = myToolMagazinePosition + new Point2D(m_Pritalio.PritalioSettings.ToolExchangeSettings.ToolMagazineOutwardMovement_mm, 0);
            myResult = m_Pritalio.Movement.MoveAbs(myPositionOutside);
            if (myResult != Result.Ok)
            {
                return myResult;
            }
            myResult = m_Pritalio.ToolBox.MoveDown();

            return myResult;
        }
        /// <summary>
        /// The state cannot be read back from the hardware: theState is set to Unknown and
        /// NotImplemented is returned.
        /// </summary>
        public override Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            theState = ToolClampState.Unknown;
            return Result.NotImplemented;
        }


        #endregion Memberfunktionen
       
    }
}
