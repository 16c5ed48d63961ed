/*
 * Drives one dispenser variant on top of Dispenser_Common: it sends dispense frames to the motion
 * IO, reads and caches the dispenser temperature, and works out pen-up and pen-down heights from
 * the surface height and any topography. It also measures shot size and the XY offset with the
 * camera. The last temperature and the time it was read are shared by executeDispense logging,
 * GetDispenserTemperature and CheckTemperatureSensorState, and -100 marks that no valid reading
 * exists. CheckDispenseShotSize first dispenses at every point and then hands the same points to
 * measureSizes, which visits them with the camera and averages the results.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing
{
	using System;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Text;
	using System.Threading;
	using System.Runtime.InteropServices;

	using GALDELIO.Groups.Pritalio;
	using GALDELIO.Groups.Pritalio.BasicMechanics;
	using GALDELIO.Core.UI.Common.CoreResources;
	using GALDELIO.Core.Utility;
	using GALDELIO.Core.Utility.AbsLine;
	using GALDELIO.Core.UI.Common;
	using GALDELIO.Core.UI.Graph;
	using GALDELIO.Core.Client;
	using GALDELIO.Core.Client.IContracts;
	using GALDELIO.Core.Client.IContracts.Enumerations;
	using GALDELIO.Core.Client.Exceptions;
	using GALDELIO.Data.BoardLayout;
	using GALDELIO.Data.BoardLayout.Interface;
	using GALDELIO.CAAManager;
	using GALDELIO.CAAManager.Core.Interface;
	using GALDELIO.CAAManager.Interface;
	using GALDELIO.CAAManager.Core;
	using GALDELIO.CdrImg.Core.Interface;
	using GALDELIO.CdrImg.Core;
	using GALDELIO.Processing.Base.Interface;
	using GALDELIO.Processing.Base;
	using GALDELIO.Functions.Common;
	using GALDELIO.Vision.Common;

	using GALDELIO.Machines.Pritalio.Machine;
	using GALDELIO.Machines.Pritalio.Calibration;
	using GALDELIO.Machines.Pritalio.Common;
	using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
	using GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting;
	/// <summary>
	/// Dispenser implementation with temperature sensor support.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Dispenser_SMCU4 : Dispenser_Common
	{
		//---

		private DateTime m_LastTimeTemperatureCheck;

		//---

		private double m_LastMeasuredTemperature;

		
		/// <summary>
		/// Id of the machine parameter that CheckTemperatureSensorState reads when a forced
		/// temperature read fails. It is set once in the static constructor.
		/// </summary>
		static protected int ReadTemperatureSensorConnectedId;

		//-----

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public Dispenser_SMCU4(PritalioController thePritalio) : base(thePritalio)
		{
			// -100 is below the -10 threshold in getDispenserTemperature, so it marks that no
			// valid reading exists yet, and non-forced reads retry after ten seconds.
			m_LastMeasuredTemperature = -100;

			// A time long past, so the first non-forced temperature request is older than both
			// cache windows and goes to the machine.
			m_LastTimeTemperatureCheck = new DateTime(2010, 01, 01);
		}
		//---

		/// <summary>
		/// Performs an actual dispense.
		/// </summary>
		/// <param name="theDispenseTime_ms">Time for dispense operation.</param>
		/// <param name="theDispenseStopTime_ms">Time for needle-up delay.</param>
		/// <returns>Result</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		protected override Result executeDispense(double theDispenseTime_ms, double theDispenseStopTime_ms)
		{
			// Make sure protective cover is closed
			Result res = m_Pritalio.Cover.IsOperatonAllowed(false);
			
			// Any result other than Ok from the cover check aborts before anything is sent to the
			// machine.
			if (res != Result.Ok)
			{
				return res;
			}

			// Vacuum cleaner in 
			if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
			{
				m_Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.Short);
			}
			// start dispensing operation
			string theFrame = string.Format ("!DP{0},{1};", theDispenseTime_ms.ToString (PritalioController.FormatProvider), Math.Max (0, theDispenseStopTime_ms).ToString (PritalioController.FormatProvider));
			
			m_Pritalio.Transactions.SetTransactionIdInMotionIO();
			// The frame carries the dispense time and the stop time, with the stop time clamped at
			// zero. For example, 150 and -5 give "!DP150,0;" when the format provider writes plain
			// digits.
			int PutScriptResult = m_Pritalio.MotionIO.PutScriptCommand(theFrame);

			// A non-zero motion IO return code is translated into a Result and returned without
			// waiting or logging.
			if (PutScriptResult != 0)
			{
				return MotionIOConstants.ConvertMotionIOReturnValue(PutScriptResult);
			}

			// Wait until dispensing operation

			//---

			if (m_Pritalio.ProcessingMode == ProcessingMode.Normal )
			{
				// Only Normal processing mode waits here for the machine to finish. Other modes go
				// straight on to logging and return Ok.
				res = m_Pritalio.SynchronizeMachine();

				if (res != Result.Ok)
				{
					return res;
				}
			}

			if (m_Pritalio.PritalioSettings.DispenserLogging)
			{
				double theTemp = 0;
				// Goes through the cached path, so it may not touch the machine. The log below
				// records the cached time and temperature fields, not theTemp.
				GetDispenserTemperature (out theTemp);
				Point3D thePt = null;
				m_Pritalio.Head.GetHeadPosition (CurrentPosition.Expected, out thePt);
				// -9999,-9999 stands in the log when GetHeadPosition leaves thePt null.
				Point2D aPos = new Point2D(-9999, -9999);
				if (thePt != null)
				{
					aPos.X = thePt.X;
					aPos.Y = thePt.Y;
				}
				// Logs the dispense time from the settings, not theDispenseTime_ms.
				log (m_LastTimeTemperatureCheck, aPos, m_LastMeasuredTemperature, m_Pritalio.PritalioSettings.DispenseTime_ms);
			}

			return Result.Ok;
		}

		//-----

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public override Result GetDispenserTemperature(out double theTemp_Celsius)
		{
			// The public path never forces a read, so the cache windows below apply.
			return getDispenserTemperature (false, out theTemp_Celsius);
		}
		//-----

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		private Result getDispenserTemperature(bool theForceRead, out double theTemp_Celsius)
		{
			Result resValue = Result.SerialCommunicationError;
				
			// The finally assigns the cached temperature to theTemp_Celsius on every exit,
			// including the early cached returns; an exception from the read still propagates.
			try
			{
				if (!theForceRead)
				{
					// A valid cached reading (-10 or above) is reused for 60 seconds. For example,
					// a value read at 12:00:00 is returned unchanged, with Ok, at 12:00:45.
					if (m_LastMeasuredTemperature >= -10)
					{
						DateTime nowCheck = DateTime.Now;

						TimeSpan span = nowCheck.Subtract(m_LastTimeTemperatureCheck);
						if (Math.Abs (span.TotalSeconds) < 60)		// take new reading only after one minute
						{
							resValue = Result.Ok;
							return resValue;
						}
					}

					// Without a valid reading, including the -100 marker, the machine is asked
					// again after only ten seconds.
					if (m_LastMeasuredTemperature < -10)
					{
						DateTime nowCheck = DateTime.Now;

						TimeSpan span = nowCheck.Subtract(m_LastTimeTemperatureCheck);
						if (Math.Abs (span.TotalSeconds) < 10)		// without a valid reading retry after ten seconds
						{
							resValue = Result.Ok;
							return resValue;
						}
					}
				}
				
				double theTempValue = 0;
				// Reads the current dispenser temperature from the machine through the lifetime
				// counter.
				resValue = m_Pritalio.LifeTimeCounter.ReadTemperatureFromMachine(Temperatures.DispenserCurrent, out theTempValue);
				if (resValue != Result.Ok)
				{
					// This result is turned into Ok with the -100 marker, so callers see success
					// and CheckTemperatureSensorState reports the sensor as not mounted.
					if (resValue == Result.DispensingValidationFailed)
					{
						// Machine does not have temperature sensor
						m_LastTimeTemperatureCheck = DateTime.Now.AddDays (2);
						m_LastMeasuredTemperature = -100;
						resValue = Result.Ok;
						return resValue;
					}
					// Other failures leave the cached value and time untouched, so the out value
					// is the previous reading.
					return resValue;
				}
				
				// Only a successful read updates the value and its timestamp, and it updates both
				// together.
				m_LastMeasuredTemperature = theTempValue;

				// refresh
				m_LastTimeTemperatureCheck = DateTime.Now;

				resValue = Result.Ok;
			}
			finally
			{
				theTemp_Celsius = m_LastMeasuredTemperature;
			}
			return resValue;
		}
		//---

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public override Result CheckTemperatureSensorState(out bool isMounted)
		{
			// Stays false on every failure path below.
			isMounted = false;

			double theTemp = 0;
			// A forced read skips both cache windows, so the state reflects the machine right now.
			Result theMachineResult = getDispenserTemperature (true, out theTemp);

			if (theMachineResult == Result.Ok)
			{
				// Any reading of 0.1 or less, including the -100 marker, counts as no sensor; for
				// example, 23.5 reports mounted.
				isMounted = theTemp > 0.1;	// Temperature unsupported machines are -100
				return theMachineResult;	// no need to read parameter here
			}
			
			string theValueString;
			// Fallback when the forced read fails: the machine parameter decides, and any non-zero
			// integer means mounted.
			Result toResetRes = m_Pritalio.ReadMachineParameterValue (ReadTemperatureSensorConnectedId, out theValueString);
			if (toResetRes == Result.Ok && !string.IsNullOrEmpty(theValueString))
			{
				int outValue;
				bool success = int.TryParse (theValueString, out outValue);
				if (!success)
				{
					// Text that is not an integer returns this result with isMounted still false.
					return Result.SwitchFromCommandLine;
				}
				if (outValue != 0)
					isMounted = true;
				return Result.Ok;
			}
			// Ok with a null or empty value string is reported as
			// FirmwareDoesNotSupportParameters.
			if (toResetRes == Result.Ok)
			{
				return Result.FirmwareDoesNotSupportParameters;
			}
			// Other parameter read failures are passed through unchanged.
			return toResetRes;
		}


		//---------------------------------------

		private double PenUpHeight_mm
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

			get
			{
				double theCurrPenUpHeight_mm = SurfaceHeightRaw_mm;
				
				// -1 means the height is unavailable when either the surface height or the needle
				// distance is not positive. CalcPenHeights maps it to NoSurfaceHeightAvailable.
				if (theCurrPenUpHeight_mm <= 0 || m_Pritalio.PritalioSettings.DispenserSettings.NeedleDistanceToMaterial_mm <= 0)
				{
					return -1;
				}

				theCurrPenUpHeight_mm -= m_Pritalio.PritalioSettings.DispenserSettings.NeedleDistanceToMaterial_mm;
				
				theCurrPenUpHeight_mm -= Math.Max (0, m_Pritalio.PritalioSettings.DispenserSettings.PenDownHub_mm);

				// Surface minus needle distance minus a non-negative pen-down hub, floored at 0.
				// For example, surface 20, needle distance 1.5 and hub 3 give 15.5.
				return Math.Max (0, theCurrPenUpHeight_mm);
			}
		}

		//---------------------------------------

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public override Result CalcPenHeights(out double thePenUpHeight_mm, out double thePenDownHeight_mm)
		{
			StringBuilder theOffsetLog = new StringBuilder();

			thePenUpHeight_mm = PenUpHeight_mm;
			// Pen-down stays -1 on every early failure return.
			thePenDownHeight_mm = -1;
			if (thePenUpHeight_mm < 0)
			{
				return Result.NoSurfaceHeightAvailable;
			}

			double theTopoCorrectionC_mm = 0;
			Point2D thePosAbsolute_mm;
			// A null transformation means no topography is defined for the current dispenser
			// position, and the correction stays 0.
			CAATransformationBuilder currentTransformation = GetTopographyForCurrentPosition(HeadTypes.Dispenser, out thePosAbsolute_mm);
			if (currentTransformation != null)
			{
				// If a transformation exists but there is no position, or applying it fails, the
				// method returns SwitchFromCommandLine with pen-down still -1.
				if (thePosAbsolute_mm == null)
					return Result.SwitchFromCommandLine;
				bool theOk = Dispenser.ApplyTopography(ref theTopoCorrectionC_mm, thePosAbsolute_mm, currentTransformation);
				if (!theOk)
					return Result.SwitchFromCommandLine;
	
				theOffsetLog.AppendFormat("Topography correction: {0};", theTopoCorrectionC_mm);
			}
			else
				theOffsetLog.Append ("Topography undefined;");

			thePenDownHeight_mm = thePenUpHeight_mm + m_Pritalio.PritalioSettings.DispenserSettings.PenDownHub_mm;
			// A negative correction lowers pen-up, and pen-down follows it. A positive correction
			// raises only pen-down. For example, pen-up 15.5 with hub 3 and correction -0.2 gives
			// 15.3 and 18.3, while +0.2 gives 15.5 and 18.7.
			if (theTopoCorrectionC_mm < 0)
			{
				thePenUpHeight_mm += theTopoCorrectionC_mm;
				thePenDownHeight_mm = thePenUpHeight_mm + m_Pritalio.PritalioSettings.DispenserSettings.PenDownHub_mm;

				theOffsetLog.AppendFormat("PenUpHeightC {0};", thePenUpHeight_mm);
			}
			else
			{
				thePenDownHeight_mm += theTopoCorrectionC_mm;
				theOffsetLog.AppendFormat("PenUpHeight {0};", thePenUpHeight_mm);
			}

			theOffsetLog.AppendFormat("PenDownHeight {0};", thePenDownHeight_mm);

			theOffsetLog.AppendFormat("PenDownHub {0};", m_Pritalio.PritalioSettings.DispenserSettings.PenDownHub_mm);

			theOffsetLog.AppendFormat("SurfaceHeight_mm {0};", m_Pritalio.PritalioSettings.SurfaceHeight_mm);
			theOffsetLog.AppendFormat("DispenseNeedleDistanceToMaterial_mm {0};", m_Pritalio.PritalioSettings.DispenserSettings.NeedleDistanceToMaterial_mm);

			// Refining phase

			if (!m_Pritalio.PritalioSettings.DispenserSettings.OffsetZ_mmSpecified)
				theOffsetLog.Append ("DispenserOffsetZ_mm not defined;");
			else
				theOffsetLog.AppendFormat("DispenserOffsetZ_mm {0};", m_Pritalio.PritalioSettings.DispenserSettings.OffsetZ_mm);

			return Result.Ok;
		}

		//---------------------------------------
		//---------------------------------------

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		public override Result CheckDispenseShotSize(out double theShotSize_mm, ref List<double> theMeasuredResults_mm)
		{
			// The caller's list is replaced on every path, so its old contents never survive, even
			// on failure.
			theMeasuredResults_mm = new List<double>();
			// dry dispensing only!
			if (!IsInDispenseMode)
			{
				// Each failure path returns -1 as the shot size.
				theShotSize_mm = -1;
				return Result.DispenserProtectedByCover;
			}

			List<Point2D> aShotPoints = fillPointList (m_Pritalio.PritalioSettings.DispenserSettings.NumberOfPointsForSizeMeasurement);
			// A configured point count that yields no points is reported as
			// NoSurfaceHeightAvailable.
			if (aShotPoints.Count < 1)
			{
				theShotSize_mm = -1;
				return Result.NoSurfaceHeightAvailable;
			}

			// All points are dispensed before any is measured; a failure here skips measuring.
			Result theDispRes = dispenseInSizeMeasurementArea(aShotPoints, null);

			if (theDispRes != Result.Ok)
			{
				theShotSize_mm = -1;
				return theDispRes;
			}
			
			// measureSizes fills theMeasuredResults_mm and returns the average.
			return measureSizes(theMeasuredResults_mm, aShotPoints, out theShotSize_mm);
		}

		//---
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		private Result measureSizes (List<double> theMeasuredResults_mm, List<Point2D> aShotPoints_mm, out double theShotSize_mm)
		{
			// With three or more points, the first two shots are not measured. For example, 5
			// points measure indices 2, 3 and 4 and add three entries, while 2 points measure
			// both.
			int startMeasure = 2;
			if (aShotPoints_mm.Count < 3)
				startMeasure = 0;

			// The camera is set up for circle finding and refocused once, before it moves over the
			// shots.
			m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.FiducialSearch);
			m_Pritalio.Camera.InitFindCirclesParams();

			Result theRefocusRes = m_Pritalio.Camera.MoveToFocusHeight();
			if (theRefocusRes != Result.Ok)
			{
				theShotSize_mm = -1;
				return theRefocusRes;
			}

			//---

			int aMeasuredShotIndex = startMeasure;
			for (; aMeasuredShotIndex < aShotPoints_mm.Count; ++aMeasuredShotIndex)
			{
				// Any move failure aborts with -1, and entries already measured stay in the list.
				Result theMoveRes = m_Pritalio.Movement.MoveAbs (aShotPoints_mm[aMeasuredShotIndex]);
				if (theMoveRes != Result.Ok)
				{
					theShotSize_mm = -1;
					return theMoveRes;
				}
				double theTemp_mm = 0;
				Point2D theTempPos_mm = new Point2D();
				Result aCenterResult = m_Pritalio.Camera.FindAndReturnBestCircle (ref theTemp_mm, ref theTempPos_mm);

				// DispenserInsideCheckFailed on one shot is tolerated and recorded as -1. Any
				// other non-Ok result aborts the whole measurement.
				if (aCenterResult != Result.Ok && aCenterResult != Result.DispenserInsideCheckFailed)
				{
					theShotSize_mm = -1;
					return aCenterResult;
				}

				if (aCenterResult == Result.Ok)
					theMeasuredResults_mm.Add(theTemp_mm);
				else
					theMeasuredResults_mm.Add(-1);
			}

			//---
			//---

			int aNumberOfMeasures = 0;
			theShotSize_mm = 0;

			// Averages only the non-negative entries. For example, [0.8, -1, 1.0] gives 0.9.
			foreach (double theDouble_mm in theMeasuredResults_mm)
			{
				if (theDouble_mm >= 0)
				{
					++aNumberOfMeasures;
					theShotSize_mm += theDouble_mm;
				}
			}

			// If no shot was found at all, the method returns DispenserInsideCheckFailed with -1.
			if (aNumberOfMeasures < 1)
			{
				theShotSize_mm = -1;
				return Result.DispenserInsideCheckFailed;
			}

			theShotSize_mm /= aNumberOfMeasures;

			return Result.Ok;
		}

		//-----

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override Result MeasureOffsetXY(EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate)
		{
			// Saved so the finally can write it back after the temporary dispense time below. Only
			// a positive saved value is restored.
			double theDispenseTime_ms = m_Pritalio.PritalioSettings.DispenseTime_ms;
			try
			{
				//---

				// Vacuum cleaner in 
				if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
				{
					m_Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.Short);
				}

				m_Pritalio.Head.SetActiveHead(HeadTypes.Dispenser, false);

				//---

				double anImageWidth_mm = 0;
				double anImageHeight_mm = 0;
				m_Pritalio.Camera.ImageSettings.GetCameraImageSize(ref anImageWidth_mm, ref anImageHeight_mm);
				// Each image side is clamped to 5–40 mm. For example, 3 × 60 becomes 5 × 40.
				anImageWidth_mm = Math.Max(5, Math.Min (anImageWidth_mm, 40));
				anImageHeight_mm = Math.Max(5, Math.Min (anImageHeight_mm, 40));

				// The step on each axis is the larger of the configured step and the clamped image
				// size. For example, steps (4, 4) with an image of (8, 6) give (8, 6).
				Point2D theArrayStep_mm = new Point2D(Math.Max(m_Pritalio.PritalioSettings.DispenserSettings.MeasurementSizeSteps_mm.X, anImageWidth_mm), Math.Max(m_Pritalio.PritalioSettings.DispenserSettings.MeasurementSizeSteps_mm.Y, anImageHeight_mm));

				//---
				
				Point2D aNewDispenserOffsetPos_mm = m_Pritalio.PritalioSettings.DispenserSettings.LastSizeMeasurementPoint_mm + new Point2D (theArrayStep_mm.X, 0);

				// The new point is one X step past the last measurement point. Y also advances one
				// step when the last point lies more than 0.005 above the area's YMin.
				if (aNewDispenserOffsetPos_mm.Y > m_Pritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.YMin + 0.005)
					aNewDispenserOffsetPos_mm.Y += theArrayStep_mm.Y;

				//---

				Dispenser_Common.movePointIntoArea(aNewDispenserOffsetPos_mm, m_Pritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm, theArrayStep_mm);

				// The head moves before the dispense-mode check below, so it may already have
				// moved when DispenserProtectedByCover is returned.
				Result aMoveResult = m_Pritalio.Head.MoveAbs(aNewDispenserOffsetPos_mm);

				if (aMoveResult != Result.Ok)
					return aMoveResult;

				//---

				if (m_Pritalio.PritalioSettings.DispenseTime_ms <= 0.001)
				{
					// A dispense time of zero or less is replaced by 200 ms for the teaching run.
					// Otherwise a positive OffsetTeachingTime_ms is used when set.
					m_Pritalio.PritalioSettings.DispenseTime_ms = 200;
				}
				else
				{
					if (m_Pritalio.PritalioSettings.DispenserSettings.OffsetTeachingTime_ms > 0)
						m_Pritalio.PritalioSettings.DispenseTime_ms = m_Pritalio.PritalioSettings.DispenserSettings.OffsetTeachingTime_ms;
				}
				//---

				// start dotter process
				TeachCameraSettingsController theTeachCameraSettingsController = new TeachCameraSettingsController(m_Pritalio);
				theTeachCameraSettingsController.Parameters.IsAutomaticMode = true;
				theTeachCameraSettingsController.ManualCenteringDelegate = theManualCenteringDelegate;

				//---

				if (!IsInDispenseMode)
					return Result.DispenserProtectedByCover;

				//---

				Point2D.DeepCopyValues(aNewDispenserOffsetPos_mm, m_Pritalio.PritalioSettings.DispenserSettings.LastSizeMeasurementPoint_mm);
				theTeachCameraSettingsController.StartStep(m_Pritalio.InvokableForm, SetUpControllerMode.Advanced); 

				// A null offset leaves CurrentOffsetXY_mm unchanged and returns
				// DispenserInsideCheckFailed.
				if (theTeachCameraSettingsController.Parameters.DispenserOffset_mm != null)
				{
					Point2D.DeepCopyValues(theTeachCameraSettingsController.Parameters.DispenserOffset_mm, m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm);
					return Result.Ok;
				}
				else
					return Result.DispenserInsideCheckFailed;
			}
			finally
			{
				// Restores the saved dispense time on every exit, including early returns and
				// exceptions.
				if (theDispenseTime_ms > 0)
					m_Pritalio.PritalioSettings.DispenseTime_ms = theDispenseTime_ms;
			}
		}

		//-----

		/// <summary>
		/// Checks whether the temperature sensor is reported as mounted; if so the operation is needed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void  checkExchangeStillNeeded(out bool isOperationNeeded)
		{
			isOperationNeeded = false;

			// Checks if the temperature sensor is mounted
			bool theSensorMounted;
			Result toResetRes = this.CheckTemperatureSensorState (out theSensorMounted);
			// The first check counts as one. Checks repeat 200 ms apart while they return Ok and
			// report mounted, up to five in all, so the operation is needed only if the last check
			// succeeds and reports mounted.
			int aRepeatMeasureCounter = 1;
			// measure up to five times
			while ((toResetRes == Result.Ok) && theSensorMounted && aRepeatMeasureCounter < 5)
			{
				Thread.Sleep(200);
				// Pumps the Windows message queue during the wait, so the UI keeps handling
				// messages between checks.
				Application.DoEvents();
				toResetRes = this.CheckTemperatureSensorState (out theSensorMounted);
				++aRepeatMeasureCounter;
			}
			if (toResetRes == Result.Ok)
			{
				if(theSensorMounted)
				{
					isOperationNeeded = true;
				}
			}
		}

		//---------

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

		static Dispenser_SMCU4()
		{
			ReadTemperatureSensorConnectedId = 63;
		}

		//---

		public override bool SupportsTemperatureSensor
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

			get
			{
				// This variant always reports temperature sensor support, whether or not a sensor
				// is mounted. The actual state comes from CheckTemperatureSensorState.
				return true;
			}
		}
	}
}
