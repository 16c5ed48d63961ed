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
                    ((ComboBox)Field(aForm, "comboBoxLaserType")).SelectedItem = "LPKFIPGYLPB1";
                    Click(aForm, "buttonAddEntry_Click");
                    Click(aForm, "buttonSaveConfig_Click");
                }

                // The laser manager reads both lists from the folder and reports the beam that it
                // cannot load (its type is not in the build).
                List<IErrorContainer> aErrors = new List<IErrorContainer>();
                using (GALDELIOLaserManager aManager = new GALDELIOLaserManager())
                {
                    aManager.OnLaserManError += e => aErrors.Add(e);
                    aManager.Init(0, strDir);
                    Assert.False(aManager.Initialized);
                    Assert.Equal(0, aManager.BeamCount);
                }
                Assert.Contains("GALDELIOBeamInLaser", Assert.Single(Assert.Single(aErrors).Errors).Descr);

                PluginDescriptions aList = (PluginDescriptions)new GALDELIOPluginManagerInitXml<ILaserManager>("GALDELIOPlugins", 0).Read();
                Assert.Single(aList);
                Assert.Equal("Beam1", aList[0].Role);
                Assert.Equal("GALDELIOBeamInLaser", aList[0].TypeName);

                // The plug-in manager creates the entry's config reader by assembly and class name.
                IInitDataReader aReader = new GALDELIOPluginFactoryGen<IInitDataReader>().CreateObject(aList[0].ConfigAssembly, aList[0].ConfigClass);
                GALDELIOLaserPluginInitParam aData = (GALDELIOLaserPluginInitParam)aReader.Read("Beam1_0");
                Assert.Equal("Beam1", aData.m_BeamName);
                Assert.Equal("Laser1", aData.m_pLaserPluginDescr.Role);
                Assert.Equal("LPKFIPGYLPB1", aData.m_pLaserPluginDescr.TypeName);
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }
    
        [Fact]
        public void TheShippedListsLoadTheIPGBeamWhoseLaserConnectsSwitchesOnAndTakesItsPower()
        {
            // The laser manager loads its lists once a process, so this runs in the program's domain.
            object aFacts = GALDELIO.Tests.CoreUI.ProgramDomain.Run(() =>
            {
                // The program's own Plugins.xml and GALDELIOPluginInit.xml beside it: beam
                // GALDELIOBeamIPG with the IPG YLP-B1 laser, whose source is the idle stand-in. The
                // laser keeps its serial client's settings beside the parameter folder.
                string strRoot = Path.Combine(Path.GetTempPath(), "IPGLaser_" + Guid.NewGuid().ToString("N"));
                string strParamDir = Path.Combine(strRoot, "Config", "Laser");
                Directory.CreateDirectory(strParamDir);
                List<string> aList = new List<string>();
                using (GALDELIOLaserManager aManager = new GALDELIOLaserManager())
                {
                    aManager.OnLaserManError += e => aList.Add("error " + e);
                    aManager.SetParamFilePath(strParamDir);
                    aManager.Init(0, AppDomain.CurrentDomain.BaseDirectory);
                    IBeamIO aBeam = aManager.GetBeam("Beam1");
                    IpgYlpB1Laser aLaser = (IpgYlpB1Laser)aBeam.Laser;
                    aManager.Connect(false);
                    aList.Add(string.Format("connected {0} {1}", aManager.Connected, aLaser.Connected));
                    aList.Add("enable " + aBeam.EnableLaser(true, VerifyState.NoVerify));
                    aList.Add("power " + aBeam.SetPowerControlInput(50.0, VerifyState.NoVerify));
                    Result eResult = aLaser.GetDeviceStatus(DeviceStatusType.DeviceStatus, out int nStatus, out string strStatus);
                    aList.Add(string.Format("status {0} {1} {2}", (int)eResult, nStatus, strStatus.Substring(0, 30)));
                    aManager.Disconnect();
                    aList.Add("disconnected " + !aBeam.IsConnected());
                    aManager.DeInit();
                }
                Directory.Delete(strRoot, true);
                AppDomain.CurrentDomain.SetData("IPG", aList.ToArray());
            }, "IPG");

            // An idle source: no status bit set, each bit read as clear.
            Assert.Equal(new[] { "connected True True", "enable 0", "power 0", "status 0 0 Bit 0 not set. Bit 1 not set. ", "disconnected True" }, (string[])aFacts);
        }
    }
}
