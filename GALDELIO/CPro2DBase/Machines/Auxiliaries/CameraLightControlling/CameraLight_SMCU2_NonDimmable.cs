#region Imports

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;

#endregion Imports

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling
{
	///<summary>
	/// camera light class for cameras with SMCU2 non dimmable camera light
	///</summary>
	public class CameraLight_SMCU2_NonDimmable: CameraLight //MotionIO_V2NonDimmable 
	{
		// IO port of the camera light
		private const uint CameraLightPort = 23;

		#region .ctor
		public CameraLight_SMCU2_NonDimmable(Machine2D theMachine): base (theMachine)
		{
		}
		#endregion .ctor

		#region Implementation

		/// <summary>
		/// is camera light dimmable?
		/// </summary>
		public override bool IsCameraLightDimmable
		{
			get 
			{
				return false;
			}
		}
		
		protected override Result executeChangeCameraLight(double theValue_Percent, bool theForceChange)
		{
			// Unforced changes report success without touching the port; only forced calls switch
			// the light.
			if(!theForceChange)
				return Result.Ok;
			int intVal = 0;
			if(theValue_Percent > 0.001)
				intVal = 1;
			// Port value 1 means on and 0 means off.
			Result result = m_Machine.SetIOPort((MotionIOConstants.DigitalPorts)CameraLightPort, intVal);
			return result;
		}
		#endregion Implementation


	}
}
