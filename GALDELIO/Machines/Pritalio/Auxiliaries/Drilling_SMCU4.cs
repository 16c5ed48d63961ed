using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries
{
    /// <summary>
    /// Drilling variant for the SMCU4 controller. It reuses the base class constructor and Drill
    /// routine.
    /// </summary>
    public class Drilling_SMCU4 : Drilling
    {
        #region Constructors
        public Drilling_SMCU4(PritalioController thePritalio, long theDefaultMotorRotationDrill_rpm) : base(thePritalio, theDefaultMotorRotationDrill_rpm) { }
        #endregion
        #region Public methods
        /// <summary>
        /// Perform a drill position and drill down to the referenced hole.
        /// </summary>
        public override Result DrillReferenceHole(Point2D thePoint)
        {
            // Drill's result is returned as is, so the caller gets both OK and error results
            // directly.
            return Drill(thePoint);
        }
        #endregion
    }
} // End namespace GALDELIO.Machines.Pritalio.Auxiliaries
