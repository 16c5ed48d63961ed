using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam
{
    /// <summary>
    /// Base of the machine's laser beams: connecting the laser source and converting between head and
    /// laser coordinates.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Beam_Base
    {
        /// <summary>
        /// Connects the laser source; a beam without a source of its own has nothing to connect.
        /// </summary>
        public virtual Result Connect()
        {
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        /// <summary>
        /// Disconnects the laser source; a beam without a source of its own has nothing to disconnect.
        /// </summary>
        public virtual Result Disconnect()
        {
            return Result.FUNCTION_NOT_AVAILABLE;
        }

        /// <summary>
        /// The laser source's device; a beam without a source of its own holds none.
        /// </summary>
        public virtual global::Laser.IBeamIO Beam { get; set; }

        public abstract Point2D GetLaserCoordinate(Point2D theMainHeadPosition_mm);

        public abstract Point2D GetMachineCoordinate(Point2D theLaserCoordinate_mm);

        /// <summary>
        /// Whether the beam has a laser source (the standby and the machine's error handling ask
        /// before they switch it); the machines' beams drive their source themselves.
        /// </summary>
        public virtual bool IsAvailable()
        {
            return true;
        }


        #region laser start-up and state for the head switch and pen down
        /// <summary>Whether the laser source is initialised; a beam without a start-up of its own always is.</summary>
        public virtual bool IsInitialized { get { return true; } }
        /// <summary>Initialises the laser source; a beam without a start-up of its own has nothing to do.</summary>
        public virtual Result Initialize() { return Result.FUNCTION_NOT_AVAILABLE; }
        /// <summary>Reads the laser state again; a beam without a source of its own holds none.</summary>
        public virtual void UpdateState() { }
        /// <summary>Reports a failed connection of the laser source in the trace.</summary>
        public virtual void ReportConnectionFailure() { System.Diagnostics.Trace.TraceError("laser source not connected"); }
        /// <summary>Whether the laser marks the material surface (a factory preference).</summary>
        public bool LaserMarkSurface { get; set; }
        #endregion
    }
}
