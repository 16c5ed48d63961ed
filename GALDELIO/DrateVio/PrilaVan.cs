using System;
using System.Runtime.InteropServices;

namespace DrateVio
{
    /// <summary>
    /// Managed wrapper around the unmanaged PrilaVan implementation.
    /// </summary>
    public class PrilaVan : IDisposable
    {
        unsafe PrilaVanImpl* m_pImpl;

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // The native implementation is released only on an explicit Dispose, not when
            // bDisposing is false.
            if (bDisposing)
            {
                ReleaseImpl();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe void ReleaseImpl()
        {
            if (m_pImpl != null)
            {
                PrilaVanImpl* p_Impl = m_pImpl;

                if (p_Impl != null)
                {
                    CamFinderNative.DeleteImpl(p_Impl, 1u);
                }
                m_pImpl = null;
            }
        }

        /// <summary>
		/// Gets number of attached cameras after the last call to UpdateCameraInfos().
		/// </summary>
		public unsafe int GetNumCameras()
        {
            int ret = CamFinderNative.GetNumCamerasImpl(m_pImpl);
            return ret;
        }

        /// <summary>
		/// Gets camera id of the camera at the given index.
		/// </summary>
		/// <param name="nCameraIndex">Index of the camera. Range is [0:GetNumCameras()-1]</param>
		/// <returns>The cameras camera id.</returns>
		public unsafe int GetCameraID(int nCameraIndex)
        {
            int ret = CamFinderNative.GetCameraIDImpl(m_pImpl, nCameraIndex);
            return ret;
        }

        /// <summary>
		/// Gets name of the camera at the given index.
		/// </summary>
		/// <param name="nCameraIndex">Index of the camera. Range is [0:GetNumCameras()-1]</param>
		/// <returns>The cameras model name.</returns>
		public unsafe String GetCameraModelName(int nCameraIndex)
        {
            // The native call writes UTF-16 chars into this buffer, and new string(char*) reads up
            // to the first null char. So 512 bytes hold at most 256 chars, which is 255 plus the
            // terminator.
            IntPtr buffer = Marshal.AllocHGlobal(512);
            try
            {
                char* str = (char*)buffer;
                CamFinderNative.GetCameraModelNameImpl(m_pImpl, nCameraIndex, str);

                // The string copies the chars, so it stays valid after the buffer is freed below.
                string s = new string(str);
                return s;
            }
            finally
            {
                // Runs even if the native call throws, so the unmanaged buffer is always freed.
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
		/// Checks weither a camera is in use and connected.
		/// </summary>
		/// <param name="nCameraIndex">Index of the camera. Range is [0:GetNumCameras()-1]</param>
		/// <returns>True if camera is in use and connected.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsCameraInUse(int nCameraIndex)
        {
            bool ret = CamFinderNative.IsCameraInUseImpl(m_pImpl, nCameraIndex);
            return ret;
        }

        /// <summary>
		/// Searches for attatched cameras and updates list of cameras.
		/// </summary>
		public unsafe void UpdateCameraInfos()
        {
            // GetNumCameras and the per-index queries reflect the list as of the most recent call
            // here.
            CamFinderNative.UpdateCameraInfosImpl(m_pImpl);
        }
    }
}
