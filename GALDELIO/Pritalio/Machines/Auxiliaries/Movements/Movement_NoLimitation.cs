/*
 * Movement variant with no cornered moves. It reports UsesCorneredMovements as false, and its
 * moveCornered ignores its arguments and just returns Result.Success.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Movements
{
    public class Movement_NoLimitation : Movement
    {
        public override bool UsesCorneredMovements => false;

        public Movement_NoLimitation(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        protected override Result moveCornered(double theXToSend_mm, double theYToSend_mm, Point2D thePosition_mm)
        {
            return Result.Success;
        }
    }
}
