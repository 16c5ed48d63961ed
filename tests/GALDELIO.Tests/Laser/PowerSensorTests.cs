using System;
using System.IO;
using GALDELIO.Core.Client.IContracts;
using Infrastructure;
using Laser;
using Xunit;

namespace GALDELIO.Tests.Laser
{
    /// <summary>
    /// Power sensors as a beam loads them by type name: the external sensor reads the power through
    /// the machine's callback and counts as connected once the callback is set; the Ophir meter
    /// opens the port saved for its role.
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

        [Fact]
        public void TheOphirMeterOpensThePortSavedForItsRoleAndReads()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "Ophir_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                ISerialCommDevice aSaved = NewOphir(strDir);
                COMPortSettings aPort = new COMPortSettings();
                aPort.m_nComport = 3;
                aSaved.CommSettings = aPort;
                aSaved.SaveClientSettings(null);

                IPowerSensorIO aSensor = (IPowerSensorIO)NewOphir(strDir);
                int nPort = 0;
                ((GALDELIOPowerSensorOphir)aSensor).GetSerialPort(ref nPort);
                Assert.Equal(3, nPort);
                Assert.False(aSensor.IsConnected());
                Assert.Equal(0, aSensor.Connect());
                double fPower;
                Assert.Equal(0, aSensor.GetPower(out fPower));
                Assert.Equal(0, aSensor.Disconnect());
                Assert.NotEqual(0, aSensor.GetPower(out fPower));
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }

        private static ISerialCommDevice NewOphir(string strDir)
        {
            IPowerSensorIO aSensor = new GALDELIOPluginFactoryGen<IPowerSensorIO>().CreateObject(typeof(IPowerSensorIO).Assembly.Location, "GALDELIOPowerSensorOphir");
            aSensor.RoleName = "PowerSensor1_0";
            ((ISerialCommDevice)aSensor).InitClient(new ClientInitParameter { ConfigFile = strDir });
            return (ISerialCommDevice)aSensor;
        }
    }
}
