using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms.Design;
using GALDELIO.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts.Exceptions;
using GALDELIO.Core.UI.CommonResources;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
	/// <summary>
	/// Calibration settings
	/// </summary>
	public class PritalioSettings_Calibration
	{
		/// <summary>
		/// Outcome of CheckSpindleCalibration; only NO_ERROR lets SynchronizeCorrection load a
		/// spindle file into the controller.
		/// </summary>
		public enum CalibCheckResult {
			NO_ERROR,				// no error
			PARAMETER_NOT_SUPPORTED,// error: wrong calibration type
			FAILURE_LOAD_CORRECTION_FILE,// something wrong: load correction file failed
			COMMAND_NOT_ENOUGH_NODES,// error: files contains too less nodes
			FIRST_POINT_WRONG,		// error: first node faulty
			TOO_MANY_CONESCUTIVE_FAULTS,//error: too many faulty nodes
			WRONG_ORDER,			// error: calibration nodes not in order
			FAILURE_WRITING,		// error: impossible to write calibration file
			MIN_VALUE_TOO_BIG,		// error: inconsistent calibration
			MAX_VALUE_TOO_LOW		// error: inconsistent calibration
		}

		/// <summary>
		/// A node whose correction differs from its own position by more than this many millimetres
		/// counts as faulty and gets repaired by interpolation.
		/// </summary>
		private const double MaxAllowedDeviation_mm = 100.0;
		protected bool m_UseAdjustedCorrection = false;
		private bool m_DebugAdjustCalibration = false;
		protected String m_FileName_AdjustedCorrection;
		private bool m_UseSpindleCalibrationX;
		private String m_FileName_SpindleX;
		private bool m_UseSpindleCalibrationY;
		private String m_FileName_SpindleY;

		#region Constructor / ToString / DeepCopy

        /// <summary>
        /// Constructor.
        /// </summary>
		public PritalioSettings_Calibration()
		{
			m_UseSpindleCalibrationX = false;
			m_UseSpindleCalibrationY = false;
			m_FileName_SpindleX = String.Empty;
			m_FileName_SpindleY = String.Empty;
			m_UseAdjustedCorrection = false;
			m_FileName_AdjustedCorrection = String.Empty;
			m_DebugAdjustCalibration = false;
		}

		/// <summary>
		/// Returns the string value for the calibration settings.
		/// </summary>
		/// <returns>The "Calibration Settings" string.</returns>
		/// <seealso cref="Object.ToString"/>
		public override String ToString ()
		{
			return "Calibration Settings";
		}

        /// <summary>
        /// Copies the settings from a (completely) initialized input object to an existing output object.
        /// </summary>
        /// <param name="theInput">The input object.</param>
        /// <param name="theOutput">The output object.</param>
        /// <seealso cref="SettingsManager.DeepCopy(Object,ref Object)"/>
        public static void DeepCopy(PritalioSettings_Calibration theInput, ref PritalioSettings_Calibration theOutput)
        {
			// A null input yields a null output, so the caller's reference is cleared rather than
			// left holding old values.
			if (theInput == null) 
			{
				theOutput = null;
				return;
			}
			if (theOutput == null)
			{
				// Only when no target exists is a new one allocated; otherwise the caller's
				// instance is overwritten field by field.
				theOutput = new PritalioSettings_Calibration();
			}
			theOutput.m_FileName_SpindleX = theInput.m_FileName_SpindleX;
			theOutput.m_FileName_SpindleY = theInput.m_FileName_SpindleY;
			theOutput.m_UseSpindleCalibrationX = theInput.m_UseSpindleCalibrationX;
			theOutput.m_UseSpindleCalibrationY = theInput.m_UseSpindleCalibrationY;
			theOutput.m_UseAdjustedCorrection = theInput.m_UseAdjustedCorrection;
			theOutput.m_FileName_AdjustedCorrection = theInput.m_FileName_AdjustedCorrection;
			theOutput.m_DebugAdjustCalibration = theInput.m_DebugAdjustCalibration;
        }
        #endregion	// Constructor / ToString / DeepCopy

		#region Utilities

        /// <summary>
        /// Applies calibration settings
        /// </summary>
        /// <returns>GALDELIO.Core.Client.IContracts.Enumerations.Result</returns>
		public static Result SynchronizeCorrection(Machine.PritalioController thePritalio, Settings theSettings, bool isForceReload)
		{
			if (theSettings.Calibration.UseSpindleCalibrationX && !String.IsNullOrEmpty(theSettings.Calibration.FileName_SpindleX))
			{
				String aFileName = theSettings.Calibration.FileName_SpindleX;
				// The stored name is completed with path information before it is checked, so the
				// check and the controller both use the same resolved file.
				thePritalio.AddPathInformation(ref aFileName);
				// The check may rewrite the file with repaired nodes, so it must run before the
				// controller loads it.
				CalibCheckResult aResult = CheckSpindleCalibration(CAAFileType.CAA_COMP_SPINDLE_X, aFileName, theSettings.SoftFrame_mm.XMin, theSettings.SoftFrame_mm.XMax);
				if (aResult != CalibCheckResult.NO_ERROR)
				{
					thePritalio.EventsAndMessages.ShowError (thePritalio.InvokableForm, 
						String.Format(TranslationController.tr("MSG_SPINDLE_CALIB_X_FAULTY_{0}_", theSettings.Calibration), aResult));
					return Result.FAILURE_CALIBRATION_LOAD_FAILED;
				}
				int aRetVal = thePritalio.MotionIO.SetSpindleCorrectionFile(0, aFileName);
				if (aRetVal < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue (aRetVal);
				}
				aRetVal = thePritalio.MotionIO.SetEnableSpindleCorrection (0, 1);
				if (aRetVal < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue (aRetVal);
				}
			}
			else
			{
				// With calibration off or no file name set, correction is explicitly disabled so
				// an earlier enabled state does not linger.
				int aRetVal = thePritalio.MotionIO.SetEnableSpindleCorrection (0, 0);
				if (aRetVal < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue (aRetVal);
				}
			}

			if (theSettings.Calibration.UseSpindleCalibrationY && !String.IsNullOrEmpty(theSettings.Calibration.FileName_SpindleY))
			{
				String aFileName = theSettings.Calibration.FileName_SpindleY;
				thePritalio.AddPathInformation(ref aFileName);
				CalibCheckResult aResult = CheckSpindleCalibration(CAAFileType.CAA_COMP_SPINDLE_Y, aFileName, theSettings.SoftFrame_mm.YMin, theSettings.SoftFrame_mm.YMax);
				if (aResult != CalibCheckResult.NO_ERROR)
				{
					thePritalio.EventsAndMessages.ShowError (thePritalio.InvokableForm, 
						String.Format(TranslationController.tr("MSG_SPINDLE_CALIB_X_FAULTY_{0}_", theSettings.Calibration), aResult));
					return Result.FAILURE_CALIBRATION_LOAD_FAILED;
				}
				int aRetVal = thePritalio.MotionIO.SetSpindleCorrectionFile(1, aFileName);
				if (aRetVal < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue (aRetVal);
				}
				aRetVal = thePritalio.MotionIO.SetEnableSpindleCorrection (1, 1);
				if (aRetVal < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue(aRetVal);
				}
			}
			else
			{
				int aRetVal = thePritalio.MotionIO.SetEnableSpindleCorrection (1, 0);
				if (aRetVal < 0)
				{
					return MotionIOConstants.ConvertMotionIOReturnValue (aRetVal);
				}
			}
			
			String aCalibrationFile = String.Empty;
			String aAdjustedCorrectionFile = String.Empty;

			if (theSettings.UseCalibrationFromFile)
			{
				if (String.IsNullOrEmpty(theSettings.CalibrationFile))
				{
					// An empty name falls back to a default file, and the settings object is
					// changed in place to record that.
					theSettings.CalibrationFile = "Calib_Result.tbl";
					theSettings.CalibrationRead = CalibrationReadState.CalibrationFromFile;
				}
				String aAdjustedCorrectionName = Path.GetFileNameWithoutExtension(theSettings.Calibration.FileName_AdjustedCorrection);
				aCalibrationFile = theSettings.CalibrationFile;
				if (theSettings.Calibration.UseAdjustedCorrection && !String.IsNullOrEmpty(aAdjustedCorrectionName))
				{
					String aCalibrationFileName = Path.GetFileNameWithoutExtension(aCalibrationFile);
					// The adjusted output must not overwrite the field calibration it is derived
					// from. Names are compared without extension and ignoring case, so "Calib.tbl"
					// and "calib.dat" collide.
					if (String.Equals(aAdjustedCorrectionName, aCalibrationFileName, StringComparison.InvariantCultureIgnoreCase))
					{
						if (thePritalio.Host == HostApplication.SetUpTool)
						{
							thePritalio.EventsAndMessages.ShowWarning(thePritalio.InvokableForm, "The output file name must not be equal to the current field calibration file name. Please change the filename.");
						}
						// On a collision the adjusted correction is switched off in the settings,
						// not just skipped for this call. The warning is shown only in the set-up
						// tool.
						aAdjustedCorrectionFile = String.Empty;					
						theSettings.Calibration.UseAdjustedCorrection = false;
					}
					else
					{
						aAdjustedCorrectionFile = theSettings.Calibration.FileName_AdjustedCorrection;
					}
				}
			}
			
			// Both names stay empty when UseCalibrationFromFile is off.
			return thePritalio.Movement.InitCorrection(aCalibrationFile, aAdjustedCorrectionFile, isForceReload);//true = Force

		}

        /// <summary>
        /// Checks spindle calibration files
        /// </summary>
        /// <param name="theFileType">theFileType</param>
        /// <param name="theFileName">theFileName</param>
        /// <param name="theRangeMin_mm">theRangeMin_mm</param>
        /// <param name="theRangeMax_mm">theRangeMax_mm</param>
        /// <returns>PritalioSettings_Calibration.CalibCheckResult</returns>
		public static CalibCheckResult CheckSpindleCalibration(CAAFileType theFileType, String theFileName, double theRangeMin_mm, double theRangeMax_mm)
		{
			if (theFileType != CAAFileType.CAA_COMP_SPINDLE_X && theFileType != CAAFileType.CAA_COMP_SPINDLE_Y)
			{
				return CalibCheckResult.PARAMETER_NOT_SUPPORTED;
			}
			CAAManagerData aData = new CAAManagerData();
			if (!CAAFileReaderWriter.LoadDataFromFile(theFileName, ref aData))
			{
				return CalibCheckResult.FAILURE_LOAD_CORRECTION_FILE;
			}
			// Interpolation needs at least two nodes.
			if (aData == null || aData.DataPointsSize < 2)
			{
				return CalibCheckResult.COMMAND_NOT_ENOUGH_NODES;	// no points read or less than 2 values
			}
			// Min and max start at the extreme double values, so after the loop they hold the
			// smallest and largest node positions for the coverage test below.
			double aMinPos = double.MaxValue;
			double aMaxPos = double.MinValue;
			int aConsectiveFaultyPosition = 0;
			Point2D aLastPoint = null;
			bool aCorrectionNeeded = false;
			List<CAADataPoint> aUnsolvedCorrections = new List<CAADataPoint>();
			foreach(CAADataPoint aDataPoint in aData.DataPoints)
			{
				// Create Point to compare with last approved value
				double aFirstPosition = aDataPoint.X_mm;
				// For X files the correction is YNew_mm. The position plus its correction must
				// stay within the allowed deviation of the position.
				double aSecondPosition = aDataPoint.X_mm + aDataPoint.YNew_mm;
				if (theFileType == CAAFileType.CAA_COMP_SPINDLE_Y)
				{
					aFirstPosition = aDataPoint.Y_mm;
					aSecondPosition = aDataPoint.Y_mm + aDataPoint.XNew_mm;
				}
				aMinPos = Math.Min(aMinPos, aFirstPosition);
				aMaxPos = Math.Max(aMaxPos, aFirstPosition);
				
				// Check that difference isn't too big
				if (Math.Abs(aFirstPosition - aSecondPosition) > MaxAllowedDeviation_mm)
				{
					// A fault before any good node cannot be interpolated, because there is no
					// left neighbour.
					if (aLastPoint == null)
					{	// first point faulty
						return CalibCheckResult.FIRST_POINT_WRONG;
					}
					// The fault counter rises by at least 10 per fault and drops by 1 per good
					// node. Two faults in a row give 20, so a third rejects the file. After one
					// fault, 10 good nodes are needed before another fault can be accepted without
					// risk.
					if (aConsectiveFaultyPosition > 10)
					{
						return CalibCheckResult.TOO_MANY_CONESCUTIVE_FAULTS;
					}
					aUnsolvedCorrections.Add(aDataPoint);
					aConsectiveFaultyPosition = Math.Max(10, aConsectiveFaultyPosition + 10);
				}
				else
				{	// okay new possition found
					aConsectiveFaultyPosition--;
					while (aUnsolvedCorrections.Count > 0)
					{
						// get missing value
						double aMisVal = aUnsolvedCorrections[0].X_mm;
						if (theFileType == CAAFileType.CAA_COMP_SPINDLE_Y)
						{
							aMisVal = aUnsolvedCorrections[0].Y_mm;
						}
						// The faulty node must lie strictly between the last good position and the
						// current one. A product of the two distances that is not negative means
						// it does not. The small tolerance also rejects a node equal to either
						// neighbour.
						if ((aLastPoint.X - aMisVal) * (aFirstPosition - aMisVal) >= -0.000001)
						{	// missing value is not between the neighbouring nodes
							return CalibCheckResult.WRONG_ORDER;
						}
						// calculated deviation
						double aWeightDiff = (1 - Math.Abs(aMisVal - aLastPoint.X) / Math.Abs(aLastPoint.X - aFirstPosition));
						double aWeightNow = 1 - aWeightDiff;
						double aDeviation = aWeightDiff * (aLastPoint.Y - aLastPoint.X) + aWeightNow * (aSecondPosition - aFirstPosition);
						// store it
						if (theFileType == CAAFileType.CAA_COMP_SPINDLE_X)
						{
							aUnsolvedCorrections[0].YNew_mm = aDeviation;
						}
						else
						{
							aUnsolvedCorrections[0].XNew_mm = aDeviation;
						}
						aCorrectionNeeded = true;
						aUnsolvedCorrections.RemoveAt(0);
					}
					// The point stores the position as X and position plus correction as Y, so Y
					// minus X gives back the correction.
					aLastPoint = new Point2D(aFirstPosition, aSecondPosition);
				}
			}
			// The nodes must reach within 15% of the range span from each end. For a range of 0 to
			// 400, the smallest node must be at most 60 and the largest at least 340.
			if (aMinPos > theRangeMin_mm + 0.15 * (theRangeMax_mm - theRangeMin_mm))
			{
				return CalibCheckResult.MIN_VALUE_TOO_BIG;
			}
			if (aMaxPos < theRangeMax_mm - 0.15 * (theRangeMax_mm - theRangeMin_mm))
			{
				return CalibCheckResult.MAX_VALUE_TOO_LOW;
			}
			// Faulty nodes after the last good node cannot be interpolated. They take the last
			// good correction unchanged.
			while (aUnsolvedCorrections.Count > 0)
			{
				if (aLastPoint == null)
				{	// first point faulty
					return CalibCheckResult.FIRST_POINT_WRONG;
				}
				// last points faulty
				if (theFileType == CAAFileType.CAA_COMP_SPINDLE_X)
				{
					aUnsolvedCorrections[0].YNew_mm = aLastPoint.Y - aLastPoint.X;
				}
				else
				{
					aUnsolvedCorrections[0].XNew_mm = aLastPoint.Y - aLastPoint.X;
				}
				aCorrectionNeeded = true;
				aUnsolvedCorrections.RemoveAt(0);
			}
			// The file is written back only when a node was changed, so valid files are never
			// rewritten.
			if (aCorrectionNeeded && !CAAFileReaderWriter.SaveDataToFile (aData, theFileType, theFileName))
			{
				return CalibCheckResult.FAILURE_WRITING;
			}

			return CalibCheckResult.NO_ERROR;
		}
		#endregion // Utilities
		
		#region Properties - Adjusted Spindle

        /// <summary>
        /// Whether the adjusted spindle correction is to be used.
        /// </summary>
        [Category("Adjusted Correction")]
		public bool UseAdjustedCorrection
        { 
			get { return m_UseAdjustedCorrection; }
            set { m_UseAdjustedCorrection = value; }
        }

        /// <summary>
        /// Whether debug mode for adjusted spindle correction is enabled
        /// </summary>
        [Category("Adjusted Correction")]
		public bool DebugAdjustCalibration
        { 
			get { return m_DebugAdjustCalibration; }
            set { m_DebugAdjustCalibration = value; }
        }

		//! \brief Checks if the DebugAdjustCalibration property shall be persisted.
        /// This method is called by a property designator at runtime.
        /// <returns><c>true</c> if the property was modified, otherwise <c>false</c>.</returns>
        public bool ShouldSerializeDebugAdjustCalibration()
        {
            return m_DebugAdjustCalibration;
        }

        /// <summary>
        /// The path and the name of the file that defines the adjusted spindle correction
        /// </summary>
        [Category("Adjusted Correction")]
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public String FileName_AdjustedCorrection
        { 
			get { return m_FileName_AdjustedCorrection; }
            set { m_FileName_AdjustedCorrection = value; }
        }

		#endregion // Properties - Adjusted Spindle

		#region Properties- Calibration SpindleX
                        
        /// <summary>
        /// Whether the X spindle calibration is to be used.
        /// </summary>
        [Category("Spindle Calibration for X-Axis")]
		public bool UseSpindleCalibrationX
        { 
			get { return m_UseSpindleCalibrationX; }
            set { m_UseSpindleCalibrationX = value; }
        }

        /// <summary>
        /// The path and the name of the file that defines the X spindle calibration.
        /// </summary>
        [Category("Spindle Calibration for X-Axis")]
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public String FileName_SpindleX
        { 
			get { return m_FileName_SpindleX; }
            set { m_FileName_SpindleX = value; }
        }
		#endregion // Properties - Calibration SpindleX
		
		#region Properties- Calibration SpindleY

        /// <summary>
        /// Whether the Y spindle calibration is to be used
        /// </summary>
        [Category("Spindle Calibration for Y-Axis")]
		public bool UseSpindleCalibrationY
        { 
			get { return m_UseSpindleCalibrationY; }
            set { m_UseSpindleCalibrationY = value; }
        }

        /// <summary>
        /// The path and the name of the file that defines the Y spindle calibration.
        /// </summary>
        [Category("Spindle Calibration for Y-Axis")]
		[Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
		public String FileName_SpindleY
        { 
			get { return m_FileName_SpindleY; }
            set { m_FileName_SpindleY = value; }
        }
		#endregion // Properties - Calibration SpindleY

	}
}
