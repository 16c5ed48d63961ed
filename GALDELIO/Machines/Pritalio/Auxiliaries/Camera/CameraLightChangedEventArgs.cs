#region Imports

using GALDELIO.Core.IContracts.EventArgs;

#endregion Imports

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
	///<summary>
	/// event args class for camera light changed events
	///</summary>
	public class CameraLightChangedEventArgs:EventArgs
	{
		/// <summary>
		/// The range 0 to 100 is not enforced here; values arrive as they were sent.
		/// </summary>
		private double m_LightValue_Percent;

		/// <summary>
		/// the light value. From 0.0 to 100.0
		/// </summary>
		public double LightValue_Percent 
		{
			get
			{
				return m_LightValue_Percent;
			}
			set
			{
				m_LightValue_Percent = value;
			}
		}

		public CameraLightChangedEventArgs(double theValue_Percent)
		{
			m_LightValue_Percent = theValue_Percent;
		}

	}
}
