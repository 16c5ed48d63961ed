#region Imports

using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;

using GALDELIO.Core.Utility.UI;

#endregion Imports

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera
{
	///<summary>
	/// class representing the camera light
	///</summary>
	public abstract class CameraLight 
	{
		#region Fields
		
		/// <summary>
		/// A private backing delegate, exposed only through the CameraLightChanged accessors.
		/// </summary>
		event EventHandler<CameraLightChangedEventArgs> m_CameraLightChanged;

		//the ui-dialog for showing the light value
		protected CameraLightChangeDialog m_LightChangeDialog;

		/// <summary>
		/// pritalio input.
		/// </summary>
		protected PritalioController m_Pritalio;

		#endregion Fields

		#region Properties

		/// <summary>
		/// cameralight dimmable or not?
		/// </summary>
		public abstract bool IsCameraLightDimmable
		{
			get;
		}

		/// <summary>
		/// set the camera light to the desired value
		/// </summary>
		protected abstract Result executeChangeCameraLight(double theValue_Percent, bool theForceChange);

		/// <summary>
		/// pritalio.
		/// </summary>
		public PritalioController Pritalio 
		{
			get
			{
				return m_Pritalio;
			}
			set
			{
				m_Pritalio = value;
			}
		}

		#endregion Properties

		#region Events

		/// <summary>
		/// Event is thrown when the camera light has been changed.
		/// </summary>
		public event EventHandler<CameraLightChangedEventArgs> CameraLightChanged 
		{
			add
			{
				m_CameraLightChanged += value;
			}
			remove
			{
				m_CameraLightChanged -= value;
			}
		}

		///<summary>
		///throws the camera light changed event
		///</summary>
		///<param name="theLightValue_Percent"></param>
		private void fireCameraLightChanged(double theLightValue_Percent)
		{
			// Without a subscriber the change is silently not reported.
			if (m_CameraLightChanged != null)
			{
				m_CameraLightChanged (this, new CameraLightChangedEventArgs (theLightValue_Percent));
			}
		}

		#endregion Events

		#region .ctor

		/// <summary>
		/// light class constructor.
		/// </summary>
		/// <param name="thePritalio">
		/// the pritalio.
		/// </param>
		public CameraLight(PritalioController thePritalio)
		{
			m_Pritalio = thePritalio;
			m_LightChangeDialog = null;
		}

		#endregion .ctor

		/// <summary>
		/// handle value change in ui.
		/// </summary>
		/// <param name="theSender">
		/// </param>
		/// <param name="theEventArgs">
		/// </param>
		protected void LightChangeDialog_ValueChanged(object theSender, EventArgs theEventArgs)
		{
			// Assumes the dialog exists; this handler is attached only after a subclass creates
			// it.
			ChangeCameraLight(m_LightChangeDialog.LightValue);
		}

		///<summary>
		///changes the light by the given value
		///</summary>
		///<param name="theValue_Percent"></param>
		public Result ChangeCameraLight(double theValue_Percent)
		{
			// A non-dimmable light only knows off and on: 0.001 percent or less maps to 0,
			// anything above to 1.
			if(!IsCameraLightDimmable)
			{
				if(theValue_Percent > 0.001)
					theValue_Percent = 1;
				else
					theValue_Percent = 0;
			}

			Result result = executeChangeCameraLight(theValue_Percent, false);
			// The event fires only for dimmable lights, so on/off switching never notifies
			// listeners.
			if(result == Result.Ok && IsCameraLightDimmable)
			{
				fireCameraLightChanged(theValue_Percent);
			}

			return result;
		}

		/// <summary>
		/// changes the light by the given value, the forcing flag, if camera light shall be switched on or off
		/// mainly used in non-dimmable camera light implementation.
		/// </summary>
		/// <param name="theValue_Percent"></param>
		public Result ForceChangeCameraLight(double theValue_Percent)
		{
			if(!IsCameraLightDimmable)
			{
				if(theValue_Percent > 0.001)
					theValue_Percent = 1;
				else
					theValue_Percent = 0;
			}

			// The force flag lets non-dimmable implementations skip the hardware on ordinary
			// changes and act only on forced ones.
			Result result = executeChangeCameraLight(theValue_Percent, true);
			if(result == Result.Ok && IsCameraLightDimmable)
			{
				fireCameraLightChanged(theValue_Percent);
			}

			return result;
		}

		/// <summary>
		/// show the camera light dialog
		/// </summary>
		public virtual void Show()
		{
		}

		///<summary>
		///Show the LightDialog
		///</summary>
		///<param name="theDialogOwner"></param>
		public virtual void Show(Form theDialogOwner)
		{
		}

		/// <summary>
		/// the owner of the light dialog
		/// </summary>
		public Form DialogOwner
		{
			get 
			{
				// A disposed dialog reports no owner, the same as a missing one.
				if(m_LightChangeDialog == null || m_LightChangeDialog.IsDisposed)
					return null;
				return m_LightChangeDialog.Owner;			
			}
			set 
			{
				if(m_LightChangeDialog != null)
					m_LightChangeDialog.Owner = value;
			}
		}
	}
}
