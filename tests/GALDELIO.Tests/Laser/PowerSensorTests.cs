using Infrastructure;
using Laser;
using Xunit;

namespace GALDELIO.Tests.Laser
{
    /// <summary>
    /// The external power sensor as a beam loads it by type name: it reads the power through the
    /// machine's callback and counts as connected once the callback is set.
    /// </summary>
    public class PowerSensorTests
    {
        [Fact]
        public void TheExternalSensorReadsThePowerThroughTheMachinesCallback()
        {
            IPowerSensorExternal aSensor = (IPowerSensorExternal)new GALDELIOPluginFactoryGen<IPowerSensorIO>()
                .CreateObject(typeof(IPowerSensorIO).Assembly.Location, "GALDELIOPowerSensorExternal");
            Assert.False(aSensor.IsConnected());

            aSensor.SetPowerRequestCallback((out double fPower_W) => { fPower_W = 2.5; return 0; });
            double fPower;
            Assert.True(aSensor.IsConnected());
            Assert.Equal(0, aSensor.GetPower(out fPower));
            Assert.Equal(2.5, fPower);
        }
    }
}
