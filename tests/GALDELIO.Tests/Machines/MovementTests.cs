using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>Jogging and the fixed positions of the virtual machine, read back from the motion library.</summary>
    public class MovementTests
    {
        private static Point3D position(PritalioController theMachine)
        {
            Point3D aPosition;
            Assert.Equal(Result.Ok, theMachine.Head.GetHeadPosition(CurrentPosition.Axis, out aPosition));
            return aPosition;
        }

        private static void assertAt(PritalioController theMachine, double theX, double theY)
        {
            Point3D aPosition = position(theMachine);
            Assert.Equal(theX, aPosition.X, 3);
            Assert.Equal(theY, aPosition.Y, 3);
        }

        [Fact]
        public void TheHeadIsJoggedAndMovedToHomePauseZeroAndToolChangePositions()
        {
            var machine = VirtualMachine.Connected();
            var settings = machine.PritalioSettings;
            settings.Dimensions.HomePosition_NoVacuumTable_mm = settings.Dimensions.HomePosition_WithVacuumTable_mm = new Point3D(10, 5, 0);
            settings.Dimensions.PausePosition_mm = new Point3D(60, 40, 0);
            settings.ToolExchangeManualPosition_mm = new Point3D(30, 20, 0);

            Point3D start = position(machine);
            Assert.Equal(Result.Ok, machine.Movement.MoveRel(5, 3));
            Assert.Equal(Result.Ok, machine.SynchronizeMachine());
            assertAt(machine, start.X + 5, start.Y + 3);

            Assert.Equal(Result.Ok, machine.Movement.MoveToHome());
            assertAt(machine, 10, 5);

            Assert.Equal(Result.Ok, machine.Movement.MoveToPause());
            assertAt(machine, 60, 40);

            Assert.Equal(Result.Ok, machine.Head.MoveToOrigin());
            Assert.Equal(Result.Ok, machine.SynchronizeMachine());
            assertAt(machine, settings.Dimensions.SoftFrame_mm.XMin, settings.Dimensions.SoftFrame_mm.YMin);

            Assert.Equal(Result.Ok, ToolControllerUtility.MoveToManualToolExchangePosition(machine));
            Assert.Equal(Result.Ok, machine.SynchronizeMachine());
            assertAt(machine, 30, 20);
        }
    }
}
