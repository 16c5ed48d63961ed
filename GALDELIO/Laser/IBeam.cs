/*
 * Declares the contract for one laser beam: a settable laser and power sensor, a read-only power
 * map, connection control, power control input and power setpoints, enable state, and power
 * measurement or checking at a given frequency. Most operations return an Int32 status and pass
 * values back through out or ref parameters. Several blocking calls have Start variants that
 * return nothing, and AbortAsyncFunctions is declared next to them. The two delegate types at the
 * end carry the beam plus an Int32 result, the same kind of status the blocking forms return.
 */
namespace Laser
{
    using System;
    using System.Runtime.InteropServices;
       
    using Laser;
    using Infrastructure;
    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Device;

    public interface IBeam
    {
        event DeviceDelegates.Error OnError;

        event EventHandler<GALDELIO.Core.Client.InfoEventArgs> OnInfo;

        ILaserIO Laser { get; set; }
        
        IPowerSensorIO PowerSensor { get; set; }

        IPowermap Powermap 
        { 
           get;
        }

        /// <summary>
        /// U1 marshals the flag as one byte rather than the four-byte Win32 BOOL used for bool by
        /// default.
        /// </summary>
        void StartConnect([MarshalAs(UnmanagedType.U1)] bool bWaitForLaserReady);

        Int32 Connect([MarshalAs(UnmanagedType.U1)] bool bWaitForLaserReady);
        
        Int32 Disconnect();

        [return: MarshalAs(UnmanagedType.U1)]
        bool IsConnected();

        Int32 GetPowerControlInput(out double fPCIVal);

        Int32 SetPowerControlInput(double fPCIVal, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
        
        Int32 IsLaserEnabled(out bool bEnabled);

        Int32 EnableLaser( [MarshalAs(UnmanagedType.U1)] bool bEnable, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);

        Int32 GetMinPower(double dFrequencyKHZ, ref double pdPowerW);
       
        Int32 GetMaxPower(double dFrequencyKHZ, ref double pdPowerW);

        Int32 GetPower(ref double pdPower_W);

        Int32 SetPower(double dPower_W, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState lVerify);

        event BeamConnectDelegate EvConnected;

        /// <summary>
        /// Measures at the given frequency and power control input; the reading is written to
        /// fPower and the Int32 is the status.
        /// </summary>
        Int32 MeasurePower(double fFreq, double fPowerControlInput, UInt32 nStabilizeTime, ref double fPower);

        Int32 MeasurePower(double fFreq, double fPowerControlInput, ref double fPower);

        void StartMeasurePower(double fFreq, double fPowerControlInput, UInt32 nStabilizeTime);
        
        void StartMeasurePower(double fFreq, double fPowerControlInput);
        
        /// <summary>
        /// Unlike MeasurePower, this takes a nominal power rather than a power control input.
        /// </summary>
        Int32 CheckPower(double fFreq, double fNomPower, UInt32 nStabilizeTime, ref double fPower);
        
        Int32 CheckPower(double fFreq, double fNomPower, ref double fPower);

        void StartCheckPower(double fFreq, double fNomPower, UInt32 nStabilizeTime);
        
        void StartCheckPower(double fFreq, double fNomPower);
        
        event PowerMeasurementDelegate EvPowerMeasurementReady;

        void AbortAsyncFunctions();

        GALDELIO.Core.Client.IContracts.Enumerations.Result GetVersion(GALDELIO.Core.Client.IContracts.Enumerations.SubVersion theSubVersion, ref string theVersion);

        #region delegate definitions

        public delegate void BeamConnectDelegate(
            IBeam pBeam,
            [MarshalAs(UnmanagedType.U1)]
            bool bConnected,
            Int32 nRet
        );

        public delegate void PowerMeasurementDelegate(
            IBeam pBeam,
            double fPower,
            Int32 ret
        );
        #endregion
    }
}
