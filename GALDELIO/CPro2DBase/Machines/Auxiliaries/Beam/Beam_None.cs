using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam
{
    /// <summary>
    /// The beam of a machine without laser: no source, and no offset between head and laser coordinates.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Beam_None : Beam_Base
    {
        public override Point2D GetLaserCoordinate(Point2D theMainHeadPosition_mm)
        {
            return theMainHeadPosition_mm;
        }

        public override Point2D GetMachineCoordinate(Point2D theLaserCoordinate_mm)
        {
            return theLaserCoordinate_mm;
        }

        /// <summary>No laser source.</summary>
        public override bool IsAvailable()
        {
            return false;
        }
    }
}
