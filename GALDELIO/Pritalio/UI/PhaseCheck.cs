using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Pruefen des Phasen-Typen
    /// </summary>
    public class PhaseCheck
    {
        /// <summary>
        /// Prueft ob es sich um eine ReadFiducial Kontur handelt
        /// </summary>
        /// <param name="thePhase"></param>
        /// <returns></returns>
        public static bool IsReadFiducialPhase(PhaseID thePhase)
        {
            // The eight fiducial-reading phases: top, layers 2 to 7, and bottom. Any phase added
            // to this group must be added here too.
            switch (thePhase)
            {
                case PhaseID.ReadFiducialsTop:
                case PhaseID.ReadFiducialLayer2:
                case PhaseID.ReadFiducialLayer3:
                case PhaseID.ReadFiducialLayer4:
                case PhaseID.ReadFiducialLayer5:
                case PhaseID.ReadFiducialLayer6:
                case PhaseID.ReadFiducialLayer7:
                case PhaseID.ReadFiducialsBottom:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Prueft ob es sich um eine ReadFiducial Kontur handelt
        /// </summary>
        /// <param name="thePhase"></param>
        /// <returns></returns>
        public static bool IsReadFiducialPhase(int thePhase)
        {
            // An int that matches no PhaseID still casts without error and gives false.
            return IsReadFiducialPhase((PhaseID)thePhase);
        }

        /// <summary>
        /// Prueft ob es sich um eine ReadTopography Kontur handelt
        /// </summary>
        /// <param name="thePhase"></param>
        /// <returns></returns>
        public static bool IsReadTopographyPhase(PhaseID thePhase)
        {
            // The eight topography phases, from top through layers 2 to 7 to bottom, in the same
            // order as the fiducial list.
            switch (thePhase)
            {
                case PhaseID.ReadTopographyTop:
                case PhaseID.ReadTopographyLayer2:
                case PhaseID.ReadTopographyLayer3:
                case PhaseID.ReadTopographyLayer4:
                case PhaseID.ReadTopographyLayer5:
                case PhaseID.ReadTopographyLayer6:
                case PhaseID.ReadTopographyLayer7:
                case PhaseID.ReadTopographyBottom:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Prueft ob es sich um eine ReadTopogrpahy Kontur handelt
        /// </summary>
        /// <param name="thePhase"></param>
        /// <returns></returns>
        public static bool IsReadTopographyPhase(int thePhase)
        {
            // Same cast rule as for fiducials: an unknown int value returns false.
            return IsReadTopographyPhase((PhaseID)thePhase);
        }
  
        /// <summary>
        /// Prueft ob es sich um eine Dispense Kontur handelt
        /// </summary>
        /// <param name="thePhase"></param>
        /// <returns></returns>
        public static bool IsDispensePhase(PhaseID thePhase)
        {
            // Only top and bottom dispensing count; there are no inner-layer dispense phases.
            switch (thePhase)
            {
                case PhaseID.DispenseTop:
                case PhaseID.DispenseBottom:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Prueft ob es sich um eine DispensePhase
        /// </summary>
        /// <param name="thePhase"></param>
        /// <returns></returns>
        public static bool IsDispensePhase(int thePhase)
        {
            return IsDispensePhase((PhaseID)thePhase);
        }
    }
}
