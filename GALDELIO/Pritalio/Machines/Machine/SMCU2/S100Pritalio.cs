/*
 * Configures the S100 variant of the SMCU2 Pritalio machine by overriding base-class hooks. Each
 * initMachineComponent_ override builds one part (spindle motor, cover, camera light or tool
 * clamp), stores it in a base field such as m_SpindleMotor and returns Result.OK, so none of them
 * reports a failure. The other overrides give fixed answers: the S100 machine and spindle types, a
 * Z1 axis, automatic tool exchange and no standby support. They also supply default settings, a
 * warm-up table and the configuration path.
 */
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using DeviceError;
using Infrastructure;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries;
using GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GALDELIO.Pritalio.Machines.Machine.SMCU2;

public sealed class S100Pritalio : SPritalio_SMCU2
{
    /// <summary>
    /// The constructor is internal, so instances can only be created inside the same assembly, and
    /// it adds no state of its own.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal S100Pritalio()
    {
    }

    /// <summary>
    /// Adds warmup row for the S Pritalio machine.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void initWarmUpDescription()
    {
        // Builds two warm-up rows, keys 60.0 and 120.0 with values 0.15 and 0.3, and then replaces
        // WarmUpDescription with this list rather than adding to it.
        List<KeyValuePair<double, double>> list = new List<KeyValuePair<double, double>>();
        list.Add(new KeyValuePair<double, double>(60.0, 0.15));
        list.Add(new KeyValuePair<double, double>(120.0, 0.3));
        WarmUpDescription = list;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override Result initMachineComponent_SpindleMotor()
    {
        m_SpindleMotor = new SpindleMotor_S100(this);
        return Result.OK;
    }

    /// <inheritdoc cref="MachineBase.KeepAliveSwitch(bool)" />
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override Result KeepAliveSwitch(bool theSwitch)
    {
        // Reports success without using theSwitch, so callers see the keep-alive request as
        // handled on this machine.
        return Result.OK;
    }

    /// <summary>
    /// Gets value indicating whether [supports standby pressure].
    /// </summary>
    public override bool SupportsStandby
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Always false, so any code that checks this flag treats standby pressure as
            // unavailable.
            return false;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override Result initMachineComponent_Cover()
    {
        // The cover is built with its security switch flagged as present.
        m_Cover = new Cover_SMCU2_S(this, hasSecuritySwitch: true);
        return Result.OK;
    }

    public override SpindleType SpindleMotorType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return SpindleType.S100;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override Result initMachineComponent_CameraLight()
    {
        // The camera light is the non-dimmable variant and receives this machine typed as
        // Machine2D.
        m_CameraLight = new CameraLight_SMCU2_NonDimmable((Machine2D)this);
        return Result.OK;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void initDefaultSettingsForMachine(Settings theSettings)
    {
        // A null settings object is ignored and nothing is changed, instead of an exception being
        // thrown.
        if (theSettings == null)
        {
            return;
        }
        theSettings.MaxRotation_rpm = 100000L;
        theSettings.UsePneumaticPressure = true;
        theSettings.Dimensions.SoftFrame_mm = new Rect3D(0.0, 320.0, 0.0, 320.0, 0.0, 43.5);
        // Both working areas get the same rectangle, so on this machine having a vacuum table or
        // not leaves the usable area unchanged.
        theSettings.Dimensions.WorkingArea_WithVacuumTable_mm = new Rect2D(0.0, 317.0, 0.0, 245.0);
        theSettings.Dimensions.WorkingArea_NoVacuumTable_mm = new Rect2D(0.0, 317.0, 0.0, 245.0);
        theSettings.Calibration.UseCalibrationFromFile = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override string getConfigPath()
    {
        // The base text comes from a string lookup helper, and AddPathInformation extends it in
        // place with the SMCU configuration data path; it is passed by ref, so the combined path
        // is what gets returned.
        string text = eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(137686);
        base.AddPathInformation(ref text, m_SmcuConfigurationDataPath);
        return text;
    }

    public override string ShortMachineName
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return eFA9rssiBlScN2ilnW.eYIf5BMTNt9E1sp7pC.eddZd7xLc(137728);
        }
    }

    public override PritalioTypes MachineType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return PritalioTypes.S100;
        }
    }

    protected override bool hasZ1Axis
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return true;
        }
    }

    public override bool HasAutoToolExchange
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return true;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override Result initMachineComponent_ToolClamp()
    {
        m_Clamp = new ToolClamp_S100(this);
        return Result.OK;
    }
}
