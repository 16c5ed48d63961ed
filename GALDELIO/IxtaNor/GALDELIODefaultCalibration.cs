/*
 * Keeps a single calibration data set (angle, X/Y factors and shifts, rotate flag) and writes it
 * into the active parameter set of the image chain. Calibrate does no measuring itself: it hands
 * the request to the one registered CalibrationRequest handler, then stores the data that handler
 * returns. Shared state is guarded by a Monitor on m_lock. Because Monitor is re-entrant,
 * Calibrate can hold the lock while raise_CalibrationRequest and SetCalibrationData take it again.
 * OnCalibrationChanged fires after the data changes.
 */
using System;
using System.Collections.Generic;
using JallaNex;
using System.Windows.Forms;
using System.Threading;

namespace IxtaNor
{
	class GALDELIODefaultCalibration : IImgCalibration, IDisposable
	{
		bool m_bShowMessages;
		Infrastructure.IParamSetMapGeneric<CImgChainParams> m_pParamSets;
		/// <summary>
		/// The current calibration. The constructor fills it in field by field, starting from
		/// neutral values: angle 0, factors 1, shifts 0, no rotation.
		/// </summary>
		TCalibData m_calibData;
		IImgCalibration.DoCalibrationDelegate m_pCalibDelegate = null;
		/// <summary>
		/// A single boxed IntPtr that serves as the monitor object. Boxing happens once, in this
		/// initializer, so Lock and Unlock always see the same object.
		/// </summary>
		ValueType m_lock = new IntPtr();

		public GALDELIODefaultCalibration(Infrastructure.IParamSetMapGeneric<CImgChainParams> pParamSets)
		{
			m_pParamSets = pParamSets;

			// init with default settings
			m_calibData.fCalibAngle = 0;
			m_calibData.fFactorX = 1;
			m_calibData.fFactorY = 1;
			m_calibData.fShiftX = 0;
			m_calibData.fShiftY = 0;
			// An external calibration ID of -1 means no external calibration table is linked,
			// which matches GetCalibID.
			m_calibData.nExtCalibID = (-1);
			m_calibData.bPerspective = 0;
			m_calibData.bRotateImage = 0;

			m_bShowMessages = true;
		}

		#region IDisposable Member

		protected virtual void Dispose(bool e)
		{
			if (e)
			{
				DisposeManaged();
			}
			else
			{
				ReleaseResources();
			}
		}
		private void DisposeManaged() { ReleaseResources(); }
		private void ReleaseResources() { IDisposable tsteamClear = m_lock as IDisposable; if (null != tsteamClear) tsteamClear.Dispose(); }
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		~GALDELIODefaultCalibration()
		{
			Dispose(false);
		}
		#endregion

		/// <summary>
		/// The checks run in a fixed order. Without a registered handler the result is
		/// CAMCTRL_NOT_INITIALIZED. With rotation active, a message box appears and the result is
		/// IMGGRAB_INVALID_OPERATION. Otherwise the handler's result is returned, and the data is
		/// stored only on CAMCTRL_NOERR.
		/// </summary>
		public virtual int Calibrate(ref TCalibData tData, Object pObj)
		{
			int hr;

			if (m_pCalibDelegate == null)
			{
				hr = IImgChainErrors.CAMCTRL_NOT_INITIALIZED;
			}
			else if (RotateImage)
			{
				MessageBox.Show("Calibration is not allowed while image rotation is active!\r\nSwitch of image rotation and try again!");
				hr = JallaNex.IImgChainErrors.IMGGRAB_INVALID_OPERATION;
			}
			else
			{
				hr = JallaNex.IImgChainErrors.CAMCTRL_UNKNOWN_ERROR;

				// A direct cast, so a pObj of another type throws. A null pObj passes the cast and
				// leaves the result at CAMCTRL_UNKNOWN_ERROR.
				GALDELIOCalibInputParameter pcip = (GALDELIOCalibInputParameter)pObj;
				if (pcip != null)
				{
					Lock();
					try
					{
						hr = raise_CalibrationRequest(ref tData, pcip);
						if (hr == IImgChainErrors.CAMCTRL_NOERR)
						{
							SetCalibrationData(tData);
						}
					}
					finally
					{
						Unlock();
					}
				}
			}

			return hr;
		}

		// The default calibration measures no calibration pattern itself; it only takes the data a
		// CalibrationRequest handler supplies (Calibrate).
		public virtual int Calibrate_Simple(ref TCalibData tData, IImgChain pImgChain, double fMinEstimatedDiam, double fMaxEstimatedDiam, double fNomDiam)
		{
			return IImgChainErrors.CAMCTRL_NOT_SUPPORTED;
		}

		public virtual event IImgCalibration.DoCalibrationDelegate CalibrationRequest
		{
			add
			{
				// Only the first handler is kept. Later adds are ignored while a handler is set,
				// so at most one CalibrationRequest handler ever receives requests.
				Lock();
				if (m_pCalibDelegate == null)
				{
					m_pCalibDelegate = value;
				}
				Unlock();
			}
			remove
			{
				Lock();
				if (m_pCalibDelegate != null)
				{
					// Removing the stored handler sets the field back to null, which allows a new
					// handler to be added.
					m_pCalibDelegate = (IImgCalibration.DoCalibrationDelegate)Delegate.Remove(m_pCalibDelegate, value);
				}
				Unlock();
			}
		}
		public virtual int raise_CalibrationRequest(ref TCalibData tData, Object pObj)
		{
			// The method returns -1 if no handler is registered when it is called.
			int ret = -1;
			Lock();
			try
			{
			if (m_pCalibDelegate != null)
			{
				ret = m_pCalibDelegate(ref tData, pObj);	
			}
			}
			finally
			{
				Unlock();
			}
			return ret;
		}

		public virtual event IImgCalibration.CalibrationChanged OnCalibrationChanged;

		protected virtual void raise_OnCalibrationChanged(ref TCalibData value0, Object value1)
		{
			IImgCalibration.CalibrationChanged e = null;
			e = this.OnCalibrationChanged;
			if (e != null)
			{
				e(ref value0, value1);
			}
		}

		/// <summary>
		/// Stores the data and copies it into the calibration data of the parameter set under the
		/// current ActKey. The event is raised after Unlock, so handlers run without holding the
		/// lock.
		/// </summary>
		public virtual void SetCalibrationData(TCalibData tData)
		{
			CImgChainParams sets = null;
			string key = null;

			Lock();
			// The comparison uses the incoming data, before bPerspective is forced to 0. Data that
			// differs only in bPerspective therefore still counts as a change, even though the
			// stored value then matches.
			bool bChanged = !m_calibData.Equals(tData);

			tData.bPerspective = 0; // no perspective correction
			m_calibData = tData;

			if (m_pParamSets != null)
			{
				key = m_pParamSets.ActKey;
				sets = m_pParamSets.get_ParamClass(key);
				TImgChainParams tParams = sets.ParamSet;
				tParams.calibData = tData;
				sets.ParamSet = tParams;
				m_pParamSets.set_ParamClass(key, sets);
			}
			Unlock();

			if (bChanged)
			{
				raise_OnCalibrationChanged(ref tData, m_pParamSets);
			}
		}

		public virtual TCalibData CalibrationData
		{
			get
			{
				// The copy reports angle 0 while rotation is active. For example, with fCalibAngle
				// 2.5 and bRotateImage 1 this returns 0, while RotateImageAngle returns 2.5.
				TCalibData tData = m_calibData; 
				if (m_calibData.bRotateImage != 0) tData.fCalibAngle = 0;

				return tData;
			}
		}

		public virtual bool IsScanfieldCorrectionOn()
		{
			return false; // no perspective correction done in this calibration object
		}

		public virtual bool RotateImage
		{
			get
			{
				bool bRet = (m_calibData.bRotateImage != 0);
				return bRet;
			}

			set
			{
				if (value != (m_calibData.bRotateImage != 0))
				{
					m_calibData.bRotateImage = value ? 1 : 0;
					// m_calibData already carries the new flag, so SetCalibrationData compares
					// equal data and raises nothing. The explicit raise below announces the
					// rotation change.
					SetCalibrationData(m_calibData);
					raise_OnCalibrationChanged(ref m_calibData, m_pParamSets);
				}
			}
		}

		/// <summary>
		/// Returns the stored angle even while rotation is active, unlike CalibrationData.
		/// </summary>
		public virtual double RotateImageAngle
		{
			get
			{
				double dAngle = m_calibData.fCalibAngle;
				return dAngle;
			}
		}

		public virtual void TransformPixelToWorld(ref IPDblPoint pt)
		{
			throw new NotImplementedException("GALDELIODefaultCalibration::TransformPixelToWorld is not implemented yet. For accessing ROI in world coordinates, use IImgAcquisition::GetROI_WorldCoord, IImgAcquisition::SetROI_WorldCoord");
		}

		public virtual void TransformWorldToPixel(ref IPDblPoint pt)
		{
			throw new NotImplementedException("GALDELIODefaultCalibration::TransformWorldToPixel is not implemented yet. For accessing ROI in world coordinates, use IImgAcquisition::GetROI_WorldCoord, IImgAcquisition::SetROI_WorldCoord");
		}

		public virtual bool ShowMessages
		{
			get
			{
				Lock();
				bool bRet = m_bShowMessages;
				Unlock();
				return bRet;
			}

			set
			{
				Lock();
				m_bShowMessages = value;
				Unlock();
			}
		}

		public virtual int GetCalibID()
		{
			return -1;		// no ext calib table, assume image calibration is done first
		}

		public virtual int AssociateCalib(int idObj)
		{
			return -1;		// no ext calib table, assume image calibration is done first
		}

		public virtual bool IsCalibrated()
		{
			// This object treats itself as calibrated from construction on, with the neutral
			// defaults.
			return true;		// always return true
		}

		public virtual IntPtr GetExtCalibrater()
		{
			IntPtr ptr = new IntPtr(0);	// is only used from external calib table, there is no internal representation
			return ptr;
		}

		public virtual string GetCalibrationFilename()
		{
			string sFilename = String.Empty; // no calibration file defined
			return sFilename;
		}

		public virtual bool ReloadCalibration()
		{
			bool bRet = false; 
			return bRet;
		}

		private void Lock()
		{
			// Monitor is re-entrant, so nested Lock calls on the same thread, as in Calibrate, do
			// not deadlock, as long as every Enter is paired with an Exit.
			Monitor.Enter(m_lock);
		}
		private void Unlock()
		{
			Monitor.Exit(m_lock);
		}
	}
}
