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

        // The material placement looks through the camera: the camera is moved onto a corner of the
        // material and the corner is read as the camera head's position on the machine.
        [Fact]
        public void AMaterialCornerIsReadWhereTheCameraWasMovedOntoIt()
        {
            var machine = VirtualMachine.Connected();
            machine.PritalioSettings.Camera.Offset_mm = new Point2D(12, -7);
            Assert.Equal(Result.Ok, machine.Head.SetActiveHead(HeadTypes.Camera, false));

            Assert.Equal(Result.Ok, machine.Camera.MoveCameraToPosition(new Point2D(40, 30)));
            Assert.Equal(Result.Ok, machine.SynchronizeMachine());

            Point3D corner;
            Assert.Equal(Result.Ok, machine.Head.GetHeadPosition(CurrentPosition.Machine, out corner));
            Assert.Equal(40, corner.X, 3);
            Assert.Equal(30, corner.Y, 3);
            // the milling head stands the camera's offset away
            Point3D head;
            Assert.Equal(Result.Ok, machine.Head.GetHeadPosition(HeadTypes.Mill, CurrentPosition.Machine, out head));
            Assert.Equal(28, head.X, 3);
            Assert.Equal(37, head.Y, 3);
        }

        // With the camera active, the origin of the camera's soft frame is a camera position.
        [Fact]
        public void MoveToOriginWithTheCameraActiveBringsTheCameraOntoItsSoftFrameOrigin()
        {
            var machine = VirtualMachine.Connected();
            machine.PritalioSettings.Camera.Offset_mm = new Point2D(12, -7);
            Assert.Equal(Result.Ok, machine.Head.SetActiveHead(HeadTypes.Camera, false));

            GALDELIO.Core.Utility.Maths.Rect3D frame;
            Assert.Equal(Result.Ok, machine.Head.GetActiveHeadSoftFrame(out frame));
            Assert.Equal(Result.Ok, machine.Head.MoveToOrigin());
            Assert.Equal(Result.Ok, machine.SynchronizeMachine());

            Point3D camera;
            Assert.Equal(Result.Ok, machine.Head.GetHeadPosition(CurrentPosition.Machine, out camera));
            Assert.Equal(System.Math.Max(frame.XMin, 0), camera.X, 3);
            Assert.Equal(System.Math.Max(frame.YMin, 0), camera.Y, 3);
        }

        // The calibration (CAA) table the machine settings name sends every nominal point 0.5 mm to the right.
        [Fact]
        public void MovesGoThroughTheCalibrationTableOnceTheSettingsAreApplied()
        {
            var machine = VirtualMachine.Connected();
            string table = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(table, new[] { "X_mm;Y_mm;XNew_mm;YNew_mm", "0;0;0.5;0", "200;0;200.5;0", "0;200;0.5;200", "200;200;200.5;200" });
            machine.PritalioSettings.Calibration.UseCalibrationFile = true;
            machine.PritalioSettings.Calibration.CalibrationFilePath = table;

            Assert.Equal(Result.Ok, GALDELIO.Pritalio.Machines.SettingsManagement.SettingSynchronization.synchronizeAllSettingsToMachine(machine, machine.PritalioSettings, true));
            Assert.Equal(Result.Ok, machine.Movement.MoveAbs(new Point2D(50, 60)));
            Assert.Equal(Result.Ok, machine.SynchronizeMachine());

            assertAt(machine, 50.5, 60);
            System.IO.File.Delete(table);
        }
    }
}
