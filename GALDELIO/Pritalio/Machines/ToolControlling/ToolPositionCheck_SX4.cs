/*
 * Uses the machine's camera over a tool holder magazine slot to decide whether a tool is there,
 * and reports the verdict as the ToolDetected or NoToolDetected codes. CheckToolPosition moves the
 * camera and Z axis to the slot, searches the image for a circle and, depending on the search and
 * the isLayDown flag, may ask the user and start over on Retry. CheckToolMounting moves to the
 * slot in the same way, grabs one image, and compares the mean gray level of a central disc with
 * that of two small reference discs. Both methods read and change settings on the shared
 * controller passed to the constructor. Both return Result.NoError without checking when the
 * machine is virtual or the check does not apply, so NoError means "not checked", not "tool
 * found".
 */
using System;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using System.Xml.Serialization;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using Emgu.CV;
using Emgu.CV.Structure;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
	/// <summary>
	/// Keeps only the controller given to the constructor; a null controller makes both checks
	/// return ErrorNoMachine before anything else runs.
	/// </summary>
	public class ToolPositionCheck_SX4
	{
		private const Result ErrorNoMachine = (Result)4150;
		private const Result ErrorCameraImage = (Result)4200;
		private const Result NoToolDetected = (Result)9000;
		private const Result ToolDetected = (Result)9001;

		private const GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState NoCamera = (GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState)1;
		private const GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID SecondZAxisId = (GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID)5;
		private const GALDELIO.CPro2DBase.Machines.Enumerations.ApplicationMode DirectMoveApplicationMode = (GALDELIO.CPro2DBase.Machines.Enumerations.ApplicationMode)2;
		private const GALDELIO.CPro2DBase.Machines.Enumerations.CameraParameterSetTypes ToolPositionParameterSet = (GALDELIO.CPro2DBase.Machines.Enumerations.CameraParameterSetTypes)6;
		private const GALDELIO.CPro2DBase.Machines.Enumerations.CameraParameterSetTypes ToolMountingParameterSet = (GALDELIO.CPro2DBase.Machines.Enumerations.CameraParameterSetTypes)3;
		private const CameraLensType TmcType2LensType = (CameraLensType)4;
		private const Imaging_Base.CircleType ToolShaftCircleType = (Imaging_Base.CircleType)1;
		private const Imaging_Base.AlgoType ToolShaftAlgoType = (Imaging_Base.AlgoType)0;

		GALDELIO.Pritalio.Machines.Machine.PritalioController m_Pritalio;

		public ToolPositionCheck_SX4(Machine.PritalioController thePritalio)
		{
			m_Pritalio = thePritalio;
		}

		/// <summary>
		/// Stresstest tool position check
		/// </summary>
		/// <param name="theRepeat">Number of repetition</param>
		/// <param name="theToolId">Tool to use for the movement</param>
		/// <returns>Result</returns>
		public Result StressTest(int theRepeat, int theToolId)
		{
			return Result.NoError;
		}

		/// <summary>
		/// tool position check and Fiducial search
		/// </summary>
		/// <param name="theToolId">Tool to use for the locating</param>
		/// <param name="isLayDown">True if the tool has been laid down into the holder</param>
		/// <returns>Result</returns>
		public Result CheckToolPosition(int theToolId, bool isLayDown)
		{
			if (m_Pritalio == null)
				return ErrorNoMachine;

			// Slot 1 is tested whatever theToolId is. For example, with SoftFrame YMax 300, camera
			// offset Y 50 and slot 1 at Y 360, 360 > 350, so the check is switched off and NoError
			// is returned. This happens before the IsVirtual test, so virtual machines get the
			// flag cleared too.
			double offsetY_mm = m_Pritalio.ToolController.ToolHolderMagazine[1].Position.Y;
			if (offsetY_mm > m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMax + m_Pritalio.PritalioSettings.Camera.Offset_mm.Y)
			{
				// The flag is changed only in memory; nothing here saves it.
				m_Pritalio.PritalioSettings.ToolExchangeSettings.EnableTPC = false;
				return Result.NoError;
			}

			if (m_Pritalio.IsVirtual)
				return Result.NoError;

			if (!m_Pritalio.HasAutoToolExchange
				|| m_Pritalio.Camera == null
				|| m_Pritalio.PritalioSettings.Camera.HasCamera == NoCamera
				|| m_Pritalio.PritalioSettings.ToolExchangeSettings == null
				|| !m_Pritalio.PritalioSettings.ToolExchangeSettings.EnableTPC)
				return Result.NoError;

			// An uninitialized camera is set up through its dialog, and any result other than
			// NoError from that dialog ends the check.
			if (!m_Pritalio.Camera.IsCameraInitialized)
			{
				Result cameraResult = m_Pritalio.Camera.ShowCameraDialog(m_Pritalio.Camera.SubDialogOwnerControl, true);
				if (cameraResult != Result.NoError)
					return cameraResult;
			}

			// Z is set in both branches below before any Z move reads it.
			Point3D checkPosition_mm = new Point3D(m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.X,
																						 m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.Y, -1);

			Func<Result> func = () => m_Pritalio.Camera.MoveCameraToPosition(checkPosition_mm.X, checkPosition_mm.Y);

			Result result;
			// In direct-move mode the camera moves once. Otherwise the same move, held in func,
			// goes through RepeatWhileCoverOpenOrPressureLowOrTableOpen with the controller and
			// main form.
			if (m_Pritalio.ApplicationMode == DirectMoveApplicationMode)
				result = m_Pritalio.Camera.MoveCameraToPosition(checkPosition_mm.X, checkPosition_mm.Y);
			else
				result = PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(func, m_Pritalio, m_Pritalio.MainApplicationForm,
					TranslationController.tr("", m_Pritalio), TranslationController.tr("", m_Pritalio));
			if (result != Result.NoError)
				return result;

			if (m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE)
			{
				// A negative LSC Z position makes LostStepCheck.FindZLevel run first, and the
				// setting is read again afterwards. Z is then that value minus 17.75, clamped at
				// 0: LSC 20 gives 2.25, and LSC 10 gives -7.75, which becomes 0.
				if (m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm < 0.0)
				{
					LostStepCheck lostStepCheck = new LostStepCheck(m_Pritalio);
					Result lscResult = lostStepCheck.FindZLevel(theToolId);
					if (lscResult != Result.NoError)
						return lscResult;
				}

				checkPosition_mm.Z = m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm - 17.75;
				if (checkPosition_mm.Z < 0.0)
					checkPosition_mm.Z = 0.0;
			}
			else
			{
				// A negative TPC Z position is reset to 0 and saved to the settings before it is
				// used as Z.
				if (m_Pritalio.PritalioSettings.ToolExchangeSettings.TPCZPosition_mm < 0.0)
				{
					m_Pritalio.PritalioSettings.ToolExchangeSettings.TPCZPosition_mm = 0.0;
					m_Pritalio.PritalioSettings.SaveSettings();
				}
				checkPosition_mm.Z = m_Pritalio.PritalioSettings.ToolExchangeSettings.TPCZPosition_mm;
			}

			// When the camera sits on the second Z axis and ZAxis1 is a full axis, ZAxis takes the
			// part above Z2's current position. Target 5 with Z2 at 2 moves ZAxis to 3. Target 5
			// with Z2 at 6 sends ZAxis1 to 0 first, then ZAxis to 5. These moves are not wrapped
			// by the repeat helper in any mode.
			if (m_Pritalio.ZAxis1.IsFullAxis && m_Pritalio.ZAxisWithCamera == SecondZAxisId)
			{
				if (checkPosition_mm.Z - m_Pritalio.Movement.CurrentZ2Position_mm > 0.0)
				{
					result = m_Pritalio.ZAxis.MoveAbsZ(checkPosition_mm.Z - m_Pritalio.Movement.CurrentZ2Position_mm);
				}
				else
				{
					result = m_Pritalio.ZAxis1.MoveAbsZ(0.0);
					if (result != Result.NoError)
						return result;
					result = m_Pritalio.ZAxis.MoveAbsZ(checkPosition_mm.Z);
				}
			}
			else
			{
				Func<Result> moveZ = () => m_Pritalio.ZAxis.MoveAbsZ(checkPosition_mm.Z);
				if (m_Pritalio.ApplicationMode == DirectMoveApplicationMode)
					result = m_Pritalio.ZAxis.MoveAbsZ(checkPosition_mm.Z);
				else
					result = PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen(moveZ, m_Pritalio, m_Pritalio.MainApplicationForm,
						TranslationController.tr("", m_Pritalio), TranslationController.tr("", m_Pritalio));
			}
			if (result != Result.NoError)
				return result;

			m_Pritalio.Camera.ClearOverlay();

			// The overlay is cleared before the tool position parameter set is loaded, and a
			// failed load ends the check.
			Result parameterResult = m_Pritalio.Camera.LoadCameraParameterSet(CameraParameterSetNameSpecification.GetDefaultName(ToolPositionParameterSet, m_Pritalio.Host), false);
			if (parameterResult != Result.NoError)
				return parameterResult;

			// The machine is synchronized, then there is a 100 ms pause before searching; the
			// synchronize result is not checked here.
			m_Pritalio.SynchronizeMachine();
			System.Threading.Thread.Sleep(100);

			bool found = false;
			FiducialSearchResult fiducial = new FiducialSearchResult();

			// Unless the legacy controller is the None type, it is primed with a 2.5 mm circle
			// allowed between 2.0 and 2.8 mm.
			if (!(m_Pritalio.Camera.SearchController is Auxiliaries.Camera.FiducialSearch_None_NT))
			{
				FiducialSearch fiducialSearch = m_Pritalio.Camera.SearchController;
				fiducialSearch.InitFiducialParameters();
				fiducialSearch.FiducialSearchConfig.FiducialCircleDiameter = 2.5;
				fiducialSearch.FiducialSearchConfig.MaxFiducialDiameter = 2.8;
				fiducialSearch.FiducialSearchConfig.MinFiducialDiameter = 2.0;
			}

			Result searchResult = Result.NoError;
			// Two attempts at most; the loop stops early only when a search returns NoError and
			// found is true. searchResult is never returned, so the verdict below rests on found
			// and fiducial from the last attempt. With neither controller present, found stays
			// false.
			for (int attempt = 0; attempt < 2; attempt++)
			{
				if (!(m_Pritalio.Camera.SearchControllerNT is Imaging_None))
				{
					int quality = m_Pritalio.PritalioSettings.FiducialSettings.ToolshaftFiducialParameters.FiducialQuality;
					// The NT controller takes precedence. S103, S63 and H103 look for 3.15 mm
					// within 2.95 to 3.35, the rest for 2.5 within 2.0 to 2.8. This is the same
					// nominal, minimum, maximum order as the legacy settings above.
					if (m_Pritalio.MachineType == PritalioTypes.S103 || m_Pritalio.MachineType == PritalioTypes.S63 || m_Pritalio.MachineType == PritalioTypes.H103)
						searchResult = m_Pritalio.Camera.SearchControllerNT.FindCircle(3.15, 2.95, 3.35, quality, ToolShaftCircleType, ToolShaftAlgoType, out found, out fiducial);
					else
						searchResult = m_Pritalio.Camera.SearchControllerNT.FindCircle(2.5, 2.0, 2.8, quality, ToolShaftCircleType, ToolShaftAlgoType, out found, out fiducial);
				}
				else if (!(m_Pritalio.Camera.SearchController is Auxiliaries.Camera.FiducialSearch_None_NT))
				{
					searchResult = m_Pritalio.Camera.SearchController.FindBestFiducial(out found, out fiducial);
				}

				if (searchResult == Result.NoError && found)
					break;
			}

			// Lets the UI process pending messages, then clears the search overlay.
			System.Windows.Forms.Application.DoEvents();
			m_Pritalio.Camera.ClearOverlay();

			// Fast stop is switched off while a dialog may be shown and restored further down. No
			// return sits between here and that restore; an early return added in between would
			// leave fast stop off.
			bool fastStopActive = m_Pritalio.Cover.IsFastStopActive;
			if (fastStopActive)
				m_Pritalio.Cover.SwitchFastStop(false);

			// With TPCSkip the dialogs offer Abort/Retry/Ignore, otherwise Retry/Cancel, so only
			// TPCSkip lets the user answer Ignore and flip the verdict.
			bool tpcSkip = m_Pritalio.PritalioSettings.ToolExchangeSettings.TPCSkip;
			System.Windows.Forms.DialogResult dialogResult;
			Result checkResult;
			bool retry = false;

			// A circle counts as found only with a positive diameter. After a lay-down, a found
			// circle always raises a dialog. Otherwise a dialog appears only when the offset
			// exceeds the limit. A missing circle after a lay-down gives NoToolDetected silently,
			// and a missing circle otherwise raises a dialog.
			if (found && fiducial.Diameter_mm > 0.0)
			{
				if (isLayDown)
				{
					if (tpcSkip)
						dialogResult = m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.MainApplicationForm,
							string.Format(TranslationWrapper.format("", this, new object[0]), theToolId.ToString()),
							TranslationWrapper.format("", this, new object[0]),
							System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Exclamation);
					else
						dialogResult = m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.MainApplicationForm,
							string.Format(TranslationWrapper.format("", this, new object[0]), theToolId.ToString()),
							TranslationWrapper.format("", this, new object[0]),
							System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);

					retry = dialogResult == System.Windows.Forms.DialogResult.Retry;
					// Ignore turns the verdict into NoToolDetected; Retry, Abort and Cancel all
					// leave ToolDetected.
					checkResult = dialogResult == System.Windows.Forms.DialogResult.Ignore ? NoToolDetected : ToolDetected;
				}
				else if (Math.Max(Math.Abs(fiducial.PosX), Math.Abs(fiducial.PosY)) > m_Pritalio.PritalioSettings.ToolExchangeSettings.TPCMaxDeviation_mm)
				{
					if (tpcSkip)
						dialogResult = m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.MainApplicationForm,
							string.Format(TranslationWrapper.format("", this, new object[0]), theToolId.ToString()),
							TranslationWrapper.format("", this, new object[0]),
							System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Exclamation);
					else
						dialogResult = m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.MainApplicationForm,
							string.Format(TranslationWrapper.format("", this, new object[0]), theToolId.ToString()),
							TranslationWrapper.format("", this, new object[0]),
							System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);

					retry = dialogResult == System.Windows.Forms.DialogResult.Retry;
					checkResult = dialogResult == System.Windows.Forms.DialogResult.Ignore ? NoToolDetected : ToolDetected;
				}
				else
				{
					checkResult = ToolDetected;
				}
			}
			else if (isLayDown)
			{
				checkResult = NoToolDetected;
			}
			else
			{
				// The tool object stored in the slot is passed as the second format argument of
				// the message text.
				object tool = m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Tool;
				if (tpcSkip)
					dialogResult = m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.MainApplicationForm,
						string.Format(TranslationController.tr("", this), theToolId.ToString(), tool),
						TranslationWrapper.format("", this, new object[0]),
						System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Exclamation);
				else
					dialogResult = m_Pritalio.EventsAndMessages.ShowMessage(m_Pritalio.InvokableForm, m_Pritalio.MainApplicationForm,
						string.Format(TranslationController.tr("", this), theToolId.ToString(), tool),
						TranslationWrapper.format("", this, new object[0]),
						System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);

				retry = dialogResult == System.Windows.Forms.DialogResult.Retry;
				// Here the mapping is reversed: Ignore gives ToolDetected, and any other answer
				// gives NoToolDetected.
				checkResult = dialogResult == System.Windows.Forms.DialogResult.Ignore ? ToolDetected : NoToolDetected;
			}

			if (fastStopActive)
				m_Pritalio.Cover.SwitchFastStop(true);

			// Retry reruns the whole method, camera and Z moves included. There is no count limit;
			// the recursion ends only when the user picks another button.
			if (retry)
				return CheckToolPosition(theToolId, isLayDown);

			return checkResult;
		}

		/// <summary>
		/// tool mounting check and TMC value determin
		/// </summary>
		/// <param name="theToolId">Target tool</param>
		/// <returns>Result</returns>
		public Result CheckToolMounting(int theToolId)
		{
			if (m_Pritalio == null)
				return ErrorNoMachine;

			Point3D checkPosition_mm;
			Point2D offset_mm = new Point2D();
			double offsetY_mm = m_Pritalio.ToolController.ToolHolderMagazine[1].Position.Y;
			bool exchangeToolAvailable;

			// Same out-of-reach test as CheckToolPosition, but it clears EnableTMC. EnableTMC is
			// not read anywhere else in this method.
			if (offsetY_mm > m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMax + m_Pritalio.PritalioSettings.Camera.Offset_mm.Y)
			{
				m_Pritalio.PritalioSettings.ToolExchangeSettings.EnableTMC = false;
				return Result.NoError;
			}

			// NoError is returned when the out parameter reports no exchange tool available.
			m_Pritalio.ToolController.ToolExchange.GetToolHolderOffsetForAutomaticPositioning(ref offset_mm, out exchangeToolAvailable);
			if (!exchangeToolAvailable)
				return Result.NoError;

			if (m_Pritalio.IsVirtual)
				return Result.NoError;

			if (!m_Pritalio.HasAutoToolExchange
				|| m_Pritalio.Camera == null
				|| m_Pritalio.PritalioSettings.Camera.HasCamera == NoCamera
				|| m_Pritalio.PritalioSettings.ToolExchangeSettings == null)
				return Result.NoError;

			if (!m_Pritalio.Camera.IsCameraInitialized)
			{
				Result cameraResult = m_Pritalio.Camera.ShowCameraDialog(m_Pritalio.Camera.SubDialogOwnerControl, true);
				if (cameraResult != Result.NoError)
					return cameraResult;
			}

			checkPosition_mm = new Point3D(m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.X,
																					   m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.Y, -1);

			// Unlike the position check, the tool mounting parameter set is loaded before any
			// move.
			Result loadResult = m_Pritalio.Camera.LoadCameraParameterSet(CameraParameterSetNameSpecification.GetDefaultName(ToolMountingParameterSet, m_Pritalio.Host), false);
			if (loadResult != Result.NoError)
				return loadResult;

			if (m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm < 0.0)
			{
				LostStepCheck lostStepCheck = new LostStepCheck(m_Pritalio);
				Result lscResult = lostStepCheck.FindZLevel(theToolId);
				if (lscResult != Result.NoError)
					return lscResult;
			}

			// The camera move runs directly, without the repeat helper, in every application mode.
			Result result = m_Pritalio.Camera.MoveCameraToPosition(checkPosition_mm.X, checkPosition_mm.Y);
			if (result != Result.NoError)
				return result;

			// The LSC Z position is used as is, without the offset or clamping applied in the
			// position check.
			checkPosition_mm.Z = m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm;

			// Same two-axis split as in CheckToolPosition, for example target 5 with Z2 at 2 moves
			// ZAxis to 3.
			if (m_Pritalio.ZAxis1.IsFullAxis && m_Pritalio.ZAxisWithCamera == SecondZAxisId)
			{
				if (checkPosition_mm.Z - m_Pritalio.Movement.CurrentZ2Position_mm > 0.0)
				{
					result = m_Pritalio.ZAxis.MoveAbsZ(checkPosition_mm.Z - m_Pritalio.Movement.CurrentZ2Position_mm);
				}
				else
				{
					result = m_Pritalio.ZAxis1.MoveAbsZ(0.0);
					if (result != Result.NoError)
						return result;
					result = m_Pritalio.ZAxis.MoveAbsZ(checkPosition_mm.Z);
				}
			}
			else
			{
				result = m_Pritalio.ZAxis.MoveAbsZ(checkPosition_mm.Z);
			}
			if (result != Result.NoError)
				return result;

			double tmcRadius_mm = m_Pritalio.PritalioSettings.ToolExchangeSettings.TMCRadius_mm;

			// Here a failed synchronize ends the check.
			Result syncResult = m_Pritalio.SynchronizeMachine();
			if (syncResult != Result.NoError)
				return syncResult;

			System.Threading.Thread.Sleep(100);

			Image<Gray, byte> imageCV = null;
			try
			{
				// Any exception, including a failed cast to Bitmap, is reported as
				// ErrorCameraImage.
				imageCV = new Image<Gray, byte>((System.Drawing.Bitmap)m_Pritalio.Camera.GetCurrentImage());
				System.Threading.Thread.Sleep(10);
			}
			catch
			{
				return ErrorCameraImage;
			}

			GALDELIO.CPro2DBase.Machines.Settings.CameraCalibrationSettings cameraCalibrationSettings =
				m_Pritalio.Settings2D.Camera.GetActiveCameraCalibrationSettings();
			if (cameraCalibrationSettings == null)
				return ErrorCameraImage;

			// The X and Y calibration factors are averaged: 0.020 and 0.022 give 0.021 mm per
			// pixel.
			double factor_mm_px = (cameraCalibrationSettings.FactorX_mm_px + cameraCalibrationSettings.FactorY_mm_px) / 2.0;

			Image<Gray, byte> toolMask = new Image<Gray, byte>(imageCV.Size);
			System.Drawing.PointF middle = new System.Drawing.PointF(imageCV.Width / 2.0f, imageCV.Height / 2.0f);
			// Thickness 0 draws a filled disc centred in the image with radius TMCRadius_mm /
			// factor. A radius of 1.5 mm at 0.021 gives about 71.4 px.
			toolMask.Draw(new CircleF(middle, (float)(tmcRadius_mm / factor_mm_px)), new Gray(255.0), 0);

			// The reference points lie 1.92 mm left and right of the centre, which is about 91.4
			// px at 0.021 mm per pixel.
			System.Drawing.PointF left = new System.Drawing.PointF(middle.X - (float)(1.92 / factor_mm_px), middle.Y);
			System.Drawing.PointF right = new System.Drawing.PointF(middle.X + (float)(1.92 / factor_mm_px), middle.Y);

			Image<Gray, byte> referenceMask = new Image<Gray, byte>(imageCV.Size);
			// Each reference disc has a 0.25 mm radius, about 11.9 px at 0.021, filled like the
			// tool mask.
			referenceMask.Draw(new CircleF(left, (float)(0.25 / factor_mm_px)), new Gray(255.0), 0);
			referenceMask.Draw(new CircleF(right, (float)(0.25 / factor_mm_px)), new Gray(255.0), 0);

			// GetAverage with a mask averages only the pixels where the mask is non-zero, so each
			// value is the mean gray level of its discs.
			double referenceIntensity = imageCV.GetAverage(referenceMask).Intensity;
			double toolIntensity = imageCV.GetAverage(toolMask).Intensity;

			// Both readings are stored in the settings on every run, whatever the verdict; nothing
			// here saves them.
			m_Pritalio.PritalioSettings.ToolExchangeSettings.LastReadTMCValue = toolIntensity;
			m_Pritalio.PritalioSettings.ToolExchangeSettings.LastReadTMCReferenceValue = referenceIntensity;

			double noToolMarkingFactor;
			// S103 and S63 with the lens type named TmcType2LensType use TMCFactorType2; all other
			// machine and lens combinations use TMCFactorType1.
			if ((m_Pritalio.MachineType == PritalioTypes.S103 || m_Pritalio.MachineType == PritalioTypes.S63)
				&& m_Pritalio.PritalioSettings.Camera.LensType == TmcType2LensType)
				noToolMarkingFactor = m_Pritalio.PritalioSettings.ToolExchangeSettings.TMCFactorType2;
			else
				noToolMarkingFactor = m_Pritalio.PritalioSettings.ToolExchangeSettings.TMCFactorType1;

			// A tool is reported when the disc is brighter than reference divided by factor.
			// Reference 120 with factor 2 gives a threshold of 60, so a tool intensity of 75 means
			// ToolDetected. A factor of 0 makes the threshold infinite for a positive reference,
			// which always gives NoToolDetected.
			if (toolIntensity > referenceIntensity / noToolMarkingFactor)
				return ToolDetected;

			return NoToolDetected;
		}
	}
}
