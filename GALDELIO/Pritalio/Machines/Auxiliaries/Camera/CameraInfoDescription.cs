using System;
namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// Contains camera infos ( <see cref="m_FriendlyName"/>,<see cref="m_DeviceName"/> )
    /// </summary>
    public class CameraInfoDescription
    {
        /// <summary>
        /// Records how the camera was chosen; the numeric values are fixed by the explicit int base
        /// and should not be renumbered.
        /// </summary>
        internal enum SettingModes : int
        {
            Unknown = 0,        // couldn't be identified yet
            FirstPicked = 1,    // was the first picked camera
            Automatic = 2,      // was recognized with VFW2=>USB
            User = 3,           // was forced by user from first picked to automatic-mode
        }

        /// <summary>
        /// May be null, since the constructor stores the passed name unchecked.
        /// </summary>
        public String FriendlyName { get { return m_FriendlyName; } set { m_FriendlyName = value; } }
        private String m_FriendlyName;

        public String DeviceName { get { return m_DeviceName; } set { m_DeviceName = value; } }
        private String m_DeviceName;

        /// <summary>
        /// Raw integer type code stored as passed to the constructor.
        /// </summary>
        public Int32 CameraType { get { return m_CameraType; } set { m_CameraType = value; } }
        private Int32 m_CameraType;

        /// <summary>
        /// A numeric index for type of camera where analog=2,usb=1.
        /// </summary>
        public Int32 CameraIndex { get { return m_CameraIndex; } set { m_CameraIndex = value; } }
        /// <summary>
        /// Per the summary, 1 means USB and 2 analog; no check enforces these values.
        /// </summary>
        private Int32 m_CameraIndex;

        internal SettingModes SettingMode { get { return m_SettingMode; } set { m_SettingMode = value; } }
        private SettingModes m_SettingMode;

        /// <summary>
        /// CTOR, initialized member.
        /// </summary>
        public CameraInfoDescription( Int32 theCameraIndex, Int32 theCameraType, String theFriendlyName, String theDeviceName )
        {
            // New descriptions always start as Unknown; the mode is only set later through
            // SettingMode.
            this.m_SettingMode = SettingModes.Unknown;
            this.m_DeviceName = theDeviceName;
            this.m_CameraType = theCameraType;
            this.m_FriendlyName = theFriendlyName;
            this.m_CameraIndex = theCameraIndex;
        }

        /// <summary>
        /// Creates a readable description of the object instance.
        /// </summary>
        /// <returns>A readable description of the object instance.</returns>
        public override String ToString()
        {
            // Fields are printed in the order index, type, device name, friendly name, which
            // differs from the constructor order; null names print as empty.
            return String.Format( "[GALDELIO.Pritalio.Machines.Auxiliaries.Camera.CameraInfoDescription ({0},{1},{2},{3})]", this.m_CameraIndex, this.m_CameraType, this.m_DeviceName, this.m_FriendlyName );
        }
    }
}
