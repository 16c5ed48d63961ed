#region Imports

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;

#endregion Imports

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
	///<summary>
	/// dummy class for pritalios without camera light
	///</summary>
	public class CameraLightNone: CameraLight
	{
		#region .ctor
		public CameraLightNone(PritalioController thePritalio) : base(thePritalio)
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

		///<summary>
		///do nothing
		///</summary>
		///<param name="theValue_Percent"></param>
		///<param name="theForceChange"></param>
		///<returns></returns>
		protected override Result executeChangeCameraLight(double theValue_Percent, bool theForceChange)
		{
			// Turning the light off always succeeds; any request to turn it on fails because no
			// light exists.
			if(theValue_Percent > 0.001)
				return Result.Failed;
			return Result.Ok;
		}

		#endregion Implementation
	}
}
