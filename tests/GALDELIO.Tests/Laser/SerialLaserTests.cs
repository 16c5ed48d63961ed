using System;
using System.Collections.Generic;
using System.IO;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using Laser;
using Xunit;

namespace GALDELIO.Tests.Laser
{
    /// <summary>
    /// A laser on a serial driver as a beam loads it: created by type name, its client initialised
    /// with the configuration folder, connected by the beam's driver.
    /// </summary>
    public class SerialLaserTests
    {
        [Fact]
        public unsafe void AnSLDP10IsSwitchedOnSetReadBackAndOffAndReportsFailuresWhenDisconnected()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "SerialLaser_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            ILaserIO aLaser = new PluginLaserIOFactory().CreateObject(typeof(ILaserIO).Assembly.Location, "GALDELIO.DriverSources.GALDELIOLaserSLDP10_Cur");
            try
            {
                aLaser.RoleName = "Laser1_0";
                List<int> aErrors = new List<int>();
                aLaser.EvErrorCode += (strInfo, nCode) => aErrors.Add(nCode);
                Assert.Equal(Result.OK, ((ISettingsPersist)aLaser).InitClient(new ClientInitParameter { ConfigFile = strDir }));
                Assert.False(aLaser.Connected);

                // The beam's native driver connects its laser.
                Assert.Equal(0, Module1.LaserIOConnect((LaserIO*)((GALDELIOLaserBase)aLaser).GetLaserIO(), true));
                Assert.Equal(0, aLaser.WaitForLaserReady());
                Assert.True(aLaser.Ready);

                bool bEnabled;
                double fValue = -1;
                Assert.Equal(Result.OK, aLaser.EnableLaser(true, VerifyState.Verify));
                Assert.Equal(Result.OK, aLaser.SetGateState(true, VerifyState.Verify));
                Assert.Equal(Result.OK, aLaser.SetPower(3.5, VerifyState.Verify));
                Assert.Equal(Result.OK, aLaser.SetCurrent(40, VerifyState.Verify));
                Assert.Equal(Result.OK, aLaser.GetPower(out fValue));
                Assert.Equal(3.5, fValue);
                Assert.Equal(Result.OK, aLaser.GetCurrent(out fValue));
                Assert.Equal(40, fValue);
                Assert.Equal(0, ((ILaserWithIntPowerMeasurement)aLaser).GetMeasuredPower_Int(ref fValue));
                Assert.Equal(3.5, fValue);

                Assert.Equal(Result.OK, aLaser.EnableLaser(false, VerifyState.Verify));
                Assert.Equal(Result.OK, aLaser.IsLaserEnabled(out bEnabled));
                Assert.False(bEnabled);
                ((ILaserWithIntPowerMeasurement)aLaser).GetMeasuredPower_Int(ref fValue);
                Assert.Equal(0, fValue);
                Assert.Empty(aErrors);

                Module1.LaserIOConnect((LaserIO*)((GALDELIOLaserBase)aLaser).GetLaserIO(), false);
                Assert.Equal(Result.SERIAL_DEVICE_NOT_CONNECTED, aLaser.SetPower(1.0, VerifyState.Verify));
                Assert.Equal(new[] { (int)Result.SERIAL_DEVICE_NOT_CONNECTED }, aErrors);
            }
            finally
            {
                ((IDisposable)aLaser).Dispose();
                Directory.Delete(strDir, true);
            }
        }
    }
}
