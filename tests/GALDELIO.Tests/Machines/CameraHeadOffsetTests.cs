using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    /// <summary>
    /// The camera head offset on the connected virtual machine, as the camera head offset operation
    /// teaches it: the working head is chosen, the camera head is there, the taught offset is what the
    /// machine's moves use, and the next teaching starts where this one was taught.
    /// </summary>
    public class CameraHeadOffsetTests
    {
        [Fact]
        public void TheTaughtOffsetIsUsedAndTheNextTeachingStartsThere()
        {
            PritalioController aMachine = VirtualMachine.Connected();
            try
            {
                Assert.Equal(Result.NO_ERROR, aMachine.Head.SetActiveHead(HeadTypes.mtWorkingHead, true));
                Assert.True(aMachine.Head.IsHeadAvailableForMachine(HeadTypes.mtCameraHead));

                Point2D aAt = new Point2D(40, 50);
                Assert.Equal(Result.NO_ERROR, aMachine.Movement.MoveAbs(aAt));
                new TeachCameraSettingsController(aMachine).SetCameraOffset(new Point2D(12, -7), aAt);

                Point2D anOffset = null;
                Assert.Equal(Result.NO_ERROR, ((Movement2DMachines)aMachine.Movement).GetCameraOffset(aAt, ref anOffset));
                Assert.Equal(12, anOffset.X, 6);
                Assert.Equal(-7, anOffset.Y, 6);
                Assert.Equal(40, new TeachCameraSettingsController(aMachine).TeachingPosition_mm.X, 6);
            }
            finally
            {
                aMachine.Connection.DisconnectDevice(true);
            }
        }
    }
}
