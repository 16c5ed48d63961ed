/*
 * Drills a reference hole for this controller variant as an ordinary hole at the given point,
 * using the default speed selection.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.Machines.Machine;
    using System.Windows.Forms;

    public class Drilling_SMCU2 : Drilling
    {
        // Methods
        public Drilling_SMCU2(PritalioController thePritalio, long theDefaultMotorRotationDrill_rpm) : base(thePritalio, theDefaultMotorRotationDrill_rpm)
        {
        }

        public override Result DrillReferenceHole(Point2D thePoint)
        {
            // A non-Ok result is passed straight back; otherwise Ok is returned, so the outcome
            // always equals the result of Drill.
            Result result = this.Drill(thePoint);
            if (result != Result.Ok)
            {
                return result;
            }
            return Result.Ok;
        }
    }
}
