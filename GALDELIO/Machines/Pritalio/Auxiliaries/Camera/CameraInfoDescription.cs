/*
 * Describes one camera by index, type number, device name and friendly name. It also carries a
 * setting mode that the constructor sets to Unknown and that only code in the same assembly can
 * read or change.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
    public class CameraInfoDescription
    {

        private string m_FriendlyName;
        private string m_DeviceName;
        private int m_CameraType;
        private int m_CameraIndex;
        private SettingModes m_SettingMode;
        /// <summary>
        /// The numbers are explicit, so a default-valued field of this type reads as Unknown (0).
        /// </summary>
        internal enum SettingModes
        {
            Unknown = 0,
            FirstPicked = 1,
            Automatic = 2,
            User = 3
        }

        public string FriendlyName
        {
            get { return m_FriendlyName; }
            set { m_FriendlyName = value; }
        }

        public string DeviceName
        {
            get { return m_DeviceName; }
            set { m_DeviceName = value; }
        }

        public int CameraType
        {
            get { return m_CameraType; }
            set { m_CameraType = value; }
        }

        public int CameraIndex
        {
            get { return m_CameraIndex; }
            set { m_CameraIndex = value; }
        }

        internal SettingModes SettingMode
        {
            get { return m_SettingMode; }
            set { m_SettingMode = value; }
        }

        /// <summary>
        /// The friendly name comes before the device name here, but ToString prints the device name
        /// first.
        /// </summary>
        public CameraInfoDescription(int theCameraIndex, int theCameraType, string theFriendlyName, string theDeviceName)
        {
            m_CameraIndex = theCameraIndex;
            m_CameraType = theCameraType;
            m_DeviceName = theDeviceName;
            m_FriendlyName = theFriendlyName;
            m_SettingMode = SettingModes.Unknown;            
        }

        /// <summary>
        /// For example, index 0, type 2, device "cam" and name "Front" give "
        /// CameraInfoDescription(0,2,cam,Front)" with a leading space. A null name prints as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format(" CameraInfoDescription({0},{1},{2},{3})", m_CameraIndex, m_CameraType, m_DeviceName, m_FriendlyName);
        }

    }
}
