using System;

namespace NorbeMex
{
	/// <summary>
	/// Controller/Engine for the powermap recalculation dialog.
	/// </summary>
	public partial class RecalcPowermapCtrlr : IDisposable
	{
		/// <summary>
		/// Construct the controller.
		/// </summary>
		/// <param name="pBeam">The beam object.</param>
		public RecalcPowermapCtrlr(Laser.IBeamIO pBeam)
		{
			// With a null beam the constructor stores nothing, so no dialog or handlers exist and
			// IsPowerMeasurementActive returns false.
			if(pBeam == null)
				return;
			
			m_pBeam = pBeam;
			CreateDlg();
			// The cast throws if the beam does not implement IPlugin; the builder is null when the
			// plugin returns no IPowermapBuilder.
			m_pPMBuilder = ((Infrastructure.IPlugin)pBeam).GetInterface(typeof(Laser.IPowermapBuilder)) as Laser.IPowermapBuilder;

			m_pGetDefFocusDelegate = null;
			m_pPowerMeasurementActiveDelegate = null;
		}

		/// <summary>
		/// Destructor for cleanup.
		/// </summary>
		~RecalcPowermapCtrlr()
		{
			// Runs only when Dispose was not called, because Dispose suppresses finalization.
			DestroyInternal();
		}

		/// <summary>
		/// Destroys this controller.
		/// </summary>
		private void DestroyInternal()
		{
			if(m_pDlg == null)
				return;

			// A new delegate instance removes the earlier subscription because delegates compare
			// equal by target and method.
			m_pDlg.EvClosing -= new RecalcPowermapDlg.DlgDelegate(DialogClosedHandler);
			m_pDlg.EvGetParamNames -= new RecalcPowermapDlg.DlgDelegate(DialogGetParamNamesHandler);
			m_pDlg.EvGetNodes -= new RecalcPowermapDlg.DlgGetNodesDelegate(DialogGetNodesHandler);
			m_pDlg.EvLoad -= new RecalcPowermapDlg.DlgDelegate(DialogLoadHandler);

			((IDisposable)m_pDlg).Dispose();
			// Clearing the field makes a repeated call return at the null check.
			m_pDlg = null;
		}

		/// <summary>
		/// Creates the dialog with its handlers, which DestroyInternal removes again.
		/// </summary>
		private void CreateDlg()
		{
			m_pDlg = new RecalcPowermapDlg(this, m_pBeam);
			m_pDlg.EvClosing += new RecalcPowermapDlg.DlgDelegate(DialogClosedHandler);
			m_pDlg.EvGetParamNames += new RecalcPowermapDlg.DlgDelegate(DialogGetParamNamesHandler);
			m_pDlg.EvGetNodes += new RecalcPowermapDlg.DlgGetNodesDelegate(DialogGetNodesHandler);
			m_pDlg.EvLoad += new RecalcPowermapDlg.DlgDelegate(DialogLoadHandler);
		}

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="pOwner">The owner of the dialog.</param>
		/// <param name="bShow">Whether to show or hide the dialog if it is created already.</param>
		public void ShowDialog(System.Windows.Forms.IWin32Window pOwner, bool bShow)
		{
			// Recreates the dialog after DestroyDlg or disposal has cleared it.
			if(m_pDlg == null)
				CreateDlg();

			if(bShow)
			{
				//set the focus to the recalc dialog:
				if(pOwner != null)
					m_pDlg.Show(pOwner);
				else
					m_pDlg.Show();
			}
			else
				m_pDlg.Hide();
		}

		/// <summary>
		/// Destroys the dialog.
		/// </summary>
		public void DestroyDlg()
		{
			if(m_pDlg != null)
				m_pDlg.Close();
			if(m_pDlg != null)
				((IDisposable)m_pDlg).Dispose();
			m_pDlg = null;
		}

		/// <summary>
		/// Sets the callback for a defocus request.
		/// </summary>
		/// <param name="pCallback">The callback.</param>
		public void SetDefFocusRequestCB(DeviceDelegates.GetValueDelegate<double> pCallback)
		{
			m_pGetDefFocusDelegate = pCallback;
		}

		/// <summary>
		/// Gets the current defocus offset.
		/// </summary>
		/// <returns>Defocus offset in [mm].</returns>
		public double GetDefFocusOffset()
		{
			// Without a callback the offset defaults to 10.0.
			double dDelta = 10.0;
			if(m_pGetDefFocusDelegate != null)
				dDelta = m_pGetDefFocusDelegate();
			return dDelta;
		}

		public void SendDlgInfo(string strInfo, int nCode)
		{
			// Copying the event to a local keeps a handler removed between the check and the call
			// from causing a null call.
			DeviceDelegates.SimpleInfo pHandler = OnInfo;
			if(pHandler != null)
				pHandler(strInfo, nCode);
		}


		public event DeviceDelegates.SimpleInfo OnInfo;

		/// <summary>
		/// Sets the get status delegate.
		/// </summary>
		/// <param name="pCallback">The callback.</param>
		public void SetPowerMeasurementActiveCB(DeviceDelegates.GetValueDelegate<bool> pCallback)
		{
			m_pPowerMeasurementActiveDelegate = pCallback;
		}

		/// <summary>
		/// Gets the power measurement status.
		/// </summary>
		/// <returns>true if the power measurement is active; otherwise, false.</returns>
		public bool IsPowerMeasurementActive()
		{
			// Without a power sensor the result is false whatever the callback returns; with a
			// sensor but no callback it is true.
			if(m_pBeam == null || m_pBeam.PowerSensor == null)
				return false;

			bool bPMActive = true;
			if(m_pPowerMeasurementActiveDelegate != null)
				bPMActive = m_pPowerMeasurementActiveDelegate();
			return bPMActive;
		}

		/// <summary>
		///  Response to the dialog close event.
		/// </summary>
		/// <param name="pDlg">The dialog being closed.</param>
		protected void DialogClosedHandler(RecalcPowermapDlg pDlg)
		{			
		}

		/// <summary>
		///  Response to the dialog load event.
		/// </summary>
		/// <param name="pDlg">The dialog being loaded.</param>
		protected void DialogLoadHandler(RecalcPowermapDlg pDlg)
		{
		}

		/// <summary>
		///  Response to the param name request event.
		/// </summary>
		/// <param name="pDlg">The dialog being loaded.</param>
		protected void DialogGetParamNamesHandler(RecalcPowermapDlg pDlg)
		{
			// Reached only through the dialog's event, which is subscribed only when the beam was
			// not null.
			pDlg.SetPowerParamNames(m_pBeam.Laser.PowerParam1Name, m_pBeam.Laser.PowerParam2Name);
		}

		/// <summary>
		///  Response to the node request event: the nodes of the beam's power map.
		/// </summary>
		protected ValueType[] DialogGetNodesHandler()
		{
			int nCount = 0;
			if(m_pPMBuilder == null)
				return new ValueType[0];

			m_pPMBuilder.GetNodeCount(ref nCount);
			ValueType[] nodes = new ValueType[nCount];
			for(int i = 0; i < nCount; i++)
			{
				Laser.PowermapNode node = new Laser.PowermapNode();
				m_pPMBuilder.GetNode(i, ref node);
				nodes[i] = node;
			}
			return nodes;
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
			// Teardown is done, so the finalizer must not repeat it.
			GC.SuppressFinalize(this);
		}
		#endregion

		#region member variables
		/// <summary>The recalculate dialog.</summary>
		private RecalcPowermapDlg m_pDlg;

		/// <summary>The beam object.</summary>
		private Laser.IBeamIO m_pBeam;

		/// <summary>The powermap builder interface.</summary>
		private Laser.IPowermapBuilder m_pPMBuilder;

		/// <summary>Delegate to get the current defocusing offset.</summary>
		private DeviceDelegates.GetValueDelegate<double> m_pGetDefFocusDelegate;

		/// <summary>Delegate to the power measurement status.</summary>
		private DeviceDelegates.GetValueDelegate<bool> m_pPowerMeasurementActiveDelegate;
		#endregion
	}
}
