/*
 * Event handlers for a camera control dialog. Each track bar and its numeric up-down mirror each
 * other, and a numeric change is pushed to the image chain or to the analog grabber settings only
 * while m_bUpdateCamParams is true. Parameter-set buttons create, load, save and remove named sets
 * through m_pParamSets, then reselect an entry through SetCamParamSetComboBoxEntry. Calibration
 * edits read the whole TCalibData, change one field and write it back. Closing the form hides it
 * and raises EvOnLeaveDialog, except on an application exit, so one instance is reused across
 * openings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Infrastructure;
using DeviceDelegates;
using JallaNex;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Client;
using Infrastructure;

namespace IxtaNor
{
	public partial class GALDELIOCamCtrlDlg : CProBaseForm
	{
		#region Member

		/// <summary>
		/// Static, so it is shared by every dialog instance. It is set only while the framerate
		/// handler writes the read-back fps into its own up-down, so that nested ValueChanged call
		/// does nothing.
		/// </summary>
		private static bool m_FpsLock = false;

		/// <summary>
		/// Fills the eight mirror/rotate names once per type. OnLoad reads indexes 0 to 7, so the
		/// array needs at least eight entries. The order must match the values the image chain
		/// expects, because the combo's SelectedIndex is passed on as MirrorAndRotate.
		/// </summary>
		static GALDELIOCamCtrlDlg()
		{
			m_strMirrRot = new string[] {"IT_ROTATE_0", "IT_MIRROR_VERTICAL", "IT_MIRROR_HORIZONTAL", "IT_ROTATE_90",
										 "IT_ROTATE_180","IT_ROTATE_270",
										 "IT_ROTATE_90_MIRROR_VERTICAL","IT_ROTATE_90_MIRROR_HORIZONTAL"
			};
		}
		#endregion
		


		#region Event

		/// <summary>
		/// The add and remove accessors are Synchronized, so each locks the instance, and
		/// subscriptions made from other threads cannot interleave on closeReasonChanged.
		/// </summary>
		public event ValueChangedDelegate<CloseReason> EvOnLeaveDialog
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				closeReasonChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				closeReasonChanged -= value;
			}
		}

		public event ValueChangedDelegate<int> EvOnParaSetChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				intValueChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				intValueChanged -= value;
			}
		}

		private void RaiseLeaveDialog(CloseReason reason)
		{
			// The delegate is copied to a local first, so an unsubscribe between the null check
			// and the call cannot leave a null delegate to invoke.
			ValueChangedDelegate<CloseReason> handler = closeReasonChanged;
			if (null != handler)
			{
				handler(reason);
			}
		}

		private void RaiseParaSetChanged(int value)
		{
			ValueChangedDelegate<int> handler = intValueChanged;
			if (null != handler)
			{
				handler(value);
			}
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// The combo is cleared before it is filled, so loading the form again does not
			// duplicate the eight entries.
			if (m_bInitMirrorRotateCBOnLoad)
			{
				m_comboBoxMirrorRotate.Items.Clear();
				m_comboBoxMirrorRotate.Items.AddRange(new object[] {m_strMirrRot[0], m_strMirrRot[1], m_strMirrRot[2], m_strMirrRot[3], 
					m_strMirrRot[4], m_strMirrRot[5], m_strMirrRot[6], m_strMirrRot[7]});
				m_comboBoxMirrorRotate.Update();
			}
		}

		/// <summary>
		/// Setting the up-down raises its ValueChanged handler, which applies the value and sets
		/// the track bar back to the same value, so there is no loop. NumericUpDown.Value throws
		/// ArgumentOutOfRangeException if the track bar range exceeds the up-down's Minimum and
		/// Maximum.
		/// </summary>
		private void Gain_Scroll(object sender, System.EventArgs e)
		{
			decimal newValue = (decimal)this.m_trackbarGain.Value;
			this.m_numUpDownGain.Value = newValue;
		}

		private void Brightness_Scroll(object sender, System.EventArgs e)
		{
			decimal newValue = (decimal)this.m_trackbarBrightness.Value;
			this.m_numUpDownBrightness.Value = newValue;
		}

		private void Contrast_Scroll(object sender, System.EventArgs e)
		{
			decimal newValue = (decimal)this.m_trackBarContrast.Value;
			this.m_numUpDownContrast.Value = newValue;
		}

		private void Exposure_Scroll(object sender, System.EventArgs e)
		{
			decimal newValue = (decimal)this.m_trackBarExposure.Value;
			this.m_numUpDownExposure.Value = newValue;
		}

		private void WhiteBalance_Scroll(object sender, System.EventArgs e)
		{
			decimal newValue = (decimal)this.m_trackBarWhiteBalance.Value;
			this.m_numUpDownWhiteBalance.Value= newValue;
		}

		private void BacklighComp_Scroll(object sender, System.EventArgs e)
		{
			decimal newValue = (decimal)this.m_trackBarBacklightComp.Value;
			this.m_numUpDownBacklightComp.Value = newValue;
		}
		
		private void Sharpness_Scroll(object sender, System.EventArgs e)
		{
			decimal newValue = (decimal)this.m_trackBarSharpness.Value;
			this.m_numUpDownSharpness.Value = newValue;		
		}

		private void GammaCorr_Scroll(object sender, System.EventArgs e)
		{
			decimal newValue = (decimal)this.m_trackBarGammaCorr.Value;
			this.m_numUpDownGammaCorr.Value = newValue;		
		}

		private void NumUpDownGain_ValueChanged(object sender, System.EventArgs e)
		{
			// decimal.ToInt32 truncates toward zero, so 12.7 becomes 12. The track bar is synced
			// even while m_bUpdateCamParams is false, so programmatic fills still move the slider
			// without touching the camera.
			int iGain = decimal.ToInt32(this.m_numUpDownGain.Value);
			// Gain and brightness go to m_pAnalogGrabberSettings and are skipped when it is null.
			// The other sliders go through IAcqSourceControl on m_pImgChain.
			if ((true == this.m_bUpdateCamParams) && (null != this.m_pAnalogGrabberSettings))
			{
				this.m_pAnalogGrabberSettings.ADGain = iGain;
			}
			this.m_trackbarGain.Value = iGain;
		}

		private void NumUpDownBrightness_ValueChanged(object sender, System.EventArgs e)
		{
			int iVal = decimal.ToInt32(this.m_numUpDownBrightness.Value);
			if ((true == this.m_bUpdateCamParams) && (null != this.m_pAnalogGrabberSettings))
			{
				this.m_pAnalogGrabberSettings.ADOffset = iVal;
			}
			this.m_trackbarBrightness.Value = iVal;
		}

		private void NumUpDownContrast_ValueChanged(object sender, System.EventArgs e)
		{
			int iVal = decimal.ToInt32(this.m_numUpDownContrast.Value);
			if (true == this.m_bUpdateCamParams)
			{
				((IAcqSourceControl)this.m_pImgChain).SetContrast(iVal);
			}
			this.m_trackBarContrast.Value = iVal;		
		}

		private void NumUpDownExposure_ValueChanged(object sender, System.EventArgs e)
		{
			// The value is passed as a percentage, together with a false flag. The same pattern is
			// used for white balance and backlight compensation.
			int iPercentage = decimal.ToInt32(this.m_numUpDownExposure.Value);
			if (true == this.m_bUpdateCamParams)
			{
				((IAcqSourceControl)this.m_pImgChain).SetExposure(iPercentage, false);
			}
			this.m_trackBarExposure.Value = iPercentage;		
		}

		private void NumUpDownWhiteBalance_ValueChanged(object sender, System.EventArgs e)
		{
			int iPercentage = decimal.ToInt32(this.m_numUpDownWhiteBalance.Value);
			if (true == this.m_bUpdateCamParams)
			{
				((IAcqSourceControl)this.m_pImgChain).SetWhiteBalance(iPercentage, false);
			}
			this.m_trackBarWhiteBalance.Value = iPercentage;		
		}

		private void NumUpDownBacklightComp_ValueChanged(object sender, System.EventArgs e)
		{
			int iPercentage = decimal.ToInt32(this.m_numUpDownBacklightComp.Value);
			if (true == this.m_bUpdateCamParams)
			{
				byte bEnabled;
				// Only CheckState.Checked counts as enabled, so Indeterminate sends false. This
				// handler and the checkbox handler below each send both the offset and the enabled
				// state in one call.
				if (this.m_checkBoxBacklightCompEnabled.CheckState == CheckState.Checked)
				{
					bEnabled = 1;
				}
				else
				{
					bEnabled = 0;
				}
				((IAcqSourceControl)this.m_pImgChain).SetBacklightCompOffset(iPercentage, false, (1 == bEnabled) ? true : false);
			}
			this.m_trackBarBacklightComp.Value = iPercentage;		
		}

		private void NumUpDownShaprness_ValueChanged(object sender, System.EventArgs e)
		{
			int iVal = decimal.ToInt32(this.m_numUpDownSharpness.Value);
			if (true == this.m_bUpdateCamParams)
			{
				((IAcqSourceControl)this.m_pImgChain).SetSharpness(iVal);
			}
			this.m_trackBarSharpness.Value = iVal;		
		}

		private void NumUpDownGammaCorr_ValueChanged(object sender, System.EventArgs e)
		{
			int iVal = decimal.ToInt32(this.m_numUpDownGammaCorr.Value);
			if (true == this.m_bUpdateCamParams)
			{
				((IAcqSourceControl)this.m_pImgChain).SetGammaCorr(iVal);
			}
			this.m_trackBarGammaCorr.Value = iVal;		
		}

		private void CheckBoxBacklightCompEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			if (true == this.m_bUpdateCamParams)
			{
				byte bEnabled;
				if (this.m_checkBoxBacklightCompEnabled.CheckState == CheckState.Checked)
				{
					bEnabled = 1;
				}
				else
				{
					bEnabled = 0;
				}
				// The offset is taken from the up-down rather than the track bar, so it is the
				// value last accepted by NumUpDownBacklightComp_ValueChanged.
				decimal newValue = this.m_numUpDownBacklightComp.Value;

				((IAcqSourceControl)this.m_pImgChain).SetBacklightCompOffset(decimal.ToInt32(newValue), false, (1 == bEnabled) ? true : false);
			}
		}

		private void NumUpDownFramerate_ValueChanged(object sender, System.EventArgs e)
		{
			if (true == this.m_bUpdateCamParams)
			{
				// The lock skips the nested call that the write-back below triggers. Without it,
				// writing the value would send SetFps again.
				if (false == m_FpsLock)
				{
					double newVal = decimal.ToDouble(this.m_numUpDownFramerate.Value);
					((IAcqSourceControl)this.m_pImgChain).SetFps(newVal);
					double fps = -1;
					((IAcqSourceControl)this.m_pImgChain).GetFps(ref fps);
					// After setting the fps, the value the source actually reports is read back.
					// If it differs by more than 0.1, the up-down is corrected. For example, a
					// request of 30 with 29.97 read back is a gap of 0.03, so nothing changes. A
					// request of 33 with 30 read back makes the up-down show 30.
					if ((Math.Abs(fps - newVal) > 0.1))
					{
						// show the fps actually set without re-entering this handler
						m_FpsLock = true;
						// Constructing the decimal from the read-back fps throws if the value
						// falls outside the up-down's Minimum and Maximum.
						this.m_numUpDownFramerate.Value = (new System.Decimal(fps));
						m_FpsLock = false;
					}
				}
			}
		}

		private void NumUpDownAperture_ValueChanged(object sender, System.EventArgs e)
		{
			if (true == this.m_bUpdateCamParams)
			{
				decimal newValue = this.m_numUpDownAperture.Value;
				((IAcqSourceControl)this.m_pImgChain).SetAperture(decimal.ToDouble(newValue));
			}
		}

		/// <summary>
		/// Lighting has no paired up-down. The track bar value is sent as a double on every scroll.
		/// </summary>
		private void trackBarLighting_Scroll(object sender, System.EventArgs e)
		{
			if (true == this.m_bUpdateCamParams)
			{
				((IAcqSourceControl)this.m_pImgChain).raise_SetLightingRequest((double)this.m_trackBarLighting.Value);
			}
		}

		/// <summary>
		/// All three channels are sent together, so changing one channel also re-sends the current
		/// values of the other two.
		/// </summary>
		private void SetRGBGain()
		{
			if (false == this.m_bUpdateCamParams)
				return;
			
			decimal newVal;

			// The red, green and blue values are truncated to int.
			IPRGB rgbGain = new IPRGB();
			newVal = this.m_numUpDownGainRed.Value;
			rgbGain.red = decimal.ToInt32(newVal);

			newVal = this.m_numUpDownGainGreen.Value;
			rgbGain.green = decimal.ToInt32(newVal);

			newVal = this.m_numUpDownGainBlue.Value;
			rgbGain.blue = decimal.ToInt32(newVal);

			((IAcqSourceControl)this.m_pImgChain).SetGainRGB(rgbGain);
		}

		private void NumUpDownGainRed_ValueChanged(object sender, System.EventArgs e)
		{
			SetRGBGain();
		}
		
		private void NumUpDownGainGreen_ValueChanged(object sender, System.EventArgs e)
		{
			SetRGBGain();
		}
		
		private void NumUpDownGainBlue_ValueChanged(object sender, System.EventArgs e)
		{
			SetRGBGain();		
		}
		
		private void NumUpDownROIOffsX_ValueChanged(object sender, System.EventArgs e)
		{
			if (false == this.m_bUpdateCamParams)
				return;

			// Each ROI handler reads the current ROI, replaces one component and writes all four
			// back, so the other three are preserved. For example, with ROI (10, 20, 640, 480) and
			// X offset changed to 50, the call is SetROI(50, 20, 640, 480).
			int iOffsX = 0, iOffsY = 0, iSizeX = 0, iSizeY = 0;
			decimal newVal;

			((IImgAcquisition)this.m_pImgChain).GetROI(ref iOffsX, ref iOffsY, ref iSizeX, ref iSizeY);

			newVal = this.m_numUpDownROIOffsX.Value;
			((IImgAcquisition)this.m_pImgChain).SetROI(decimal.ToInt32(newVal), iOffsY, iSizeX, iSizeY);
		}

		private void NumUpDownROIOffsY_ValueChanged(object sender, System.EventArgs e)
		{
			if (false == this.m_bUpdateCamParams)
				return;

			int iOffsX = 0, iOffsY = 0, iSizeX = 0, iSizeY = 0;
			decimal newVal;
			
			((IImgAcquisition)this.m_pImgChain).GetROI(ref iOffsX, ref iOffsY, ref iSizeX, ref iSizeY);
			newVal = this.m_numUpDownROIOffsY.Value;
			((IImgAcquisition)this.m_pImgChain).SetROI(iOffsX, decimal.ToInt32(newVal), iSizeX, iSizeY);
		}
		
		private void NumUpDownROISizeX_ValueChanged(object sender, System.EventArgs e)
		{
			if (false == this.m_bUpdateCamParams)
				return;

			int iOffsX = 0, iOffsY = 0, iSizeX = 0, iSizeY = 0;
			decimal newVal;
			
			((IImgAcquisition)this.m_pImgChain).GetROI(ref iOffsX, ref iOffsY, ref iSizeX, ref iSizeY);
			newVal = this.m_numUpDownROISizeX.Value;
			((IImgAcquisition)this.m_pImgChain).SetROI(iOffsX, iOffsY, decimal.ToInt32(newVal), iSizeY);
		}
		
		private void NumUpDownROISizeY_ValueChanged(object sender, System.EventArgs e)
		{
			if (false == this.m_bUpdateCamParams)
				return;

			int iOffsX = 0, iOffsY = 0, iSizeX = 0, iSizeY = 0;
			decimal newVal;
			
			((IImgAcquisition)this.m_pImgChain).GetROI(ref iOffsX, ref iOffsY, ref iSizeX, ref iSizeY);
			newVal = this.m_numUpDownROISizeY.Value;
			((IImgAcquisition)this.m_pImgChain).SetROI(iOffsX, iOffsY, iSizeX, decimal.ToInt32(newVal));
		}

		/// <summary>
		/// The index is passed unchanged, so it is -1 if nothing is selected, and the combo order
		/// must match the chain's mirror/rotate numbering.
		/// </summary>
		private void ComboBoxMirrorRotate_SelChangedCommited(object sender, System.EventArgs e)
		{
			if (true == this.m_bUpdateCamParams)
			{
				((IImgAcquisition)this.m_pImgChain).MirrorAndRotate = this.m_comboBoxMirrorRotate.SelectedIndex;
			}
		}

		private void ComboBoxParamSets_SelChangedCommited(object sender, System.EventArgs e)
		{
			SetCamParamSetComboBoxEntry(this.m_comboBoxParamSet.SelectedIndex);
		}

		private void ButtonAddParamSet_Click(object sender, System.EventArgs e)
		{	
			string strNewParamSetKey = null;
			strNewParamSetKey = this.m_comboBoxParamSet.Text;
			int i = 0;
			// The name check stops at the end of the text or at the first '\0', whichever comes
			// first. For example, "set 1" is rejected at the space, and an empty name passes with
			// no iterations.
			for (i = 0; (i < strNewParamSetKey.Length) && (strNewParamSetKey[i] != '\0'); i++)
			{
				char c = strNewParamSetKey[i];
				if (  ((c >= 'A') && (c <= 'Z')) || ((c >= 'a') && (c <= 'z')) || ((c >= '0') && (c <= '9')) || (c == '_') )
					continue;
				MessageBox.Show("Only the Characters 'A'...'Z', 'a'...'z', '0'...'9' and '_' are allowed for the name of the parameter set.", "");
				return;
			}

			CImgChainParams pNewParamClass = null;
			// A non-null result means a set with this key already exists. The returned object is
			// disposed because it serves only as that existence check.
			pNewParamClass = m_pParamSets.get_ParamClass(strNewParamSetKey);
		
			if (null != pNewParamClass)
			{
				MessageBox.Show("Camera parameter set already exists!");
				IDisposable iDispose = pNewParamClass as IDisposable;
				if (null != iDispose)
				{
					iDispose.Dispose();
				}
				pNewParamClass = null;
			}
			else if (String.IsNullOrEmpty(strNewParamSetKey))
			{
				MessageBox.Show("Camera parameter set must be given a non-empty name!");
			}
			else
			{
				int iRet = -1;
				pNewParamClass = null;
				// The new set copies the active set when there is one, and the copy object is
				// disposed after AddParamSet. If no copy was attempted, iRet keeps its start value
				// of -1 for the comparison below.
				if (!String.IsNullOrEmpty(m_pParamSets.ActKey))
				{
					pNewParamClass = m_pParamSets.get_ParamClass(m_pParamSets.ActKey);
					if (null != pNewParamClass)
					{
						iRet = m_pParamSets.AddParamSet(strNewParamSetKey, pNewParamClass);
						IDisposable iDispose = pNewParamClass as IDisposable;
						if (null != iDispose)
						{
							iDispose.Dispose();
						}
						pNewParamClass = null;
					}
				}

				// If the copy path did not return CAMCTRL_NOERR, a default set is added under the
				// new name instead.
				if (IImgChainErrors.CAMCTRL_NOERR != iRet)
				{
					iRet = m_pParamSets.AddDefaultParamSet(strNewParamSetKey);
				}
			
				if (IImgChainErrors.CAMCTRL_NOERR == iRet)
				{
					this.m_comboBoxParamSet.Items.Add(strNewParamSetKey);
					// FindStringExact matches without regard to case, so an existing entry that
					// differs only in case can be the one selected.
					this.m_comboBoxParamSet.SelectedIndex = m_comboBoxParamSet.FindStringExact(strNewParamSetKey);
					SetCamParamSetComboBoxEntry(this.m_comboBoxParamSet.SelectedIndex);
				}
				else					
				{
					MessageBox.Show("Camera parameter set is already existing!");
				}
			}
		}

		private void ButtonLoadParamSet_Click(object sender, System.EventArgs e)
		{
			string strParamKey = null;
			strParamKey = this.m_comboBoxParamSet.Text;
			CImgChainParams pParamClass = null;
			// The lookup only confirms that the key exists before LoadParams. The object it
			// returns is disposed right away.
			pParamClass = m_pParamSets.get_ParamClass(strParamKey);
			if (null == pParamClass)
			{
				MessageBox.Show("Camera parameter set cannot be loaded, does not exist in parameter file!");
				return;
			}
			IDisposable iDispose = pParamClass as IDisposable;
			if (null != iDispose)
			{
				iDispose.Dispose();
			}
			pParamClass = null;

			int iRet = m_pParamSets.LoadParams(strParamKey);
			
			if (IImgChainErrors.CAMCTRL_NOERR != iRet)
			{
				MessageBox.Show("Loading camera parameter set failed!");
			}
			else
			{
				// A loaded key that is not yet in the combo is added before it is selected, so the
				// selection always finds an entry.
				iRet = this.m_comboBoxParamSet.FindStringExact(strParamKey);
				if (iRet < 0)
				{
					this.m_comboBoxParamSet.Items.Add(strParamKey);
				}
				this.m_comboBoxParamSet.SelectedIndex = this.m_comboBoxParamSet.FindStringExact(strParamKey);
				SetCamParamSetComboBoxEntry(this.m_comboBoxParamSet.SelectedIndex);				
			}
		}

		private void ButtonSaveParamSet_Click(object sender, System.EventArgs e)
		{
			// Nothing is saved when no entry is selected.
			if (this.m_comboBoxParamSet.SelectedItem != null)
				m_pParamSets.SaveParams(this.m_comboBoxParamSet.SelectedItem.ToString());
		}

		private void RemoveParamSet_Click(object sender, System.EventArgs e)
		{
			if (this.m_comboBoxParamSet.SelectedItem == null)
				return;
			// The combo entry is removed only when RemoveParams reports success. Items.Remove with
			// a string removes the first item equal to that string.
			int iRet = m_pParamSets.RemoveParams(this.m_comboBoxParamSet.SelectedItem.ToString());
			if (IImgChainErrors.CAMCTRL_NOERR == iRet)
			{
				this.m_comboBoxParamSet.Items.Remove(this.m_comboBoxParamSet.SelectedItem.ToString());
				// A "default" set is created and activated when no sets remain, so at least one
				// set always exists after a removal.
				if (m_pParamSets.NumParamSets < 1)
				{
					m_pParamSets.AddDefaultParamSet("default");
					m_pParamSets.ActivateParams("default");
				}

				// The combo is refilled from m_pParamSets only when it has become empty, which
				// picks up the newly created default set. SetCamParamSetComboBoxEntry(0) then
				// selects the first entry.
				if (0 == this.m_comboBoxParamSet.Items.Count)
				{
					for (int i = 0; i < m_pParamSets.NumParamSets; i++)
					{
						this.m_comboBoxParamSet.Items.Add(m_pParamSets[i]);
					}
				}
				SetCamParamSetComboBoxEntry(0);
			}
		}
		
		private void ButtonSaveAllParamSets_Click(object sender, System.EventArgs e)
		{
			m_pParamSets.SaveAllParams();
		}

		private void ButtonLoadAllParamSets_Click(object sender, System.EventArgs e)
		{
			string pszError = null;

			// The combo and every set in memory are cleared before InitializeParamSets reloads
			// them.
			this.m_comboBoxParamSet.Items.Clear();
			this.m_comboBoxParamSet.Update();

			m_pParamSets.RemoveAllParams();

			int iDefaultSetIndex = 0;
			pszError = m_pParamSets.InitializeParamSets(ref iDefaultSetIndex);
			// The reload counts as successful only when the returned default index is non-negative
			// and the returned string is non-null. The controls are then refreshed from the
			// reloaded data.
			if ((iDefaultSetIndex >= 0) && (null != pszError))
			{
				UpdateCamControls();
			}
			else
			{
				MessageBox.Show("Reloading parameter sets failed!");
			}
		}

		private void TextBoxCalibAngle_TextChanged(object sender, System.EventArgs e)
		{
			if (false == this.m_bUpdateCamParams)
				return;

			double angle = -1;
			
			TCalibData calibstruct;

			// double.TryParse uses the current culture. Text that does not parse is replaced with
			// 0 formatted with two decimals, and assigning Text raises this handler again.
			if (double.TryParse(this.m_textBoxCalibAngle.Text, out angle))
			{
				calibstruct = this.m_pImgCalib.CalibrationData;
				calibstruct.fCalibAngle = angle;
				this.m_pImgCalib.SetCalibrationData(calibstruct);
			}
			else
			{
				this.m_textBoxCalibAngle.Text = String.Format("{0:f}", 0);
			}
		}
		
		private void TextBoxCalibFactorX_TextChanged(object sender, System.EventArgs e)
		{
			if (false == this.m_bUpdateCamParams)
				return;

			double fact = -1;

			TCalibData calibstruct;

			if (double.TryParse(this.m_textBoxCalibX.Text, out fact))
			{
				// Factors below 1e-09 are not stored. The text is replaced with 1e-09 in "f"
				// format, which has two decimals and so shows as zero.
				if (fact >= 1e-09)
				{
					calibstruct = this.m_pImgCalib.CalibrationData;
					calibstruct.fFactorX = fact;
					this.m_pImgCalib.SetCalibrationData(calibstruct);
				}
				else
				{
					this.m_textBoxCalibX.Text = String.Format("{0:f}", 1e-09);
				}
			}
			else
			{
				// Text that does not parse is reset to 1 with two decimals, for example "1.00".
				this.m_textBoxCalibX.Text = String.Format("{0:f}", 1.0f);
			}
		}
		
		private void TextBoxCalibFactorY_TextChanged(object sender, System.EventArgs e)
		{
			if (false == this.m_bUpdateCamParams)
				return;

			double fact = -1;
			
			TCalibData calibstruct;
			
			// The Y factor follows the same rules as the X factor: a minimum of 1e-09, and a reset
			// to 1 when the text does not parse.
			if (double.TryParse(this.m_textBoxCalibY.Text, out fact))
			{
				if (fact >= 1e-09)
				{
					calibstruct = this.m_pImgCalib.CalibrationData;
					calibstruct.fFactorY = fact;
					this.m_pImgCalib.SetCalibrationData(calibstruct);
				}
				else
				{
					this.m_textBoxCalibY.Text = String.Format("{0:f}", 1e-09);
				}
			}
			else
			{
				this.m_textBoxCalibY.Text = String.Format("{0:f}", 1.0f);
			}
		}

		private void numUpDownCalibDistX_ValueChanged(object sender, System.EventArgs e)
		{
		}
		
		private void numUpDownCalibDistY_ValueChanged(object sender, System.EventArgs e)
		{
		}
		
		private void numUpDownCalibCountX_ValueChanged(object sender, System.EventArgs e)
		{
		}
		
		private void numUpDownCalibCountY_ValueChanged(object sender, System.EventArgs e)
		{
		}

		private void numericUpDownEliminateDotSize_ValueChanged(object sender, System.EventArgs e)
		{
		}

		private void checkBoxShadingCorr_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Asks the plugin for an IDirectShowCamInfo interface. The selection dialog opens only
		/// when the chain provides that interface, with this form passed to it.
		/// </summary>
		private void SelectDSCam__()
		{
			IDirectShowCamInfo pDSInfo = null;

			IImagingPlugin iImPl = null;
			iImPl = this.m_pImgChain as IImagingPlugin;

			pDSInfo = iImPl.GetInterface(typeof(IDirectShowCamInfo)) as IDirectShowCamInfo;
			if (null != pDSInfo)
			{
				// open the select camera dialog
				pDSInfo.OpenCamSelectDlg(this);
			}
		}

		private void buttonSelectDSCam_Click(object sender, System.EventArgs e)
		{
			SelectDSCam__();
		}

		private void m_btnCalibrate_Click(object sender, System.EventArgs e)
		{
			// Calibration starts from the current calibration data. The controls are refreshed
			// only when Calibrate returns CAMCTRL_NOERR.
			TCalibData calibstruct = this.m_pImgCalib.CalibrationData;
			if (this.m_pImgCalib.Calibrate(ref calibstruct, new GALDELIOCalibInputParameter()) == IImgChainErrors.CAMCTRL_NOERR)
				this.UpdateCamControls();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// Hides rather than closes, so the instance can be shown again, and reports
			// UserClosing to listeners.
			Hide();
			RaiseLeaveDialog(CloseReason.UserClosing);
		}

		private void PerspectiveCB_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only bPerspective changes, stored as 1 or 0. The rest of the calibration data is
			// written back unchanged.
			TCalibData calibstruct = this.m_pImgCalib.CalibrationData;
			calibstruct.bPerspective = (this.m_checkPerspectiveCB.Checked) ? 1 : 0;
			this.m_pImgCalib.SetCalibrationData(calibstruct);
		}

		private void checkBoxRotateImage_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bEnableCheck = this.m_checkBoxRotateImage.Checked;
			this.m_pImgCalib.RotateImage = bEnableCheck;
			// bDisableCheck is 1 when rotation is off, so the calibration controls are enabled
			// only while the image is not rotated. The controls are refreshed afterwards.
			byte bDisableCheck = (!bEnableCheck) ? (byte)1 : (byte)0;
			enableCalibControls(1 == bDisableCheck);
			UpdateCamControls();
		}

		private void onFormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is cancelled so the form survives as a hidden window; only an
			// application exit call actually closes it.
			e.Cancel = true;
			if (CloseReason.ApplicationExitCall == e.CloseReason)
			{
				// For ApplicationExitCall the close is allowed to proceed.
				e.Cancel = false;
			}
			else
			{
				Hide();
				// Listeners receive the actual close reason, for example UserClosing or
				// TaskManagerClosing.
				RaiseLeaveDialog(e.CloseReason);
			}
		}

		/// <summary>
		/// Every parameter-set change is forwarded as the value 1, with no detail about which set
		/// changed.
		/// </summary>
		private void onParaSetChanged(Object theSender, EventArgs theArgs)
		{
			RaiseParaSetChanged(1);
		}
		#endregion

		#region IDisposable Implementation
		protected override void Dispose(bool disposing)
		{
			if (true == disposing)
			{
				// DisposeComponents runs inside try, so base.Dispose(true) still runs if it
				// throws. The finalizer path (disposing false) skips it.
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
		#endregion
	}	
}
