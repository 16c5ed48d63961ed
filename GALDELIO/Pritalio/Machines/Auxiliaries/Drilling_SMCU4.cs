/*
 * Drills a reference hole for this controller variant as an ordinary hole at the point, returning
 * Drill's result unchanged. The speed comes from the settings or the fallback, because no explicit
 * speed is passed.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.Machines.Machine;
    using System.Windows.Forms;

    public class Drilling_SMCU4 : Drilling
    {
        // Methods
        public Drilling_SMCU4(PritalioController thePritalio, long theDefaultMotorRotationDrill_rpm) : base(thePritalio, theDefaultMotorRotationDrill_rpm)
        {
        }

        public override Result DrillReferenceHole(Point2D thePoint)
        {
            return this.Drill(thePoint);
        }
    }
}
