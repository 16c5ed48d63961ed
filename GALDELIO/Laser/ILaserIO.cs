namespace Laser
{
    using System;
    using System.Runtime.InteropServices;

    using Laser;
    using Infrastructure;
    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts;
    
    /// <summary>
    /// Laser plugin contract; the service and security extensions may stay unused when a plugin
    /// does not offer them.
    /// </summary>
    public interface ILaserIO : IPlugin, GALDELIO.Core.Client.IContracts.ILaser
    {
        bool Connected { [return: MarshalAs(UnmanagedType.U1)] get; }

        /// <summary>
        /// If a technology type PluginIO has to provide service and\or security extensions in addition to the normal functionality
        /// it connects the according interfaces here and is used by the corresponding application parts.
        /// </summary>
        ILaserServiceExt Service { get; }

        /// <summary>
        /// If a technology type PluginIO has to provide service and\or security extensions in addition to the normal functionality
        /// it connects the according interfaces here and is used by the corresponding application parts.
        /// </summary>
        ILaserSecurityExt Security { get; }
           
        /// <summary>
        /// Display names of the two power parameters, matching fFreq and fParam2 in PowermapNode.
        /// </summary>
        string PowerParam1Name { get; }
       
        string PowerParam2Name { get; }

        /// <summary>
        /// Connected only means the link is up; Ready must also be true before the laser can emit.
        /// </summary>
        bool Ready { [return: MarshalAs(UnmanagedType.U1)] get; }

        #region Function
        /// <summary>
        /// Blocking wait; StartWaitForLaserReady reports through EvWaitLaserReady instead.
        /// </summary>
        Int32 WaitForLaserReady();
        
        void StartWaitForLaserReady();
        
        void AbortAsyncFunctions();

        GALDELIO.Core.Client.IContracts.Enumerations.Result EnableLaser([MarshalAs(UnmanagedType.U1)] bool bEnable, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);

        GALDELIO.Core.Client.IContracts.Enumerations.Result IsLaserEnabled(out bool bEnabled);

        GALDELIO.Core.Client.IContracts.Enumerations.Result GetGateState(out bool bOpen);

        GALDELIO.Core.Client.IContracts.Enumerations.Result SetGateState([MarshalAs(UnmanagedType.U1)] bool bOpen, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState);
        #endregion

        #region Events
        event Laser.ILaserIO.LaserStateChangedDelegate EvWaitLaserReady;

        event EventHandler<InfoEventArgs> OnLaserInfo;
        
        /// <summary>
        /// Node layout a fresh power map starts from for this laser.
        /// </summary>
        PowermapPoints DefaultPowermapPoints
        {
            get;
        }
        #endregion

        #region delegate definitions
        /// <summary>
        /// bState carries the new ready state; U1 keeps the bool one byte wide across the native
        /// boundary.
        /// </summary>
        public delegate void LaserStateChangedDelegate(
            Laser.ILaserIO pLaser,
            [MarshalAs(UnmanagedType.U1)]
            bool bState
        );
        #endregion

        event DeviceDelegates.SimpleInfo EvErrorCode;
    }
}
