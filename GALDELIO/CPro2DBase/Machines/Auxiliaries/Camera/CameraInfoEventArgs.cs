using System.Runtime.InteropServices;
using GALDELIO.Core.Client;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
	///<summary>
	/// Additional EventArgs for events of PritalioController class.
	/// </summary>
	[ComVisible(false)]
    public class CameraInfoEventArgs : InfoEventArgs
	{
		/// <summary>
		/// Camera-specific code sent along with the general information carried by InfoEventArgs.
		/// It is not set by a constructor, so it keeps the enum default until assigned.
		/// </summary>
		private CameraInfoCodes m_CameraInfoCode;
		
		///<summary>
		/// Returns/Sets the Camera information code.
		/// </summary>
		public CameraInfoCodes CameraInfoCode
		{
			get
			{
				return m_CameraInfoCode;
			}
			set
			{
				m_CameraInfoCode = value;
			}
		}
	}
}
