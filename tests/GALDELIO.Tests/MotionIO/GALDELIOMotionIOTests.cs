using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using Xunit;

namespace GALDELIO.Tests.MotionIO
{
    public class GALDELIOMotionIOTests
    {
        [Fact]
        public void ConnectsMovesAnAxisAndReportsTheNewPosition()
        {
            using (var motionIO = new GALDELIOMotionIO())
            {
                PositionChangedEventArgs changed = null;
                motionIO.OnPositionChanged += (s, e) => changed = e;
                Assert.Equal(Result.OK, motionIO.ConnectDevice());
                bool isConnected = false;
                motionIO.GetConnectionState(ref isConnected);
                Assert.True(isConnected);

                Assert.Equal(Result.OK, motionIO.MoveAxisAbsolute(AxisID.Y, 12000));
                motionIO.WaitExecutionFinished(5000);

                Assert.Equal((int)MotionIOConstants.PositionChangedType.AXIS_Y, changed.PositionMask);
                Assert.Equal(12000, changed.Y);
            }
        }

        [Fact]
        public void RefusesMovesOutsideTheLimitsAndWhenDisconnected()
        {
            using (var motionIO = new GALDELIOMotionIO())
            {
                Assert.NotEqual(Result.OK, motionIO.MoveAxisAbsolute(AxisID.X, 10));
                motionIO.ConnectDevice();
                motionIO.SetAxisLimits(AxisID.X, 0, 1000);
                Assert.NotEqual(Result.OK, motionIO.MoveAxisAbsolute(AxisID.X, 2000));
                double min = 0, max = 0, velocity = 0, resolution = 0;
                Assert.Equal(Result.OK, motionIO.GetAxisLimits(AxisID.X, ref min, ref max, ref velocity, ref resolution));
                Assert.Equal(1000, max);
            }
        }

        [Fact]
        public void ASecondDisposeIsTolerated()
        {
            var motionIO = new GALDELIOMotionIO();
            motionIO.Dispose();
            motionIO.Dispose();
        }
    }
}
