using System;
using System.IO;
using System.Xml;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using Infrastructure;
using Laser;

namespace GALDELIO.Tests.Laser
{
    /// <summary>
    /// A laser source a beam loads by type name, with a power map of four nodes (the SLDP10's
    /// has 531) and a power that the beam's control input alone sets. It keeps the frequency, gate and enable it is given,
    /// is connected and ready, and offers a small default power map; what neither the beam nor the
    /// power dialogs call is not supported.
    /// </summary>
    public class BenchLaser : GALDELIOLaserBase
    {
        private double m_fFrequency = 10.0;
        private bool m_bGateOpen, m_bEnabled;

        public BenchLaser()
        {
            m_pDefaultPMPoints = new PowermapPoints { new PowermapPoint(10, 0), new PowermapPoint(10, 50), new PowermapPoint(10, 100), new PowermapPoint(20, 50) };
        }

        public override string PowerParam2Name => "Current [%]";
        public override bool Connected => true;
        public override int WaitForLaserReady() { SetReady(true); return 0; }
        public override Result GetFrequency(out double f) { f = m_fFrequency; return Result.OK; }
        public override Result SetFrequency(double f, VerifyState v) { m_fFrequency = f; return Result.OK; }
        public override Result GetGateState(out bool b) { b = m_bGateOpen; return Result.OK; }
        public override Result SetGateState(bool b, VerifyState v) { m_bGateOpen = b; return Result.OK; }
        public override Result IsLaserEnabled(out bool b) { b = m_bEnabled; return Result.OK; }
        public override Result EnableLaser(bool b, VerifyState v) { m_bEnabled = b; return Result.OK; }

        public override Result GetCurrent(out double x) => throw new NotSupportedException();
        public override Result GetFirstPulseLevel(out double x) => throw new NotSupportedException();
        public override Result GetFirstPulseRamp(out double x) => throw new NotSupportedException();
        public override Result GetFirstPulseSuppression(out double x) => throw new NotSupportedException();
        public override Result GetGateState(out LaserGateState x) => throw new NotSupportedException();
        public override Result GetLaserPointerState(out LaserPointerState x) => throw new NotSupportedException();
        public override Result GetLaserType(out LaserType x, out LaserSubType y) => throw new NotSupportedException();
        public override Result GetMaxCurrent(out double x) => throw new NotSupportedException();
        public override Result GetMaxFrequency(out double x) => throw new NotSupportedException();
        public override Result GetMaxPower(out double x) => throw new NotSupportedException();
        public override Result GetMinCurrent(out double x) => throw new NotSupportedException();
        public override Result GetMinFrequency(out double x) => throw new NotSupportedException();
        public override Result GetMinPower(out double x) => throw new NotSupportedException();
        public override Result GetOperatingMode(LaserModeType t, out LaserOperatingMode x, out int y) => throw new NotSupportedException();
        public override Result GetPower(out double x) => throw new NotSupportedException();
        public override Result GetPulseMode(out LaserPulseMode x) => throw new NotSupportedException();
        public override Result GetShutterState(out LaserShutterState x) => throw new NotSupportedException();
        public override Result GetStandbyState(out LaserStandbyState x) => throw new NotSupportedException();
        public override Result GetTemperature(LaserTemperatureType t, out double x) => throw new NotSupportedException();
        public override Result GetToolParameters(out double x, out double y) => throw new NotSupportedException();
        public override Result SetCurrent(double x, VerifyState v) => throw new NotSupportedException();
        public override Result SetFirstPulseLevel(double x, VerifyState v) => throw new NotSupportedException();
        public override Result SetFirstPulseRamp(double x, VerifyState v) => throw new NotSupportedException();
        public override Result SetFirstPulseSuppression(double x, VerifyState v) => throw new NotSupportedException();
        public override Result SetGateState(LaserGateState x, VerifyState v) => throw new NotSupportedException();
        public override Result SetLaserPointerState(LaserPointerState x, VerifyState v) => throw new NotSupportedException();
        public override Result SetOperatingMode(LaserModeType t, LaserOperatingMode x, int y, VerifyState v) => throw new NotSupportedException();
        public override Result SetPower(double x, VerifyState v) => throw new NotSupportedException();
        public override Result SetPulseMode(LaserPulseMode x, VerifyState v) => throw new NotSupportedException();
        public override Result SetShutterState(LaserShutterState x, VerifyState v) => throw new NotSupportedException();
        public override Result SetStandbyState(LaserStandbyState x, VerifyState v) => throw new NotSupportedException();
        public override Result SetTemperature(LaserTemperatureType t, double x, VerifyState v) => throw new NotSupportedException();
        public override Result SetToolParameters(double x, double y, VerifyState v) => throw new NotSupportedException();
        public override Result SkipCurrentOperation() => throw new NotSupportedException();
    }

    /// <summary>
    /// A laser manager loaded from lists in a folder of its own: one beam of the given type with
    /// the bench laser and the external power sensor, whose meter reads a tenth of the beam's power
    /// control input as watts.
    /// </summary>
    public static class LaserBench
    {
        /// <summary>
        /// The laser manager reads its two lists once a process (a second folder is refused with a
        /// message box): each test starts as a fresh process would, and leaves none behind.
        /// </summary>
        public static void ForgetLoadedLists()
        {
            foreach (Type aType in new[] { typeof(PluginManagerInitXmlBase<ILaserManager>), typeof(PluginConfigurationXML<ILaserManager>) })
                foreach (System.Reflection.FieldInfo aField in aType.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static))
                    aField.SetValue(null, aField.FieldType == typeof(string) ? string.Empty : null);
        }

        public static GALDELIOLaserManager Load(string strDir, string strBeamType)
        {
            ForgetLoadedLists();
            PluginDescriptions aList = new PluginDescriptions { new PluginDescription { FileName = "GALDELIO.exe", TypeName = strBeamType, Role = "Beam1", ConfigAssembly = "GALDELIO.exe", ConfigClass = "BeamInitXml" } };
            GALDELIOLaserPluginInitParam aData = new GALDELIOLaserPluginInitParam { m_BeamName = "Beam1" };
            aData.m_pLaserPluginDescr = new PluginDescription { FileName = typeof(BenchLaser).Assembly.Location, TypeName = typeof(BenchLaser).FullName, Role = "Laser1" };
            aData.m_pPowerSensorPluginDescr = new PluginDescription { FileName = "GALDELIO.exe", TypeName = "GALDELIOPowerSensorExternal", Role = "PowerSensor1" };
            InitXmlBaseCreatorHelper.Save(InitXmlBaseCreatorHelper.AddElement((XmlDocument)null, aList, "GALDELIOPluginManager/GALDELIOPlugins"), Path.Combine(strDir, "Plugins.xml"));
            InitXmlBaseCreatorHelper.Save(InitXmlBaseCreatorHelper.AddElement((XmlDocument)null, aData, "PluginInitRoot/Beam1_0"), Path.Combine(strDir, "GALDELIOPluginInit.xml"));

            GALDELIOLaserManager aManager = new GALDELIOLaserManager();
            aManager.SetParamFilePath(strDir);
            aManager.Init(0, strDir);
            IBeamIO aBeam = aManager.GetBeam("Beam1_0");
            if (aBeam != null)
            {
                ((IPowerSensorExternal)aBeam.PowerSensor).SetPowerRequestCallback((out double fPower_W) =>
                {
                    double fPCI;
                    int nRes = aBeam.GetPowerControlInput(out fPCI);
                    fPower_W = fPCI / 10;
                    return nRes;
                });
                aBeam.PowerSensor.StabilizeTime = 10;
            }
            return aManager;
        }
    }
}
