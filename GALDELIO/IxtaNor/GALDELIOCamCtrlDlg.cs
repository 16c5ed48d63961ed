/*
 * Shows and edits camera settings for an image chain. Both constructors store the image chain,
 * analog grabber settings, calibration and parameter-set map, and UpdateCamControls then copies
 * their current values into the controls. A setting the chain reports as unavailable (a non-zero
 * result) or the grabber marks as unsupported has its label, numeric box and track bar hidden
 * instead of filled. Parameter sets are keyed by name, and SetCamParamSetComboBoxEntry activates
 * the chosen key and reloads the whole dialog. UpdateCamControls dereferences all four stored
 * references, so it can only run after construction with non-null arguments.
 */
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

using Infrastructure;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using DeviceError;
using global::JallaNex;


namespace IxtaNor
{
    /// <summary>
    /// UI controls for camera settings
    /// </summary>
    public partial class GALDELIOCamCtrlDlg : CProBaseForm
    {
        #region Members

        /// <summary>
        /// Order matters: UpdateCamControls assigns the chain's MirrorAndRotate value straight to
        /// the combo box's SelectedIndex, so that value indexes this array. Entries 0–3 are the
        /// mirror choices without rotation, and 4–7 repeat them with a +90° rotation.
        /// </summary>
        static string[] m_strMirrRot = { "None", "Mirror horizontal", "Mirror vertical", "Mirror horizontal and vertical",
                                        "Rotate +90°", "Rotate +90°, mirror horizontal", "Rotate +90°, mirror vertical", "Rotate +90° and mirror horizontal and vertical"};

        /// <summary>
        /// Set to true by both constructors through _InitConstr; nothing in this file reads it.
        /// </summary>
        internal bool m_bInitMirrorRotateCBOnLoad;

        /// <summary>
        /// Gives frame rate, aperture, contrast, exposure, white balance, backlight, sharpness,
        /// gamma, ROI and mirror/rotate values. It is also cast to IImagingPlugin to look up
        /// optional camera interfaces.
        /// </summary>
        private IImgChain m_pImgChain = null;
        /// <summary>
        /// Supplies gain and brightness as A/D gain and offset, rather than the image chain
        /// supplying them; its Supported flags decide whether those rows are shown.
        /// </summary>
        private IAnalogGrabberSettings m_pAnalogGrabberSettings = null;
        public IImgCalibration m_pImgCalib = null;
        /// <summary>
        /// False while UpdateCamControls writes values into the controls and true once it has
        /// finished. It keeps its old value when that method returns early because the active key
        /// is missing from the list.
        /// </summary>
        private bool m_bUpdateCamParams = false;
        /// <summary>
        /// Named parameter sets: the indexer gives the key at a position, ActKey names the active
        /// set, and get_ParamClass returns the set stored under a key.
        /// </summary>
        private Infrastructure.IParamSetMapGeneric<CImgChainParams> m_pParamSets = null;

        private TableLayoutPanel tableLayoutPanel1;
        internal GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox checkBoxShadingCorr;
        internal GALDELIO.Core.UI.Common.CoreResources.Controls.CProLabel labelEliminateDotSize;
        internal NumericUpDownFlexibleDecimal numericUpDownEliminateDotSize;
        internal CProTrackBar m_trackBarLighting;
        internal GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox m_checkPerspectiveCB;
        internal GALDELIO.Core.UI.Common.CoreResources.Controls.CProCheckBox m_checkBoxRotateImage;
        internal CProGroupBox groupBoxDSCamSelection;
        internal CProButton buttonSelectDSCam;
        internal CProButton buttonClose;
        internal CProLabel labelCalibYCount;
        internal CProLabel labelCalibXCount;
        internal CProLabel labelCalibYDistance;
        internal CProLabel labelCalibXDistance;
        internal CProGroupBox m_groupBoxCalibrate;
        internal NumericUpDownFlexibleDecimal numUpDownCalibDistY;
        internal NumericUpDownFlexibleDecimal numUpDownCalibDistX;
        internal NumericUpDownFlexibleDecimal numUpDownCalibCountY;
        internal NumericUpDownFlexibleDecimal numUpDownCalibCountX;
        internal CProLabel label3;
        internal CProLabel label2;
        internal CProLabel label1;
        internal CProGroupBox m_groupBoxCamControl;
        internal CProGroupBox m_groupBoxOperationMode;
        internal CProGroupBox m_groupBoxExternalControl;
        internal CProGroupBox m_groupBoxCalibration;
        internal CProGroupBox m_groupBoxROI;
        internal CProGroupBox m_groupBoxMisc;
        internal CProGroupBox m_groupBoxParamSets;
        private OpenFileDialog openFileDialog1;
        public CProTrackBar m_trackbarGain;
        public CProTrackBar m_trackbarBrightness;
        public CProTrackBar m_trackBarContrast;
        public CProTrackBar m_trackBarExposure;
        public CProTrackBar m_trackBarGammaCorr;
        public CProTrackBar m_trackBarSharpness;
        public CProTrackBar m_trackBarWhiteBalance;
        public CProTrackBar m_trackBarBacklightComp;
        public CProCheckBox m_checkBoxBacklightCompEnabled;
        public NumericUpDownFlexibleDecimal m_numUpDownGammaCorr;
        public NumericUpDownFlexibleDecimal m_numUpDownSharpness;
        public NumericUpDownFlexibleDecimal m_numUpDownBacklightComp;
        public NumericUpDownFlexibleDecimal m_numUpDownWhiteBalance;
        public NumericUpDownFlexibleDecimal m_numUpDownExposure;
        public NumericUpDownFlexibleDecimal m_numUpDownContrast;
        public NumericUpDownFlexibleDecimal m_numUpDownBrightness;
        public NumericUpDownFlexibleDecimal m_numUpDownGain;
        public NumericUpDownFlexibleDecimal m_numUpDownFramerate;
        public NumericUpDownFlexibleDecimal m_numUpDownAperture;
        public NumericUpDownFlexibleDecimal m_numUpDownROISizeY;
        public NumericUpDownFlexibleDecimal m_numUpDownROISizeX;
        public NumericUpDownFlexibleDecimal m_numUpDownROIOffsY;
        public NumericUpDownFlexibleDecimal m_numUpDownROIOffsX;
        public NumericUpDownFlexibleDecimal m_numUpDownGainGreen;
        public NumericUpDownFlexibleDecimal m_numUpDownGainBlue;
        public NumericUpDownFlexibleDecimal m_numUpDownGainRed;
        public CProComboBox m_comboBoxMirrorRotate;
        internal CProButton m_btnCalibrate;
        public TextBox m_textBoxCalibX;
        public TextBox m_textBoxCalibAngle;
        public TextBox m_textBoxCalibY;
        public CProComboBox m_comboBoxParamSet;
        internal CProButton m_btnSaveParamSet;
        internal CProButton m_btnLoadAllParamSets;
        internal CProButton m_btnSaveAllParamSets;
        internal CProButton m_btnLoadParamSet;
        internal CProButton m_btnAddParamSet;
        internal CProButton m_btnRemoveParamSet;
        internal CProLabel labelGain;
        internal CProLabel labelGammaCorr;
        internal CProLabel labelSharpness;
        internal CProLabel labelBacklightComp;
        internal CProLabel labelWhiteBalance;
        internal CProLabel labelExposure;
        internal CProLabel labelContrast;
        internal CProLabel labelFramerate;
        internal CProLabel labelAperture;
        internal CProLabel labelLighting;
        internal CProLabel labelBrightness;
        internal CProLabel labelCalibAngle;
        internal CProLabel labelCalibY;
        internal CProLabel labelCalibX;
        internal CProLabel labelROISizeX;
        internal CProLabel labelROIOffsX;
        internal CProLabel labelROIOffsY;
        internal CProLabel labelROISizeY;
        internal CProLabel labelRGBGain;
        internal CProLabel labelMirrorRotate;
        /// <summary>
        /// Checked for null before DisposeComponents disposes it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private DeviceDelegates.ValueChangedDelegate<CloseReason> closeReasonChanged;
        private DeviceDelegates.ValueChangedDelegate<int> intValueChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Reloads every control from the current chain, grabber, calibration and active parameter
        /// set. SetCamParamSetComboBoxEntry calls it again after each activation, so the set list
        /// is cleared and rebuilt on every call. A control hidden here is not made visible again by
        /// a later call.
        /// </summary>
        public void UpdateCamControls()
        {
            int result = 0;
            int OffsX = -1;
            int OffsY = -1;
            int SizeX = -1;
            int SizeY = -1;
            double fParam = -1.0;
            int nValue = 0;
            bool bEnabled = false;
            int iParamSet = 0;

            IImgAcqMILHelper pAcqMIL = null;

            // With an empty map a set named "default" is created and made active, so the list
            // built below has an entry to select.
            if (m_pParamSets.NumParamSets < 1)
            {
                // Add new standard parameter set:
                m_pParamSets.AddDefaultParamSet("default");
                m_pParamSets.ActivateParams("default");
            }

            iParamSet = 0;

            m_comboBoxMirrorRotate.SelectedIndex = m_pImgChain.MirrorAndRotate;

            m_comboBoxParamSet.Items.Clear();

            // Items are added in map order, so combo index i holds the key at map position i.
            // SetCamParamSetComboBoxEntry turns an item's text back into a key.
            for (iParamSet = 0; iParamSet < m_pParamSets.NumParamSets; iParamSet++)
            {
                m_comboBoxParamSet.Items.Add(string.Copy(m_pParamSets[iParamSet]));
            }

            // If the active key is not in the list, a message is shown and the method stops. All
            // setting controls then keep their previous values.
            int iParamSetActive = m_comboBoxParamSet.FindStringExact(m_pParamSets.ActKey);

            if (iParamSetActive < 0)
            {
                MessageBox.Show(string.Format(
                    "Error: Cannot find camera parameter set key {0}!", m_pParamSets.ActKey));
                return;
            }

            m_comboBoxParamSet.SelectedIndex = iParamSetActive;
            m_comboBoxParamSet.Update();

            // From here to the end the controls receive values; the flag is raised again only at
            // the very end.
            m_bUpdateCamParams = false;

            // Each chain getter returns 0 on success. Any other value hides the matching row
            // instead of setting it.
            result = m_pImgChain.GetFps(ref fParam);

            if (result != 0)
            {
                labelFramerate.Visible = false;
                m_numUpDownFramerate.Visible = false;
            }
            else
            {
                decimal dParam = (decimal)fParam;

                m_numUpDownFramerate.Value = dParam;
            }

            result = m_pImgChain.GetAperture(ref fParam);

            if (result != 0)
            {
                labelAperture.Visible = false;
                m_numUpDownAperture.Visible = false;
            }
            else
            {
                decimal dParam = (decimal)fParam;

                m_numUpDownAperture.Value = dParam;
            }

            // Gain and brightness rows follow the grabber's Supported flags rather than a result
            // code. Their values are cast to decimal before assignment.
            if (m_pAnalogGrabberSettings.ADGainSupported)
            {
                decimal decimalParam = (decimal)m_pAnalogGrabberSettings.ADGain;

                m_numUpDownGain.Value = decimalParam;
            }
            else
            {
                labelGain.Visible = false;
                m_numUpDownGain.Visible = false;
                m_trackbarGain.Visible = false;
            }

            if (m_pAnalogGrabberSettings.ADOffsetSupported)
            {
                decimal decimalParam = (decimal)m_pAnalogGrabberSettings.ADOffset;

                m_numUpDownBrightness.Value = decimalParam;
            }
            else
            {
                labelBrightness.Visible = false;
                m_numUpDownBrightness.Visible = false;
                m_trackbarBrightness.Visible = false;
            }

            result = m_pImgChain.GetContrast(ref nValue);

            if (result != 0)
            {
                labelContrast.Visible = false;
                m_numUpDownContrast.Visible = false;
                m_trackBarContrast.Visible = false;
            }
            else
            {
                decimal dParam = (decimal)nValue;

                m_numUpDownContrast.Value = dParam;
            }

            result = m_pImgChain.GetExposure(ref nValue, ref bEnabled);

            if (result != 0)
            {
                labelExposure.Visible = false;
                m_numUpDownExposure.Visible = false;
                m_trackBarExposure.Visible = false;
            }
            else
            {
                decimal dParam;

                // Widens the range to one step past the value when either control cannot hold it,
                // and both controls get the same new limit. Example: value 5 with minimum 10 makes
                // both minimums 4. Value 150 with maximum 100 makes both maximums 151. If only the
                // track bar was out of range, the numeric box's limit is set to the same value
                // too.
                if ((decimal)nValue < m_numUpDownExposure.Minimum || nValue < m_trackBarExposure.Minimum)
                {
                    dParam = (decimal)(nValue - 1);
                    m_numUpDownExposure.Minimum = dParam;

                    m_trackBarExposure.Minimum = nValue - 1;
                }

                if ((decimal)nValue > m_numUpDownExposure.Maximum || nValue > m_trackBarExposure.Maximum)
                {
                    dParam = (decimal)(nValue + 1);

                    m_numUpDownExposure.Maximum = dParam;
                    m_trackBarExposure.Maximum = nValue + 1;
                }

                // Assigned only after the limits were widened, so the value lies inside both
                // ranges.
                dParam = (decimal)nValue;

                m_numUpDownExposure.Value = dParam;
            }

            result = m_pImgChain.GetWhiteBalance(ref nValue, ref bEnabled);

            if (result != 0)
            {
                labelWhiteBalance.Visible = false;
                m_numUpDownWhiteBalance.Visible = false;
                m_trackBarWhiteBalance.Visible = false;
            }
            else
            {
                decimal dParam = (decimal)nValue;

                m_numUpDownWhiteBalance.Value = dParam;
            }

            bool bEnabledCheck = false;
            // Fills three out values: the offset, bEnabled and bEnabledCheck. Only the offset and
            // bEnabledCheck are shown here, the latter as the backlight checkbox state.
            result = m_pImgChain.GetBacklightCompOffset(ref nValue, ref bEnabled, ref bEnabledCheck);

            if (result != 0)
            {
                labelBacklightComp.Visible = false;
                m_numUpDownBacklightComp.Visible = false;
                m_trackBarBacklightComp.Visible = false;
                m_checkBoxBacklightCompEnabled.Visible = false;
            }
            else
            {
                decimal dParam = (decimal)nValue;

                m_numUpDownBacklightComp.Value = dParam;

                // Maps the flag onto CheckState explicitly: true gives Checked and false gives
                // Unchecked.
                if (bEnabledCheck)
                {
                    m_checkBoxBacklightCompEnabled.CheckState = CheckState.Checked;
                }
                else
                {
                    m_checkBoxBacklightCompEnabled.CheckState = CheckState.Unchecked;
                }
            }

            result = m_pImgChain.GetSharpness(ref nValue);

            if (result != 0)
            {
                labelSharpness.Visible = false;
                m_numUpDownSharpness.Visible = false;
                m_trackBarSharpness.Visible = false;
            }
            else
            {
                decimal dParam = (decimal)nValue;

                m_numUpDownSharpness.Value = dParam;
            }

            result = m_pImgChain.GetGammaCorr(ref nValue);

            if (result != 0)
            {
                labelGammaCorr.Visible = false;
                m_numUpDownGammaCorr.Visible = false;
                m_trackBarGammaCorr.Visible = false;
            }
            else
            {
                decimal dParam = (decimal)nValue;

                m_numUpDownGammaCorr.Value = dParam;
            }

            // The four ROI boxes are filled without looking at a result code. Unlike the rows
            // above, they are never hidden.
            m_pImgChain.GetROI(ref OffsX, ref OffsY, ref SizeX, ref SizeY);

            decimal dOffsX = (decimal)OffsX;
            m_numUpDownROIOffsX.Value = dOffsX;

            decimal dOffsY = (decimal)OffsY;
            m_numUpDownROIOffsY.Value = dOffsY;

            decimal dSizeX = (decimal)SizeX;
            m_numUpDownROISizeX.Value = dSizeX;

            decimal dSizeY = (decimal)SizeY;
            m_numUpDownROISizeY.Value = dSizeY;

            IPRGB GainRGB2 = new IPRGB();
            m_pImgChain.GetGainRGB(ref GainRGB2);

            // Angle and X/Y factors are shown as text through double.ToString, which formats with
            // the current culture.
            TCalibData CalibData = m_pImgCalib.CalibrationData;

            double fDistAngle = CalibData.fCalibAngle;
            m_textBoxCalibAngle.Text = fDistAngle.ToString();

            double fDistX = CalibData.fFactorX;
            m_textBoxCalibX.Text = fDistX.ToString();

            double fDistY = CalibData.fFactorY;
            m_textBoxCalibY.Text = fDistY.ToString();

            // Rounds the set's lighting value by adding 0.5 and truncating. Example: 42.6 becomes
            // 43.1 and then 43, while 42.4 becomes 42.9 and then 42.
            m_trackBarLighting.Value = (int)(m_pParamSets.get_ParamClass(m_pParamSets.ActKey).ParamSet.fLighting + 0.5);

            // Check camera type for DirectShow cam:
            IImagingPlugin pImagingPlugin = m_pImgChain as IImagingPlugin;
            // GetInterface returning null means the camera lacks that capability. The DirectShow
            // selection button and its group are shown only when the interface is present.
            IDirectShowCamInfo pDirectShowCamInfo =
                pImagingPlugin.GetInterface(typeof(IDirectShowCamInfo)) as IDirectShowCamInfo;

            buttonSelectDSCam.Visible = pDirectShowCamInfo != null;
            groupBoxDSCamSelection.Visible = pDirectShowCamInfo != null;

            // Camera is MIL SDK cam:
            pAcqMIL = pImagingPlugin.GetInterface(typeof(IImgAcqMILHelper)) as IImgAcqMILHelper;
            // For a camera exposing the MIL helper, the calibration text boxes are always
            // disabled. Otherwise they are editable only while RotateImage is off.
            if (pAcqMIL != null)
            {
                m_textBoxCalibAngle.Enabled = false;
                m_textBoxCalibX.Enabled = false;
                m_textBoxCalibY.Enabled = false;
            }
            else
            {
                enableCalibControls(m_pImgCalib.RotateImage ? false : true);
            }

            // Both checkboxes reflect the calibration object's current state, not the parameter
            // set.
            m_checkPerspectiveCB.Checked = m_pImgCalib.IsScanfieldCorrectionOn();

            bool bOn = m_pImgCalib.RotateImage;
            m_checkBoxRotateImage.Checked = bOn;

            // Raised only after every control, checkboxes included, holds its loaded value.
            m_bUpdateCamParams = true;
        }

        /// <summary>
        /// Errors are forwarded only when the chain is the concrete EvreBexChain; for any other
        /// implementation they are dropped silently.
        /// </summary>
        private void SendError(DeviceError.IErrorContainer pErrCont)
        {
            EvreBexChain pImgChain = m_pImgChain as EvreBexChain;

            if (pImgChain != null)
            {
                pImgChain.SendError(pErrCont);
            }
        }

        /// <summary>
        /// Switches the three calibration text boxes on or off together.
        /// </summary>
        private void enableCalibControls(bool bEnable)
        {
            m_textBoxCalibAngle.Enabled = bEnable;
            m_textBoxCalibX.Enabled = bEnable;
            m_textBoxCalibY.Enabled = bEnable;
        }

        /// <summary>
        /// nIndex is a position in the parameter-set combo; a negative index, as for no selection,
        /// shows a message and changes nothing. The item text is used as the key to activate.
        /// UpdateCamControls then rebuilds the list and reselects the newly active key.
        /// </summary>
        private void SetCamParamSetComboBoxEntry(int nIndex)
        {
            string pstrKey = null;

            if (nIndex < 0)
            {
                MessageBox.Show("Invalid parameter set index, cannot activate params!");
                return;
            }

            pstrKey = m_comboBoxParamSet.Items[nIndex].ToString();

            m_pParamSets.ActivateParams(pstrKey);

            UpdateCamControls();
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Shared by both constructors. It stores the references unchecked, so a null argument
        /// first fails when UpdateCamControls uses it.
        /// </summary>
        private void _InitConstr(
            IImgChain pImgChain,
            IAnalogGrabberSettings pAnalogGrabberSettings,
            IImgCalibration pImgCalib,
            Infrastructure.IParamSetMapGeneric<CImgChainParams> pParamSets)
        {
            m_bInitMirrorRotateCBOnLoad = true;

            m_pImgChain = pImgChain;
            m_pAnalogGrabberSettings = pAnalogGrabberSettings;
            m_pImgCalib = pImgCalib;
            m_pParamSets = pParamSets;
        }

        /// <summary>
        /// The owner becomes parent only when parent is a Form; otherwise the `as` cast gives null
        /// and the form has no owner. Unlike the other constructor, this one adds no mirror/rotate
        /// entries to the combo box.
        /// </summary>
        public GALDELIOCamCtrlDlg(
            object parent,
            IImgChain pImgChain,
            IAnalogGrabberSettings pAnalogGrabberSettings,
            IImgCalibration pImgCalib,
            Infrastructure.IParamSetMapGeneric<CImgChainParams> pParamSets)
        {
            Form pParentDlg = null;
            bool bSuccess = false;

            try
            {
                pParentDlg = parent as Form;
                base.Owner = (pParentDlg);

                _InitConstr(pImgChain, pAnalogGrabberSettings, pImgCalib, pParamSets);

                InitializeComponent();

                bSuccess = true;
            }
            finally
            {
                // Reached with bSuccess still false only when _InitConstr or InitializeComponent
                // threw. The half-built form is then disposed, and the exception continues to the
                // caller.
                if (bSuccess == false)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Builds the form without an owner. It also fills the mirror/rotate combo box with the
        /// eight names, so UpdateCamControls can select index 0–7.
        /// </summary>
        public GALDELIOCamCtrlDlg(
            IImgChain pImgChain,
            IAnalogGrabberSettings pAnalogGrabberSettings,
            IImgCalibration pImgCalib,
            Infrastructure.IParamSetMapGeneric<CImgChainParams> pParamSets)
        {
            bool bSuccess = false;

            try
            {
                _InitConstr(pImgChain, pAnalogGrabberSettings, pImgCalib, pParamSets);

                InitializeComponent();

                // Add mirror/rotate option names:
                object[] pObject = new object[8];

                // Copied in array order, so item index equals the mirror/rotate code the chain
                // reports.
                pObject[0] = m_strMirrRot[0];
                pObject[1] = m_strMirrRot[1];
                pObject[2] = m_strMirrRot[2];
                pObject[3] = m_strMirrRot[3];
                pObject[4] = m_strMirrRot[4];
                pObject[5] = m_strMirrRot[5];
                pObject[6] = m_strMirrRot[6];
                pObject[7] = m_strMirrRot[7];

                // Added after InitializeComponent, which is where the combo box is set up.
                m_comboBoxMirrorRotate.Items.AddRange(pObject);

                bSuccess = true;
            }
            finally
            {
                if (bSuccess == false)
                {
                    // As in the other constructor, a throw before bSuccess is set disposes the
                    // form and lets the exception propagate.
                    base.Dispose(true);
                }
            }
        }
        #endregion

        /// <summary>
        /// Shows or hides the mirror/rotate label and combo box together. Passing false hides both,
        /// and the selection UpdateCamControls made is left as it was.
        /// </summary>
        public void SetServiceControlVisibility(bool bAccess)
        {
            labelMirrorRotate.Visible = bAccess;
            m_comboBoxMirrorRotate.Visible = bAccess;
        }

        /// <summary>
        /// Disposes the component container only when one was created; with a null container
        /// nothing happens.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
    }
}
