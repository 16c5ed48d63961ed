/*
 * Adapts Drilling for this variant by overriding DrillReferenceHole. The override runs a single
 * base Drill at the given point and passes its result back.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries
{
    public class Drilling_SMCU2 : Drilling
    {
        #region Constructors
        public Drilling_SMCU2(PritalioController thePritalio, long theDefaultMotorRotationDrill_rpm) : base(thePritalio, theDefaultMotorRotationDrill_rpm) { }
        #endregion
        #region Public methods
        /// <summary>
        /// Perform a drill position and drill down to the referenced hole.
        /// </summary>
        public override Result DrillReferenceHole(Point2D thePoint)
        {
            Result aResult = Drill(thePoint);

            // A non-OK result from Drill returns unchanged, and otherwise the method returns OK,
            // so the outcome always equals Drill's own result.
            if (aResult != Result.OK)
                return aResult;

            return Result.OK;
        }
        #endregion
    }
} // End namespace GALDELIO.Machines.Pritalio.Auxiliaries
