using System;

namespace NorbeMex
{
	/// <summary>
	/// Controller/Engine for the powermap graphics dialog.
	/// </summary>
	public class PowermapGraphicsCtrlr : IDisposable
	{
		/// <summary>
		/// Construct the controller.
		/// </summary>
		/// <param name="pBeam">The beam object.</param>
		public PowermapGraphicsCtrlr(Laser.IBeamIO pBeam)
		{
			m_pBeam = pBeam;
			m_pPMBuilder = ((Infrastructure.IPlugin)pBeam).GetInterface(typeof(Laser.IPowermapBuilder)) as Laser.IPowermapBuilder;
		}

		/// <summary>
		/// Destructor for cleanup.
		/// </summary>
		~PowermapGraphicsCtrlr()
		{
			DestroyInternal();
		}

		/// <summary>
		/// Destroys this controller.
		/// </summary>
		private void DestroyInternal()
		{
		}

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="pOwner">The owner of the dialog.</param>
		/// <param name="bShow">Whether to show or hide the dialog if it is created already.</param>
		public void Show(System.Windows.Forms.IWin32Window pOwner, bool bShow)
		{
			// Each call builds a new chart form, not one kept in a field.
			PowermapGraphic.FormGraphic m_pDlg = null;

			m_pDlg = new PowermapGraphic.FormGraphic(m_pBeam);
			m_pDlg.EvUpdateValue += new PowermapGraphic.FormGraphic.UpdateValueDel(UpdateValue);			
			// Modal: blocks until the chart window closes; pOwner and bShow do not affect it.
			m_pDlg.ShowDialog();

		}

		private void UpdateValue(double theFrequency, double thePowerControlInput, double thePower)
		{
		}

		#region IDisposable implementation

		/// <summary>
		/// Releases the resources of this object.
		/// </summary>
		protected virtual void Dispose(bool bManagedOnly)
		{
			// Disposal and finalization run the same teardown.
			if(bManagedOnly)
				DestroyInternal();
			else
				DestroyInternal();
		}

		/// <summary>
		/// Clean up this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Keeps the finalizer from running DestroyInternal again after disposal.
			GC.SuppressFinalize(this);
		}
		#endregion

		#region member variables
		/// <summary>The beam object.</summary>
		private Laser.IBeamIO m_pBeam;

		/// <summary>The powermap builder interface.</summary>
		private Laser.IPowermapBuilder m_pPMBuilder;
		#endregion
	}
}
