using System;
using System.Collections.Generic;
using DeviceError;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IPGYLPB1;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infrastructure;
using Laser;
using NorbeMex;
using Xunit;

namespace GALDELIO.Tests.Laser
{
    /// <summary>
    /// The laser configuration dialog writes the beam list and its init data where the laser
    /// manager reads them: Plugins.xml and GALDELIOPluginInit.xml of the chosen folder; the manager
    /// loads the beams they name.
    /// </summary>
    public class LaserConfigTests
    {
        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void Click(object o, string handler)
        {
            o.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        [Fact]
        public void ASavedBeamEntryIsReadBackAsTheLaserManagerReadsIt()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "LaserConfig_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                using (FormLaserConfig aForm = new FormLaserConfig())
                {
                    aForm.Show();
                    aForm.GetType().GetField("m_strConfigFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(aForm, strDir);
                    ((Control)Field(aForm, "textBoxBeamRole")).Text = "Beam1";
                    ((Control)Field(aForm, "textBoxBeamAssembly")).Text = typeof(FormLaserConfig).Assembly.Location;
                    ((Control)Field(aForm, "textBoxLaserRole")).Text = "Laser1";
                    ((Control)Field(aForm, "textBoxLaserAssembly")).Text = typeof(FormLaserConfig).Assembly.Location;
                    ((ComboBox)Field(aForm, "comboBoxLaserType")).SelectedItem = "GALDELIO.DriverSources.GALDELIOLaserSLDP10_Cur";
                    Click(aForm, "buttonAddEntry_Click");
                    Click(aForm, "buttonSaveConfig_Click");
                }

                // The laser manager reads both lists from the folder and loads the beam with its laser.
                LaserBench.ForgetLoadedLists();
                using (GALDELIOLaserManager aManager = new GALDELIOLaserManager())
                {
                    aManager.SetParamFilePath(strDir);
                    aManager.Init(0, strDir);
                    Assert.True(aManager.Initialized);
                    Assert.IsAssignableFrom<GALDELIOLaserSLDP10>(Assert.Single(aManager.Beams).Laser);
                }

                PluginDescriptions aList = (PluginDescriptions)new GALDELIOPluginManagerInitXml<ILaserManager>("GALDELIOPlugins", 0).Read();
                Assert.Single(aList);
                Assert.Equal("Beam1", aList[0].Role);
                Assert.Equal("GALDELIOBeamInLaser", aList[0].TypeName);

                // The plug-in manager creates the entry's config reader by assembly and class name.
                IInitDataReader aReader = new GALDELIOPluginFactoryGen<IInitDataReader>().CreateObject(aList[0].ConfigAssembly, aList[0].ConfigClass);
                GALDELIOLaserPluginInitParam aData = (GALDELIOLaserPluginInitParam)aReader.Read("Beam1_0");
                Assert.Equal("Beam1", aData.m_BeamName);
                Assert.Equal("Laser1", aData.m_pLaserPluginDescr.Role);
                // The beam creates the laser the entry names.
                using (IDisposable aLaser = (IDisposable)new PluginLaserIOFactory().CreateObject(aData.m_pLaserPluginDescr.FileName, aData.m_pLaserPluginDescr.TypeName))
                    Assert.IsAssignableFrom<GALDELIOLaserSLDP10>(aLaser);
            }
            finally
            {
                LaserBench.ForgetLoadedLists();
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void TheManagerLoadsTheListedBeamWithItsLaserAndSensorAndConnectsIt()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "LaserMan_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                using (GALDELIOLaserManager aManager = LaserBench.Load(strDir, "GALDELIOBeamInLaser"))
                {
                    Assert.True(aManager.Initialized);
                    IBeamIO aBeam = Assert.Single(aManager.Beams);
                    Assert.Equal("GALDELIOBeamInLaser", aBeam.GetType().Name);
                    Assert.IsType<BenchLaser>(aBeam.Laser);
                    Assert.Equal("Laser1_0", aBeam.Laser.RoleName);
                    Assert.IsAssignableFrom<IPowerSensorExternal>(aBeam.PowerSensor);

                    // The power map starts from the laser's default points.
                    int nCount = 0;
                    aBeam.Powermap.GetNodeCount(ref nCount);
                    Assert.Equal(4, nCount);

                    Assert.False(aBeam.IsConnected());
                    aManager.Connect(false);
                    Assert.True(aBeam.IsConnected());
                    aManager.Disconnect();
                    Assert.False(aBeam.IsConnected());
                }
            }
            finally
            {
                LaserBench.ForgetLoadedLists();
                Directory.Delete(strDir, true);
            }
        }

        [Fact]
        public void TheShippedListsLoadTheIPGBeamWhoseLaserConnectsSwitchesOnAndTakesItsPower()
        {
            // The program's own Plugins.xml and GALDELIOPluginInit.xml beside it: beam
            // GALDELIOBeamIPG with the IPG YLP-B1 laser, whose source is the idle stand-in. The
            // laser keeps its serial client's settings beside the parameter folder.
            string strRoot = Path.Combine(Path.GetTempPath(), "IPGLaser_" + Guid.NewGuid().ToString("N"));
            string strParamDir = Path.Combine(strRoot, "Config", "Laser");
            Directory.CreateDirectory(strParamDir);
            List<IErrorContainer> aErrors = new List<IErrorContainer>();
            try
            {
                LaserBench.ForgetLoadedLists();
                using (GALDELIOLaserManager aManager = new GALDELIOLaserManager())
                {
                    aManager.OnLaserManError += e => aErrors.Add(e);
                    aManager.SetParamFilePath(strParamDir);
                    aManager.Init(0, Path.GetDirectoryName(typeof(GALDELIOLaserManager).Assembly.Location));
                    IBeamIO aBeam = Assert.Single(aManager.Beams);
                    IpgYlpB1Laser aLaser = Assert.IsType<IpgYlpB1Laser>(aBeam.Laser);

                    aManager.Connect(false);
                    Assert.True(aManager.Connected);
                    Assert.True(aLaser.Connected);
                    Assert.Equal(0, aBeam.EnableLaser(true, VerifyState.NoVerify));
                    Assert.Equal(0, aBeam.SetPowerControlInput(50.0, VerifyState.NoVerify));

                    // An idle source: no status bit set, each bit read as clear.
                    Assert.Equal(Result.OK, aLaser.GetDeviceStatus(DeviceStatusType.DeviceStatus, out int nStatus, out string strStatus));
                    Assert.Equal(0, nStatus);
                    Assert.StartsWith("Bit 0 not set. Bit 1 not set. ", strStatus);

                    aManager.Disconnect();
                    Assert.False(aBeam.IsConnected());
                    aManager.DeInit();
                }
            }
            finally
            {
                LaserBench.ForgetLoadedLists();
                Directory.Delete(strRoot, true);
            }
            Assert.Empty(aErrors);
        }
    }
}
