#region using

using System; 
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts; 
using GALDELIO.Core.Utility;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam;
using Laser;
using System.Runtime.InteropServices;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using Laser;

#endregion using

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Laser
{
    /// <summary>
    /// Base class for Pritalio devices.
    /// </summary>
    [ComVisibleAttribute(false)]
    public abstract class Beam_Pritalio : Beam_Base
    {
        #region fields
        protected Machine.PritalioController m_Pritalio;

        /// <summary>
        /// Instance of the current active tool
        /// </summary>
        protected ToolInstance m_ActiveLaserTool;

        /// <summary>
        /// Status of the beam device.
        /// </summary>
        protected LaserState m_LaserStatus;

        /// <summary>
        /// Readiness of the beam device for power emission.
        /// </summary>
        private bool warmUpIsReady;

        #endregion fields

        /// <summary>
        /// State
        /// </summary>
        public enum LaserState
        {
            /// <summary>
            /// The numeric values are explicit, so code that stores or exchanges the state as a
            /// number keeps its meaning; renumbering would change it.
            /// </summary>
            EMISSION = 0,
            WARMUP = 1,
            STANDBY = 2,
            READY = 3,
            ERROR = 4,
            FUNCTION_NOT_AVAILABLE = 5,
            NOT_INITIALIZED = 6,
            CALIBRATION = 7,
            EMISSIONREADY = 8,
            ON = EMISSION
        }

        #region properties

        /// <summary>
        /// Holds a reference to the Pritalio object
        /// </summary>
        public Machine.PritalioController Pritalio
        {
            get
            {
                return m_Pritalio;
            }
            set
            {
                m_Pritalio = value;
            }
        }

        /// <summary>
        /// Gets the beam device.
        /// </summary>
        public override global::Laser.IBeamIO Beam
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// NominalPower to SetPower mapping
        /// </summary>
        /// <param name="theNominalPower_mW"></param>
        /// <param name="theSetPower_mW"></param>
        /// <returns></returns>
        public virtual Result PowerMapLinear(double theNominalPower_mW, out double theSetPower_mW)
        {
            // The base mapping is the identity: the set power equals the nominal power, and the
            // call always succeeds.
            theSetPower_mW = theNominalPower_mW;
            return Result.NoError;
        }

        public ToolInstance ActiveLaserTool
        {
            get
            {
                return m_ActiveLaserTool;
            }
        }

#endregion properties

#region constructor

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="thePritalio">The controller.</param>
        protected Beam_Pritalio(Machine.PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            m_ActiveLaserTool = null;
            // A new instance starts with no laser tool and NOT_INITIALIZED until a derived device
            // reports a state.
            m_LaserStatus = LaserState.NOT_INITIALIZED;
        }
#endregion constructor
        /// <summary>
        /// Moves the laser head to the position of the current head with the corresponding laser offset
        /// </summary>
        /// <returns></returns>
        public Result MoveLaserToCurrentHeadPosition()
        {
            // No null check is made here; a null m_Pritalio or Movement throws before
            // MoveLaserToPosition can return ControllerError.
            return this.MoveLaserToPosition(new Point2D(this.m_Pritalio.Movement.CurrentPosition_mm.X, this.m_Pritalio.Movement.CurrentPosition_mm.Y));
        }

        /// <summary>
        /// Moves the head to the position of the current laser with the corresponding laser offset
        /// </summary>
        /// <returns></returns>
        public Result MoveHeadToCurrentLaserPosition()
        {
            Point2D vCurrentLaserPosition;

            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null) return Result.ControllerError;

            // Only the fixed XY offset is accepted here. The grid alone is not enough, unlike in
            // MoveLaserToPosition.
            if (m_Pritalio.PritalioSettings.Laser.OffsetXY_mmValid)
            {
                  // The expected position is used rather than CurrentPosition_mm, so a move still
                  // being carried out is taken into account.
                  vCurrentLaserPosition = m_Pritalio.Movement.GetExpectedPosition();
            }
            else
            {
                return Result.ControllerError;
            }

            vCurrentLaserPosition = this.LaserToMachineCoordinate(vCurrentLaserPosition);

            return m_Pritalio.Movement.MoveAbs(vCurrentLaserPosition);
        }

        /// <summary>
        /// Moves the laser head to the position with the corresponding laser offset
        /// </summary>
        /// <returns></returns>
        public Result MoveLaserToPosition(Point2D thePosition_mm)
        {
            Point2D vLaserPosition;

            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null) return Result.ControllerError;

            // Either the offset grid or a valid fixed offset allows the conversion; otherwise the
            // move is refused with ControllerError instead of moving to the -9999 marker.
            if (m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid || m_Pritalio.PritalioSettings.Laser.OffsetXY_mmValid)
                vLaserPosition = this.MachineToLaserCoordinate(thePosition_mm);
            else
            {
                return Result.ControllerError;
            }

            return m_Pritalio.Movement.MoveAbs(vLaserPosition);
        }

        /// <summary>
        /// Adds the current laser offset to the machine coordinates
        /// </summary>
        /// <returns>Laser coordinates in mm</returns>
        /// <param name="theMachineCoordinate_mm">Machine coordinates in mm</param>
        public Point2D MachineToLaserCoordinate(Point2D theMachineCoordinate_mm)
        {
            Point2D vLaserOffset;
            // (-9999, -9999) is returned as an out-of-range marker when there is no controller, no
            // settings, or neither a grid nor a valid fixed offset. Callers that pass the result
            // to a move get this point instead of an error code.
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null) return new Point2D(-9999, -9999);

            if (this.m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid || this.m_Pritalio.PritalioSettings.Laser.OffsetXY_mmValid)
                this.m_Pritalio.Movement.ReverseLaserOffset(theMachineCoordinate_mm, out vLaserOffset);
            else
                return new Point2D(-9999, -9999); 
            
            // The offset from ReverseLaserOffset is subtracted here. LaserToMachineCoordinate adds
            // the offset from GetLaserOffset, so the two are meant to be inverse.
            return theMachineCoordinate_mm - vLaserOffset;
        }

        /// <summary>
        /// Subtracts the current laser offset from the laser coordinates
        /// </summary>
        /// <returns>Machine coordinates in mm</returns>
        /// <param name="theLaserCoordinate_mm">Laser coordinates in mm</param>
        public Point2D LaserToMachineCoordinate(Point2D theLaserCoordinate_mm)
        {
            Point2D vLaserOffset;
            // Same -9999 marker as in MachineToLaserCoordinate, under the same conditions.
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null) return new Point2D(-9999, -9999);

            if (this.m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid || this.m_Pritalio.PritalioSettings.Laser.OffsetXY_mmValid)
                this.m_Pritalio.Movement.GetLaserOffset(theLaserCoordinate_mm, out vLaserOffset);
            else
                return new Point2D(-9999, -9999); 
           
            return theLaserCoordinate_mm + vLaserOffset;
        }

        #region override functions for IBeam 
        /// <summary>
        /// Returns the machine coordinates of a given laser coordinate
        /// </summary>
        /// <returns>Machine coordinates in mm</returns>
        /// <param name="theLaserCoordinate_mm">Laser coordinates in mm</param>
        public override Point2D GetMachineCoordinate(Point2D theLaserCoordinate_mm)
        {
            return MachineToLaserCoordinate(theLaserCoordinate_mm);
        }

        /// <summary>
        /// Returns the laser coordinates of a given machine coordinate
        /// </summary>
        /// <returns>Laser coordinates in mm</returns>
        /// <param name="theMainHeadPosition_mm">Machine coordinates in mm</param>
        public override Point2D GetLaserCoordinate(Point2D theMainHeadPosition_mm)
        {
            return LaserToMachineCoordinate(theMainHeadPosition_mm);
        }

        #endregion override functions for IBeam

        #region internals

        internal bool IsValidPosition(double theX_mm, double theY_mm)
        {
            // The pause position is read before the working-area test, so this needs m_Pritalio
            // and its settings to be non-null even for points inside the area.
            Point2D p3DLaserCenter = new Point2D(m_Pritalio.PritalioSettings.Dimensions.PausePosition_mm);
            Point2D pLaserRelCenter = new Point2D(theX_mm, theY_mm);
            double distancelaser = Point2D.DistanceSqr(p3DLaserCenter, pLaserRelCenter);

            //is valid position against printing area and safe zone regarding the laser tool
            if (this.m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theX_mm, theY_mm))
                return true;

            // The squared distance is compared, so a point outside the working area counts as
            // valid only within √2 (about 1.41) mm of the pause position.
            return distancelaser <= 2.0;
        }

#endregion internals


        /// <summary>
        /// Information if the laser offset grid is defined.
        /// </summary>
        private bool isLaserOffsetGridDefined
        {
            get
            {
                if (m_Pritalio == null) return false;
                if (m_Pritalio.PritalioSettings == null) return false;
                // The grid setting counts only when Movement is present; the fixed offset needs
                // PritalioLaser and is judged by whether OffsetXY_mm would be serialised.
                if (m_Pritalio.Movement != null && m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid) return true;
                if (m_Pritalio.PritalioLaser == null) return false;

                return m_Pritalio.PritalioSettings.Laser.ShouldSerializeOffsetXY_mm();
            }
        }

        /// <summary>
        /// Removes the current laser tool and moves the Z axis to the safety position.
        /// </summary>
        /// <returns>Error code.</returns>
        public virtual Result RemoveTool()
        {
            // The tool is cleared before syncing, so the controller receives null parameters, and
            // then a head exchange to -1 / UNKNOWN is requested.
            m_ActiveLaserTool = null;

            this.Pritalio.ToolController.SyncToolParameters(this.m_ActiveLaserTool);
            return this.Pritalio.ToolController.ToolExchange.ExchangeTool(-1, PritalioToolType.UNKNOWN);
        }


        /// <summary>
        /// Activates the laser head with the parameters of the given laser tool and moves the Z axis to the focus height.
        /// </summary>
        /// <param name="theLaserTool">The tool instance to make</param>
        /// <returns>Error code.</returns>
        public Result ExchangeTool(ToolInstance theLaserTool)
        {
            // The order matters: a mounted head tool must be removed first, because
            // SetActiveLaserTool refuses with ToolExchangeNotPossible while ActiveToolId is 0 or
            // above. Any failing step returns at once and leaves the earlier steps in effect.
            Result vReturn = Result.NoError;

            //a mounted head tool has to be removed first
            if (Pritalio.ToolController != null && Pritalio.ToolController.ActiveToolId >= 0)
            {
                vReturn = this.Pritalio.ToolController.RemoveTool();
                if (vReturn != Result.NoError)
                {
                    return vReturn;
                }
            }

            // The laser head is made active before the laser tool is set, so the tool parameters
            // are synchronised for the laser head.
            vReturn = this.Pritalio.Head.SetActiveHead(HeadTypes.Laser, false);
            if (vReturn != Result.NoError)
            {
                return vReturn;
            }

            vReturn = SetActiveLaserTool(theLaserTool);
            if (vReturn != Result.NoError)
            {
                return vReturn;
            }

            // The pen is lifted before any Z move to the focus height.
            vReturn = this.Pritalio.Pen.SetPenState(PenState.Up);
            if (vReturn != Result.NoError)
            {
                return vReturn;
            }

            //move the Z axis to the focus height
            if (Pritalio.MachineType == PritalioTypes.VIRTUALPROTOWELD || Pritalio.MachineType == PritalioTypes.PW104)
                return this.Pritalio.ZAxis.MoveAbsZ(this.Pritalio.PritalioSettings.Laser.FocusHeight_mm
                    + this.Pritalio.Settings2D.Material.MaterialThickness_mm
                    + getDiameterCorrection(theLaserTool.CurrentToolTask.BeamDiameter / 1000.0, this.Pritalio.PritalioSettings.Laser.FocusRadius_mm));

            // Other machine types move the first Z axis to the plain focus height, with no
            // material or diameter correction.
            return this.Pritalio.ZAxis1.MoveAbsZ(this.Pritalio.PritalioSettings.Laser.FocusHeight_mm);
        }

        /// <summary>
        /// Compute amount of focus diameter correction for a requested spotsize (diameter).
        /// </summary>
        /// <returns>Correction amount in mm. Correction is an increment.</returns>
        /// <remarks>
        /// If the requested diameter of the laser spot should be increased only the Z-axis
        /// of the pritalio must be moved away from the laser. This increases the diameter and
        /// moves the focus spot backward.
        /// Due to the problem to access all the necessary parameters from ToolProperties we
        /// compute the correction only for the spot diameter change and not for the focus change.
        /// </remarks>
        private double getDiameterCorrection(double theWantedDiameter, double theFocusRadius)
        {
            // The correction only applies once the requested radius reaches the focus radius, less
            // a 1e-3 tolerance; below that it is 0. Example: a focus radius of 0.02 and a wanted
            // diameter of 0.05 give 0.05 / 0.04 = 1.25, then 1.25² − 1 = 0.5625, whose square root
            // is 0.75, times 4.59 gives about 3.44.
            return theWantedDiameter / 2.0 >= theFocusRadius - 1e-3
                ? 4.59 * Math.Sqrt(Math.Max(0.0, Math.Pow(theWantedDiameter / (2.0 * theFocusRadius), 2) - 1))
                : 0;
        }


        /// <summary>
        /// connect to beam device with default retry count
        /// </summary>
        /// <returns></returns>
        public virtual Result Connect(bool isForceEnable)
        {
            return Result.NoError;
        }



        /// <summary>
        /// Sets the laser tool.
        /// </summary>
        /// <param name="theLaserTool">Laser tool object that should be applied</param>
        /// <returns>The result code</returns>
        public Result SetActiveLaserTool(ToolInstance theLaserTool)
        {
            Result vReturn;
            ToolTask vToolTask;

            // null is allowed and means "no laser tool"; any non-null tool must be of a laser
            // type.
            if (theLaserTool != null && !theLaserTool.ToolClass.Type.IsLaserTool())
                return Result.ToolMismatch;

            if (this.Pritalio.ToolController.ActiveToolId >= 0)
                return Result.ToolExchangeNotPossible;

            // Setting null when nothing is active, or re-setting a tool with the same GUID,
            // returns early without touching the pen or syncing parameters again.
            if (theLaserTool == null && m_ActiveLaserTool == null)
                return Result.NoError;

            if (theLaserTool != null && m_ActiveLaserTool != null && theLaserTool.GUID == m_ActiveLaserTool.GUID)
                return Result.NoError;

            // The field is replaced before the tool task is fetched. If GetToolTask fails or gives
            // null, the new tool stays active without a current task.
            m_ActiveLaserTool = theLaserTool;

            //set the active tool to laser
            this.Pritalio.Pen.CurrentToolType = PritalioToolType.LASER;

            // When theLaserTool is null this is still reached whenever a tool was active, and a
            // null m_ActiveLaserTool is then passed to GetToolTask.
            vReturn = ToolControllerUtility.GetToolTask(m_ActiveLaserTool, m_Pritalio, out vToolTask);
            if (vReturn != Result.NoError)
                return vReturn;

            if (vToolTask == null)
                return Result.NullPointerException;

            this.m_ActiveLaserTool.CurrentToolTask = vToolTask;

            //transfer the tool data to the controller
            return this.Pritalio.ToolController.SyncToolParameters(m_ActiveLaserTool);
        }

#region beam device extension


        /// <summary>
        /// Holds laser state information.
        /// </summary>
        public virtual LaserState LaserStatus
        {
            get
            {
                return m_LaserStatus;
            }
            set
            {
                m_LaserStatus = value;
            }
        }

        /// <summary>
        /// Gets the type of a tool.
        /// </summary>
        /// <value>Type of the tool.</value>
        public virtual GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType LaserType
        {
            get
            {
                return ToolType.Laser;
            }
        }


        /// <summary>
        /// Holds description of device error codes.
        /// </summary>
        /// <param name="theDescription">Description of device error codes.</param>
        /// <returns>Result code.</returns>
        public virtual Result GetLaserStatusDescriptionHelper(out string[] theDescription)
        {
            // The base class has no device descriptions: an empty array with Fail.
            theDescription = new string[0];
            return Result.Fail;
        }


        /// <summary>
        /// Enables/disables the beam.
        /// </summary>
        /// <param name="theSwitch">Determines whether the beam should be enabled or disabled.</param>
        /// <param name="theMode">For bitblitten mode = 1</param>
        public virtual Result EnableLaser(bool theSwitch, int theMode)
        {
            // Base devices cannot switch the beam; derived classes must override this to return
            // anything but Fail.
            return Result.Fail;
        }


        public virtual Result EnableLaser(bool theSwitch, int theMode, bool isForceEnable)
        {
            return Result.Fail;
        }

        /// <summary>
        /// Waiting for beam's warm up phase to finish.
        /// </summary>
        /// <returns>Result code.</returns>
        public virtual Result WaitUntilWarmUpReady()
        {
            // Fail by default, so callers never see the warm-up as complete unless a derived class
            // overrides this.
            return Result.Fail;
        }



        #region laser power emission readiness

        /// <summary>
        /// The readiness state of a device for beam power emission.
        /// </summary>
        public virtual bool WarmUpIsReady
        {
            get
            {
                return this.warmUpIsReady;
            }
            set
            {
                this.warmUpIsReady = value;
            }
        }


        /// <summary>
        /// Abort warm up of the laser and e.g. release watchdog timer monitoring. The warm up has to be started again if necessary.
        /// </summary>
        public virtual void AbortWarmUp()
        {
        }

        #endregion laser power emission readiness


        #region laser parameter getter and setter

        /// <summary>
        /// Get the laser circuit power status. Is the circuit power switched on?
        /// </summary>
        /// <param name="theForceRead">If true time consuming must be done to fetch an actual result from the hardware!</param>
        /// <returns>Result code.</returns>
        public virtual Result GetLaserCircuitPowerStatus(bool theForceRead)
        {
            return Result.Fail;
        }


        /// <summary>
        /// Set the laser circuit power status (on/off).
        /// </summary>
        /// <param name="theStatus">Is the circuit power switched on?</param>
        public virtual void SetLaserCircuitPowerStatus(bool theStatus)
        {
            // nothing here -> abstract in cpro
        }

        /// <summary>
        /// Read the current laser temperature.
        /// </summary>
        /// <param name="theTemperature">Temperature in degree cels.</param>
        /// <returns>Result code.</returns>
        public virtual Result GetLaserTemperature(out double theTemperature)
        {
            // -1 together with Fail signals that no reading was taken.
            theTemperature = -1;
            return Result.Fail;
        }

        #endregion       
#endregion common beam device extensions

#region parameter set

        /// <summary>
        /// Class that holds laser power set and actual values
        /// This class is used to line up selected power values with your
        /// effective value
        /// </summary>
        public class PowerPair
        {
            /// <summary>
            /// Nominal power in mW, the value that was selected.
            /// </summary>
            public int NP_mW { get; set; }

            /// <summary>
            /// Measured power in mW, the effective value paired with NP_mW.
            /// </summary>
            public int MP_mW { get; set; }

            /// <summary>
            /// Returns string representation of this power pair
            /// </summary>
            /// <returns>String representation of this power pair</returns>
            public override string ToString()
            {
                // Gives, for example, "NP:500 MP:480" for a nominal 500 mW and a measured 480 mW.
                return "NP:" + NP_mW.ToString() + " MP:" + MP_mW.ToString();
            }
        }

#endregion parameter set

    }
}
