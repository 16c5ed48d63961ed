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
        /// before they switch it).
        /// </summary>
        public virtual bool IsAvailable()
        {
            return Beam != null;
        }
    }
}
