namespace Laser
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Owns all configured beams, looked up by role name or by index.
    /// </summary>
    public interface ILaserManager
    {
        IBeamIO[] Beams { get; }
        
        /// <summary>
        /// Role names come from BeamRoleNames.
        /// </summary>
        IBeamIO GetBeam(string strRoleName);
        
        UInt16 BeamCount { get; }

        string[] BeamRoleNames { get; }

        /// <summary>
        /// Sets where parameter files are read from; set it before Init so the first load uses it.
        /// </summary>
        void SetParamFilePath(string strPath);
        
        Int32 InstanceIndex { get; set; }
        
        object GetInterface(Type type);
        
        /// <summary>
        /// Call before Connect; Initialized reports whether this succeeded.
        /// </summary>
        void Init(Int32 nInstanceIndex, string strConfigFilePath);
        
        void DeInit();
        
        /// <summary>
        /// Establish the connection to all beams currently registered
        /// and wait for ready signal if the parameter is TRUE
        /// </summary>
        /// <param name="bWaitForLaserReady">TRUE if the function should wait for the laser ready signal.</param>
        void Connect([MarshalAs(UnmanagedType.U1)] bool bWaitForLaserReady);
        
        void Disconnect();

        bool Initialized { [return: MarshalAs(UnmanagedType.U1)] get; }
        
        bool Connected { [return: MarshalAs(UnmanagedType.U1)] get; }
        
        event DeviceDelegates.Error OnLaserManError;
        
        event DeviceDelegates.Error OnLaserManInfo;
    }
}
