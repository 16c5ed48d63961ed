/*
 * Finds fiducial marks in live camera images by running an edge-blob operation on an IP camera,
 * then keeps only the blobs whose shape and size fit the search configuration. FindAllFiducials
 * and FindBestFiducial both call FindFiducials to check the camera, prepare it and grab a frame.
 * They then read each blob through GetSearchResult and filter the list with
 * m_FiducialSearchConfig. Blob results stay in the Ipman's EdgeBlobOp between calls, so
 * GetSearchResult reads whatever the last grab left there. Edge-blob parameter sets are loaded,
 * saved and copied into the shared config, which the config form edits through its events; line
 * and circle finding run through the same Ipman.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using JallaNex;
using ValmeVan;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.Camera
{
	/// <summary>
	/// Edge-blob fiducial search for a camera controller that is expected to be a Camera_IP; the
	/// line, circle and fiducial features all report themselves available.
	/// </summary>
	public class FiducialSearch_IP_EdgeBlob : FiducialSearch
	{
		public FiducialSearch_IP_EdgeBlob(GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraController theCamera)
		    : base(theCamera)
		{
		}

		/// <summary>
		/// Created lazily by executeShowFiducialSearchConfig and reused until the user disposes it,
		/// so its event handlers are attached once per form instance.
		/// </summary>
		private SetFiducialConfigForm m_EdgeBlobConfigForm;

		/// <summary>
		/// Uses an as cast, so this yields null when the camera is not a Camera_IP; only
		/// getCurrentFiducialValues tests for that null before using it.
		/// </summary>
		protected Camera_IP m_CameraIP {
			get {
				return m_Camera as Camera_IP;
			}
		}
		//--------------------------------------------------------------------------
		public override int FindFiducials(ref int theNumberOfFiducialsFound) {
			// If the camera is not ready, not shown or has no live image chain, the camera dialog
			// is offered first so the user can connect it; a failed or refused dialog ends the
			// search with 9999.
			if ((m_Camera.IsCameraInitialized == false) || (m_Camera.CameraView.Visible == false)
				|| (m_CameraIP.ActiveImageChain == null) || m_CameraIP.ActiveImageChain.CameraDisconnected) {
				Result lResult = m_Camera.ShowCameraDialog(m_Machine.MainApplicationForm, true);
				if (lResult != Result.MACHINE_ERROR_NOERROR) {
					return 9999;
				}
			}
			// Checked again because the dialog can return without error while the image chain is
			// still missing or disconnected.
			if ((m_CameraIP.ActiveImageChain == null) || m_CameraIP.ActiveImageChain.CameraDisconnected) {
				return 9999;
			}
			// Preparation order: load the fiducial-search camera parameters, pass the search ROI
			// on, synchronize the machine, then set up the edge-blob parameters, all before
			// grabbing.
			m_CameraIP.LoadCameraParameters(CameraParameterSetTypes.FiducialSearch);
			m_CameraIP.ImageSettings.ForwardSearchROI();
			m_Machine.SynchronizeMachine();
			m_CameraIP.InitEdgeBlobParams();

			// Pumps the message loop five times with 50 ms pauses, roughly 250 ms, so pending UI
			// and camera events are handled before the grab.
			for (int i = 0; i < 5; i++) {
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			// The grab's return code is passed back unchanged; callers treat 0 as success, and the
			// blob count is read whatever the code was.
			int successfullySearched = m_CameraIP.Ipman.GrabAndExec(m_CameraIP.Ipman.EdgeBlobOp, m_CameraIP.ActiveImageChain);
			theNumberOfFiducialsFound = m_CameraIP.Ipman.EdgeBlobOp.IPResults.BlobCount;
			return successfullySearched;
		}
		//--------------------------------------------------------------------------
		public override Result FindAllFiducials(out bool isFound, out List<FiducialSearchResult> theResult) {
			double lAngle, lDiam, lPosX, lPosY, lScale, lScore, lTime;
			int numFound = 0;
			int index;

			isFound = false;
			theResult = new List<FiducialSearchResult>();
			// Any nonzero code from FindFiducials, including 9999 for an unavailable camera,
			// becomes CAMERA_ERROR_SEARCH_FAILED.
			int e = FindFiducials(ref numFound);

			if (e != 0) {
				return Result.CAMERA_ERROR_SEARCH_FAILED;
			}

			List<FiducialSearchResult> lFoundList = new List<FiducialSearchResult>();

			for (int i = 0; i < numFound; i++) {
				lPosX = 0.0d;
				lPosY = 0.0d;
				lDiam = 0.0d;
				lAngle = 0.0d;
				lScale = 0.0d;
				lScore = 0.0d;
				lTime = 0.0d;
				// Blobs are read by index 0 to numFound-1; a single failed read aborts the whole
				// search instead of skipping that blob.
				index = GetSearchResult(i, ref lPosX, ref lPosY, ref lDiam, ref lAngle, ref lScale, ref lScore, ref lTime);

				if (index != 0) {
					isFound = false;
					return Result.CAMERA_ERROR_SEARCH_FAILED;
				}

				FiducialSearchResult lSingleResult = new FiducialSearchResult();
				lSingleResult.Angle = lAngle;
				lSingleResult.Diameter_mm = lDiam;
				lSingleResult.PosX = lPosX;
				lSingleResult.PosY = lPosY;
				lSingleResult.Scale = lScale;
				lSingleResult.Score = lScore;
				lSingleResult.Time = lTime;

				lFoundList.Add(lSingleResult);
			}

			// Keeps blobs whose height-to-width ratio is within 1 - MinQuality/100 of 1; with
			// MinFiducialQuality_Percent 80 the tolerance is 0.2, so scores from 0.8 to 1.2 pass
			// and 0.75 is dropped.
			lFoundList = lFoundList.Where(aFiddy => {
				return Math.Abs(1 - aFiddy.Score) <= 1 - m_FiducialSearchConfig.MinFiducialQuality_Percent / 100;
			}).ToList();

			// Keeps blobs within 70 % to 130 % of the nominal circle diameter; with a nominal 1.0,
			// diameters from 0.7 to 1.3 pass.
			theResult = lFoundList.Where(aFiddy => {
				return (aFiddy.Diameter_mm >= (m_FiducialSearchConfig.FiducialCircleDiameter * 0.7))
						&& (aFiddy.Diameter_mm <= (m_FiducialSearchConfig.FiducialCircleDiameter * 1.3));
			}).ToList();

			// An empty filtered list is still a successful search; only isFound reports that
			// nothing matched.
			if (theResult.Count > 0)
				isFound = true;
			else
				isFound = false;

			return Result.MACHINE_ERROR_NOERROR;
		}
		//--------------------------------------------------------------------------
		internal override void executeShowFiducialSearchConfig() {
			if (m_Camera.CameraView.InvokeRequired) {
				Action lAction = new Action(executeShowFiducialSearchConfig);
				m_Camera.CameraView.Invoke(lAction);
				return;
			}
			// A new form is built when none exists or the previous one was closed and disposed,
			// and its set, save and find events are wired to this class.
			if ((this.m_EdgeBlobConfigForm == null) ||
				(this.m_EdgeBlobConfigForm.IsDisposed == true)) {
				//----------------------------
				m_EdgeBlobConfigForm = new SetFiducialConfigForm();
				m_EdgeBlobConfigForm.SetFiducialConfigCalled += new EventHandler(EdgeBlobConfigForm_SetEdgeBlobConfigCalled);
				m_EdgeBlobConfigForm.SaveFiducialConfigCalled += new EventHandler<EventArgs>(EdgeBlobConfigForm_SaveEdgeBlobConfigCalled);
				m_EdgeBlobConfigForm.FindFiducialCalled += new EventHandler<EventArgs>(FindCalled);
				//----------------------------
			} // if ((m_EdgeBlobConfigForm == null)...

			// Second thread check against the form itself, after it may have just been created.
			if (this.m_EdgeBlobConfigForm.InvokeRequired) {
				Action lAction = new Action(executeShowFiducialSearchConfig);
				this.m_EdgeBlobConfigForm.Invoke(lAction);
				return;
			}
			// Refreshes the shared config from the active parameter set before the form gets it,
			// so the form shows current values.
			updateFiducialValues();
			//----------------------------
			m_EdgeBlobConfigForm.FiducialSearchConfig = this.m_FiducialSearchConfig;
			m_EdgeBlobConfigForm.Show();
			m_EdgeBlobConfigForm.Activate();
			//----------------------------
		}
		//--------------------------------------------------------------------------
		public override int GetSearchResult(int i,
					ref double aPosX, ref double aPosY,
					ref double aDiam, ref double anAngle,
					ref double aScale, ref double aScore,
					ref double aTime) {

			// Returns 0 with the outputs filled, or -1 when the camera is not initialized or the
			// index is beyond the last grab's blob count.
			if (m_Camera.IsCameraInitialized == false) {
				return -1;
			}
			if (i >= m_CameraIP.Ipman.EdgeBlobOp.IPResults.BlobCount)
			{
				return -1;
			}

			// Score is the bounding rectangle's height divided by its width, so a round or square
			// blob scores 1; a blob 12 high and 10 wide scores 1.2.
			aScore = Math.Abs(m_CameraIP.Ipman.EdgeBlobOp.IPResults.AllBlobsFeatures[i].RectHeight / m_CameraIP.Ipman.EdgeBlobOp.IPResults.AllBlobsFeatures[i].RectWidth);
			aPosX = m_CameraIP.Ipman.EdgeBlobOp.IPResults.get_Moments(i).COGX;
			aPosY = m_CameraIP.Ipman.EdgeBlobOp.IPResults.get_Moments(i).COGY;
			aDiam = m_CameraIP.Ipman.EdgeBlobOp.IPResults.get_Features(i).Diam;
			anAngle = 0.0;		// keine Winkeldetektion bei diesen Fiducials
			aScale = 1.0;		// keine Skalierung bei diesen Fiducials
			aTime = 0.0;		// keine Zeitmessung bei diesen Fiducials
			return 0;
		}
		//--------------------------------------------------------------------------
		public override Result FindBestFiducial(out bool isFound, out FiducialSearchResult theResult) {
			double lAngle, lDiam, lPosX, lPosY, lScale, lScore, lTime;
			int numFound = 0;
			int index;

			isFound = false;
			theResult = new FiducialSearchResult();
			// Same search and filters as FindAllFiducials, but it returns only the one blob whose
			// score is closest to 1.
			int e = FindFiducials(ref numFound);

			if (e != 0) {
				return Result.CAMERA_ERROR_SEARCH_FAILED;
			}
			// No blobs at all is a successful search with isFound false and an empty result.
			if (numFound == 0) {
				return Result.MACHINE_ERROR_NOERROR;
			}

			lPosX = 0.0d;
			lPosY = 0.0d;
			lDiam = 0.0d;
			lAngle = 0.0d;
			lScale = 0.0d;
			lScore = 0.0d;
			lTime = 0.0d;
			List<FiducialSearchResult> theList = new List<FiducialSearchResult>();
			for (int i = 0; i < numFound; i++) {
				index = GetSearchResult(i, ref lPosX, ref lPosY, ref lDiam, ref lAngle, ref lScale, ref lScore, ref lTime);

				// Unlike FindAllFiducials, a failed blob read here reports
				// MACHINES_ERROR_NO_FIDUCIALS_FOUND.
				if (index != 0) {
					return Result.MACHINES_ERROR_NO_FIDUCIALS_FOUND;
				}

				theResult = new FiducialSearchResult();
				theResult.Angle = lAngle;
				theResult.Diameter_mm = lDiam;
				theResult.PosX = lPosX;
				theResult.PosY = lPosY;
				theResult.Scale = lScale;
				theResult.Score = lScore;
				theResult.Time = lTime;

				theList.Add(theResult);
			}

			theList = theList.Where(aFiddy => {
				return Math.Abs(1 - aFiddy.Score) <= 1 - m_FiducialSearchConfig.MinFiducialQuality_Percent / 100;
			}).ToList();

			theList = theList.Where(aFiddy => {
				return (aFiddy.Diameter_mm >= (m_FiducialSearchConfig.FiducialCircleDiameter * 0.7))
						&& (aFiddy.Diameter_mm <= (m_FiducialSearchConfig.FiducialCircleDiameter * 1.3));
			}).ToList();

			if (theList.Count > 0)
				isFound = true;
			else {
				// When both filters remove every blob, theResult still holds the last blob read,
				// so callers must check isFound before using it.
				isFound = false;
				return Result.MACHINE_ERROR_NOERROR;
			}

			// Sorts by distance of the score from 1 and takes the first; OrderBy is stable, so on
			// a tie the blob found earliest wins, and scores 0.95 and 1.08 give 0.95.
			theResult = theList.OrderBy(aFiddy => {
				return Math.Abs(aFiddy.Score - 1);
			}).First();

			return Result.MACHINE_ERROR_NOERROR;
		}
		//--------------------------------------------------------------------------
		public override void InitFiducialParameters() {
			Result lReturnValue;
			int n;
			List<string> strings;

			// Fallback chain: the set named "DefaultFiducial" first, then "ALM_FIDUCIALSEARCH" if
			// listed, otherwise the first listed set; each failed load raises a warning message.
			lReturnValue = this.LoadFiducialParameterSet("DefaultFiducial", true);
			if (lReturnValue != Result.MACHINE_ERROR_NOERROR) {
				this.m_Machine.BaseCommunicationController.ExecuteMessageNeeded(this, MessageEventType.MACHINE_WARNING2, InfoType.Info);

				// With no sets at all, or if listing fails, the values are applied through
				// SetFiducialValues instead of being loaded.
				if ((m_CameraIP.getParameterSets(CameraParameterSetTypes.FiducialSearch, out n, out strings) != Result.MACHINE_ERROR_NOERROR)
					|| (n == 0)) {
					SetFiducialValues();
				} else {
					if (strings.Contains("ALM_FIDUCIALSEARCH"))
						lReturnValue = this.LoadFiducialParameterSet("ALM_FIDUCIALSEARCH", true);
					else
						lReturnValue = this.LoadFiducialParameterSet(strings[0], true);

					if (lReturnValue != Result.MACHINE_ERROR_NOERROR) {
						this.m_Machine.BaseCommunicationController.ExecuteMessageNeeded(this, MessageEventType.MACHINE_WARNING2, InfoType.Info);
					}
				}
			}

			// Runs whichever branch was taken, so the shared config always reflects the set that
			// ended up active.
			updateFiducialValues();
		}

		//--------------------------------------------------------------------------
		private void updateFiducialValues() {
			string lName;
			double lNominalDiameter;
			double lMinQuality;
			double lMinContourLengthFactor;
			int lFiducialCount;
			int lFidOnlyBiggestFitting;
			double lThresholdFactor;
			double lMinDiameter;
			double lMaxDiameter;
			double lFormFactor;
			int lUnusedValue1;
			int lMedianFilter;
			int lUnusedValue2;
			Result lResult;

			lResult = getCurrentFiducialValues(out lName, out lNominalDiameter, out lMinQuality, out lMinContourLengthFactor,
				out lFiducialCount, out lFidOnlyBiggestFitting, out lThresholdFactor, out lMinDiameter,
				out lMaxDiameter, out lFormFactor, out lUnusedValue1, out lMedianFilter, out lUnusedValue2);

			if (lResult != Result.MACHINE_ERROR_NOERROR) {
				return;
			}
			m_FiducialSearchConfig.FiducialCircleDiameter = lNominalDiameter;
			m_FiducialSearchConfig.FiducialCount = lFiducialCount;
			m_FiducialSearchConfig.MinFiducialQuality_Percent = lMinQuality;
			m_FiducialSearchConfig.ParameterSetName = lName;
			// The stored 0 or 1 flag becomes a bool; any nonzero value means only the biggest
			// fitting fiducial is used.
			m_FiducialSearchConfig.SetBiggestFittingFiducialOnly = (lFidOnlyBiggestFitting != 0);
			m_FiducialSearchConfig.ThresholdFactor = lThresholdFactor;
			m_FiducialSearchConfig.FiducialFormFactor = lFormFactor;
			m_FiducialSearchConfig.MinFiducialDiameter = lMinDiameter;
			m_FiducialSearchConfig.MaxFiducialDiameter = lMaxDiameter;
			m_FiducialSearchConfig.MinContourLengthFactor = lMinContourLengthFactor;
			m_FiducialSearchConfig.MedianFilter = lMedianFilter;
		} //	updateFiducialValues()
		//--------------------------------------------------------------------------
		/// <summary>
		/// Reads the active edge-blob parameter set: its name, threshold factor and median filter; the
		/// values the set does not hold come from the search configuration.
		/// </summary>
		private Result getCurrentFiducialValues(out string theName, out double theNominalDiameter, out double theMinQuality,
			out double theMinContourLengthFactor, out int theFiducialCount, out int theFidOnlyBiggestFitting,
			out double theThresholdFactor, out double theMinDiameter, out double theMaxDiameter, out double theFormFactor,
			out int theUnusedValue1, out int theMedianFilter, out int theUnusedValue2) {
			// Every output starts with the config's current value, so values the set does not hold
			// go back unchanged.
			theName = m_FiducialSearchConfig.ParameterSetName;
			theNominalDiameter = m_FiducialSearchConfig.FiducialCircleDiameter;
			theMinQuality = m_FiducialSearchConfig.MinFiducialQuality_Percent;
			theMinContourLengthFactor = m_FiducialSearchConfig.MinContourLengthFactor;
			theFiducialCount = m_FiducialSearchConfig.FiducialCount;
			theFidOnlyBiggestFitting = m_FiducialSearchConfig.SetBiggestFittingFiducialOnly ? 1 : 0;
			theThresholdFactor = m_FiducialSearchConfig.ThresholdFactor;
			theMinDiameter = m_FiducialSearchConfig.MinFiducialDiameter;
			theMaxDiameter = m_FiducialSearchConfig.MaxFiducialDiameter;
			theFormFactor = m_FiducialSearchConfig.FiducialFormFactor;
			theMedianFilter = m_FiducialSearchConfig.MedianFilter;
			theUnusedValue1 = 0;
			theUnusedValue2 = 0;
			if ((m_CameraIP == null) || (m_CameraIP.Ipman == null) || (m_CameraIP.Ipman.EdgeBlobOpParamMap == null)) {
				return Result.CameraNotAvailable;
			}
			Infrastructure.IParamSetMapGeneric<LPKFIPParamSet<GALDELIOEdgeBlobParams>> lMap = m_CameraIP.Ipman.EdgeBlobOpParamMap;
			// An empty active key counts as no active set and gives NotFound, as does a key the
			// map has no set for.
			LPKFIPParamSet<GALDELIOEdgeBlobParams> lSet = String.IsNullOrEmpty(lMap.ActKey) ? null : lMap.get_ParamClass(lMap.ActKey);
			if (lSet == null) {
				return Result.NotFound;
			}
			theName = lMap.ActKey;
			theThresholdFactor = lSet.ParamSet.blobParams.fThrFactor;
			theMedianFilter = lSet.ParamSet.blobParams.nMedianFilterSize;
			return Result.MACHINE_ERROR_NOERROR;
		}
		//--------------------------------------------------------------------------
		protected void EdgeBlobConfigForm_SetEdgeBlobConfigCalled(object sender, EventArgs e) {
			SetFiducialValues();
		}
		//--------------------------------------------------------------------------
		protected void EdgeBlobConfigForm_SaveEdgeBlobConfigCalled(object sender, EventArgs e) {
			Result lResult;
			string lUsedParameterSetName;

			// Values are applied before saving so the saved set matches what the form shows; a
			// failure is shown to the user and nothing is saved.
			lResult = this.SetFiducialValues();
			if (lResult != Result.MACHINE_ERROR_NOERROR) {
				this.m_Machine.BaseCommunicationController.ShowError(this.m_EdgeBlobConfigForm, GALDELIO.Core.Utility.TranslationController.format("COULD_NOT_SAVE_PARAMETER_SETS", this.m_EdgeBlobConfigForm, lResult));
				return;
			}

			lUsedParameterSetName = m_FiducialSearchConfig.ParameterSetName;
			// With no set name in the config, the set is saved under the current date and time as
			// a short string.
			if (String.IsNullOrEmpty(lUsedParameterSetName)) {
				lUsedParameterSetName = Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime);
			}

			lResult = this.SaveFiducialParameterSet(lUsedParameterSetName);
			if (lResult == Result.MACHINE_ERROR_NOERROR) {
				return;
			}

			this.m_Machine.BaseCommunicationController.ShowError(this.m_EdgeBlobConfigForm, GALDELIO.Core.Utility.TranslationController.format("COULD_NOT_SAVE_PARAMETER_SETS", this.m_EdgeBlobConfigForm, lResult));
		}
		//--------------------------------------------------------------------------
		protected void FindCalled(object sender, EventArgs e) {
			bool lIsFound = false;
			FiducialSearchResult lFoundPosition = new FiducialSearchResult();
			object[] param = null;

			// The search result code is ignored; only lIsFound decides whether data is sent.
			FindBestFiducial(out lIsFound, out lFoundPosition);

			List<FiducialSearchResult> lFoundPositions = new List<FiducialSearchResult>();
			lFoundPositions.Add(lFoundPosition);

			if (lIsFound) {
				param = lFoundPositions.ToArray();
			}
			m_Machine.BaseCommunicationController.ExecuteMessageWithDataNeeded(this, m_Machine.Camera.SubDialogOwnerControl, InfoType.Data, MessageWithDataType.FIDUCIAL_INFO_MULTIPLE, param);
		} // FindCalled()
		//--------------------------------------------------------------------------
		public override Result LoadFiducialParameterSet() {
			Result result;
			int numParameterSets;
			List<string> parameterList;
			string strParameterSet;

			try {
				// This lists the FiducialSearch parameter sets and offers them for loading as
				// edge-blob sets.
				Result lResult = m_CameraIP.getParameterSets(CameraParameterSetTypes.FiducialSearch, out numParameterSets, out parameterList);
				if (lResult != Result.MACHINE_ERROR_NOERROR) {
					result = lResult;
				} else {
					PickFromStringsDialog chooseDialog = new PickFromStringsDialog("Choose default Parameter set", "Parameter sets", parameterList.ToArray());

					// Cancelling the dialog is not an error: the current set stays active and
					// NOERROR is returned.
					if (chooseDialog.ShowDialog(m_Camera.SubDialogOwnerControl) != System.Windows.Forms.DialogResult.OK) {
						result = Result.MACHINE_ERROR_NOERROR;
					}
					else {
						strParameterSet = chooseDialog.SelectedString;

						// Choosing OK with nothing selected counts as a failed search.
						if (String.IsNullOrEmpty(strParameterSet)) {
							result = Result.CAMERA_ERROR_SEARCH_FAILED;
						} else {
							// The chosen set is always loaded with force, even if it is already
							// the active one.
							result = LoadFiducialParameterSet(strParameterSet, true);
						}
					}
				}
			} catch (Exception) {
				// Any exception from listing, the dialog or loading becomes
				// MACHINE_ERROR_EXCEPTION instead of propagating.
				result = Result.MACHINE_ERROR_EXCEPTION;
			}
			return result;
		} // LoadFiducialParameterSet()
		//--------------------------------------------------------------------------
		public override Result LoadFiducialParameterSet(string theParameterSetName, bool theForceLoad) {
			Result l_Return = Result.MACHINE_ERROR_NOERROR;
			try {
				if (String.IsNullOrEmpty(theParameterSetName)) {
					return Result.MACHINE_ERROR_INVALID_PARAMETER;
				}
				if (m_CameraIP.Ipman.Initialized == false) {
					l_Return = Result.MACHINES_ERROR_CAMERA_NOT_INITIALIZED;
					return l_Return;
				}

				// Without force, asking for the set that is already active does nothing and
				// succeeds.
				if ((theForceLoad != true) && (m_CameraIP.Ipman.EdgeBlobOpParamMap.ActKey == theParameterSetName)) {
					return Result.MACHINE_ERROR_NOERROR;
				}

				// The set is loaded into the map first; activating it makes it the active key that
				// later searches and getCurrentFiducialValues use.
				m_CameraIP.Ipman.EdgeBlobOpParamMap.LoadParams(theParameterSetName);

				int lIndex = m_CameraIP.Ipman.EdgeBlobOpParamMap.ActivateParams(theParameterSetName);

				if (lIndex == IImageOpBaseErrors.IMGOP_NOERR) {
					l_Return = Result.MACHINE_ERROR_NOERROR;
				} else {
					l_Return = Result.CAMERA_ERROR_SEARCH_FAILED;
				}
			} catch {
				l_Return = Result.MACHINE_ERROR_EXCEPTION;
			}
			return l_Return;
		} // LoadFiducialParameterSet()
		//--------------------------------------------------------------------------
		public override Result SaveFiducialParameterSet(string theParameterSetName) {
			Result l_Return;
			try {
				if (m_CameraIP.Ipman.Initialized == false) {
					l_Return = Result.MACHINES_ERROR_CAMERA_NOT_INITIALIZED;
					return l_Return;
				}

				// The camera's own parameter set is saved only after the edge-blob set saved
				// without error.
				int l_lIndex = m_CameraIP.Ipman.EdgeBlobOpParamMap.SaveParams(theParameterSetName);

				if (l_lIndex == IImageOpBaseErrors.IMGOP_NOERR) {
					m_Camera.SaveCameraParameterSet();
					l_Return = Result.MACHINE_ERROR_NOERROR;
				} else {
					l_Return = Result.CAMERA_ERROR_SEARCH_FAILED;
				}
			} catch {
				l_Return = Result.MACHINE_ERROR_EXCEPTION;
			}
			return l_Return;
		} // SaveFiducialParameterSet()
		//--------------------------------------------------------------------------
		public override int GetFoundLine(int theIndex, ref double theRadius, ref double theAngle) {
			if (m_Camera.IsCameraInitialized == false) {
				return -1;
			}

			if (theIndex >= m_CameraIP.Ipman.LineFinder.IPResults.Count) {
				return -1;
			}

			theRadius = m_CameraIP.Ipman.LineFinder.IPResults.AllLineFinderResults[theIndex].Radius;
			theAngle = m_CameraIP.Ipman.LineFinder.IPResults.AllLineFinderResults[theIndex].Angle;

			return 0;
		}

		//--------------------------------------------------------------------------
		public override int GetNumberOfCirclesFound() {
			// Returns -1 for an uninitialized camera, otherwise the circle count from the last
			// circle search, which may be 0.
			if (m_Camera.IsCameraInitialized == false) {
				return -1;
			}
			return m_CameraIP.Ipman.CircleFinder.IPResults.Count;
		}

		//--------------------------------------------------------------------------
		public override int GetFoundCircle(int theIndex, ref double theRadius, ref double theDistanceToCenterX, ref double theDistanceToCenterY) {
			if (m_Camera.IsCameraInitialized == false) {
				return -1;
			}

			if (theIndex >= m_CameraIP.Ipman.CircleFinder.IPResults.Count) {
				return -1;
			}
			// The circle's centre coordinates are returned as distances to the centre in X and Y.
			IPCircle lIPCircle = m_CameraIP.Ipman.CircleFinder.IPResults.AllCircleFinderResults[theIndex].GetCircle();

			theRadius = lIPCircle.fRadius;
			theDistanceToCenterX = lIPCircle.ptCenter.fX;
			theDistanceToCenterY = lIPCircle.ptCenter.fY;
			return 0;
		}

		//--------------------------------------------------------------------------
		public override int GetLineDistance(ref double theDistance) {
			if (m_Camera.IsCameraInitialized == false) {
				return -1;
			}
			// The camera's maximum angle difference for parallel lines is passed to the line
			// finder, which computes the mean distance of the outer lines.
			return m_CameraIP.Ipman.LineFinder.GetMeanDistOfOuterLines(ref theDistance, this.m_Machine.Settings2D.Camera.MaxAngleDifferenceForParallelLines);
		}
		//--------------------------------------------------------------------------
		public override int FindCircles(ref int theNumberFound) {
			int tries = 0;
			Result result;
			int lIndex;

			if ((m_Camera.IsCameraInitialized == false) || (m_Camera.CameraView.Visible == false)
				|| (m_CameraIP.ActiveImageChain == null) || m_CameraIP.ActiveImageChain.CameraDisconnected) {
				result = m_Camera.ShowCameraDialog(m_Camera.CameraDialogOwner, true);
				if (result != Result.MACHINE_ERROR_NOERROR) {
					return 9999;
				}
			}
			if ((m_CameraIP.ActiveImageChain == null) || m_CameraIP.ActiveImageChain.CameraDisconnected) {
				return 9999;
			}
			// Same five pauses of 50 ms as in FindFiducials before grabbing; unlike FindLines, no
			// parameter set is loaded first.
			for (tries = 0; tries < 5; tries++) {
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			lIndex = this.m_CameraIP.Ipman.GrabAndExec(this.m_CameraIP.Ipman.CircleFinder, this.m_CameraIP.ActiveImageChain);
			theNumberFound = this.m_CameraIP.Ipman.CircleFinder.IPResults.Count;
			if (lIndex == IImageOpBaseErrors.IMGOP_NOERR) {
				return 0;
			}
			return -1;
		}

		//--------------------------------------------------------------------------
		public override int FindLines(ref int theNumberFound) {
			Result result;
			int lIndex;

			if ((m_Camera.IsCameraInitialized == false) || (m_Camera.CameraView.Visible == false)
				|| (m_CameraIP.ActiveImageChain == null) || m_CameraIP.ActiveImageChain.CameraDisconnected) {
				result = m_Camera.ShowCameraDialog(m_Camera.CameraDialogOwner, true);
				if (result != Result.MACHINE_ERROR_NOERROR) {
					return 9999;
				}
			}
			if ((m_CameraIP.ActiveImageChain == null) || m_CameraIP.ActiveImageChain.CameraDisconnected) {
				return 9999;
			}
			// Loads the host's default line-finder camera set without force, so nothing is
			// reloaded when it is already active.
			m_Camera.LoadCameraParameterSet(CameraParameterSetNameSpecification.GetDefaultName(CameraParameterSetTypes.LineFinder, m_Machine.Host), false);
			lIndex = this.m_CameraIP.Ipman.GrabAndExec(this.m_CameraIP.Ipman.LineFinder, this.m_CameraIP.ActiveImageChain);
			// The count is set even when the line finder reports an error, so callers should check
			// the return code first.
			theNumberFound = this.m_CameraIP.Ipman.LineFinder.IPResults.Count;
			if (lIndex != IImageOpBaseErrors.IMGOP_NOERR) {
				return -1;
			}
			return 0;
		}

		//--------------------------------------------------------------------------
		public override bool LineWidthMeasurementAvailable {
			get {
				return true;
			}
		}

		//--------------------------------------------------------------------------
		public override bool CircleFinderAvailable {
			get {
				return true;
			}
		}

		//--------------------------------------------------------------------------
		public override bool FiducialSearchAvailable {
			get {
				return true;
			}
		}
	} // FiducialSearch_IP_EdgeBlob
} // GALDELIO.Pritalio.Machines.Auxiliaries.Camera
