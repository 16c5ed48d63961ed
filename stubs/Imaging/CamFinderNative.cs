// Stand-in for the native camera finder behind 008 DrateVio.PrilaVan. It finds the one camera
// that the frame-grabber stand-in provides: camera id 0, connected and not in use.
namespace DrateVio
{
    public struct PrilaVanImpl
    {
    }

    internal static unsafe class CamFinderNative
    {
        private const string CameraModelName = "FrameGrabberStandIn";
        private static int s_nNumCameras;

        public static void DeleteImpl(PrilaVanImpl* pImpl, uint nFlags)
        {
        }

        public static void UpdateCameraInfosImpl(PrilaVanImpl* pImpl)
        {
            s_nNumCameras = 1;
        }

        public static int GetNumCamerasImpl(PrilaVanImpl* pImpl)
        {
            return s_nNumCameras;
        }

        public static int GetCameraIDImpl(PrilaVanImpl* pImpl, int nCameraIndex)
        {
            return nCameraIndex < s_nNumCameras ? nCameraIndex : -1;
        }

        public static void GetCameraModelNameImpl(PrilaVanImpl* pImpl, int nCameraIndex, char* pszName)
        {
            string name = nCameraIndex < s_nNumCameras ? CameraModelName : "";
            for (int i = 0; i < name.Length; i++)
                pszName[i] = name[i];
            pszName[name.Length] = '\0';
        }

        public static bool IsCameraInUseImpl(PrilaVanImpl* pImpl, int nCameraIndex)
        {
            return false;
        }
    }
}
