using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CAAManager;
using GALDELIO.Core.ToolLibrary;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing {
    
	/// <summary>	Dispenser </summary>
	[ComVisible(false)]
	public  abstract class Dispenser {
		/// <summary>	
		/// The assigned Pritalio controller object
		/// </summary>
		protected PritalioController m_Pritalio;

		/// <summary>	The active dispense tool. 
		/// </summary>
		protected ToolInstance m_ActiveDispenseTool;

		/// <summary>	filename for logging </summary>
		private string m_LogFileName;

		/// <summary>
		/// Null until a caller sets it; positions inside the service area then have no topography
		/// and get an offset of zero.
		/// </summary>
		private CAATransformationBuilder m_Topography_ServiceArea;

		/// <summary>	Constructor </summary>
		/// <param name="thePritalio">	  The pritalio.</param>
		protected Dispenser(PritalioController thePritalio) {
			m_Pritalio = thePritalio;
			m_ActiveDispenseTool = null;

			m_LogFileName = string.Empty;
			m_Topography_ServiceArea = null;
		}

		/// <summary>	Dispenses at the current chuck position </summary>
		public abstract Result  Dispense();
		/// <summary>	Sets the active dispensing tool </summary>
		/// <param name="theDispenseTool">	  The dispense tool.</param>
		public abstract Result SetActiveDispenseTool(ToolInstance theDispenseTool);

        /// <summary>	Changes the active dispensing tool </summary>
        /// <param name="theDispenseTool">	  The dispense tool.</param>
        /// <remarks>In contrast to the current documentation, the CAA tool and the dispensing tool are handled simultaniously. It's not nessesary to tell the dispenserr a new tool. Perhaps it is usefull for logging, therefore the parameter. This Method is for exchanging dispensers.</remarks>
        public abstract Result ExchangeDispenseTool(ToolInstance theDispenseTool);

		/// <summary>	Query if this object is in dispense mode </summary>
		public abstract bool IsInDispenseMode { get; }

		/// <summary>	Gets the dispenser temperature </summary>
		/// <param name="theTemp_Celsius">	  [in,out] The temporary celsius.</param>
		public  abstract Result GetDispenserTemperature(out double theTemp_Celsius);

		/// <summary>	Executes the set pen state operation </summary>
		/// <param name="theState">	  The state.</param>
		public  abstract Result ExecuteSetPenState(PenState theState);

		/// <summary>	Dispenser is mounted </summary>
		public abstract Result DispenserMounted();

		/// <summary>	Removes the dispenser </summary>
		public abstract Result DispenserRemoved();

		/// <summary>	Cleans the dispenser </summary>
		public abstract Result CleanDispenser();

		/// <summary>	Clean with one shot </summary>
		public abstract Result CleanWithOneShot();

		/// <summary>	Checks a temperature sensor state </summary>
		/// <param name="isMounted">	  [in,out] If non-null, true if mounted.</param>
		public abstract Result CheckTemperatureSensorState(out bool isMounted);

		/// <summary>	Gets or sets a value indicating whether this object is dispenser mounted. </summary>
		/// <value>	true if this object is dispenser mounted, false if not. </value>
		public abstract bool IsDispenserMounted { get; set; }

		/// <summary>	Check dispense shot size </summary>
		/// <param name="theShotSize_mm">			 [in,out] Size of the shot in mm.</param>
		/// <param name="theMeasuredResults_mm">	 [in,out] If non-null, the measured results in mm.</param>
		public abstract Result CheckDispenseShotSize(out double theShotSize_mm, ref List<double> theMeasuredResults_mm);

		/// <summary>	Cleans the needles and measure the XY-offset of the dispenser </summary>
		public abstract Result CleanAndMeasureOffsetXY(EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate);

		/// <summary>	calculate the heights for pens up/down </summary>
		/// <param name="thePenUpHeight_mm">	  [in,out] Height of the pen up.</param>
		/// <param name="thePenDownHeight_mm">	  [in,out] Height of the pen down.</param>
		public abstract Result CalcPenHeights(out double thePenUpHeight_mm, out double thePenDownHeight_mm);

		/// <summary>	Measures the XY offset of the dispenser </summary>
		public abstract Result MeasureOffsetXY(EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate);

		/// <summary>	Gets the RAW surface height [mm] </summary>
		/// <returns>	The RAW surface height in [mm] </returns>
		public abstract double SurfaceHeightRaw_mm { get; }

		/// <summary>	Checks if the dispenser supports the temperature sensor </summary>
		public abstract bool SupportsTemperatureSensor {get;}

		public abstract Result RemoveDispenserParts();

		/// <summary>	Gets or sets the assigned Pritalio controller </summary>
		/// <value>	The assigned Pritalio controller </value>
		public PritalioController Pritalio { get { return m_Pritalio; } set { m_Pritalio = value; } }

		/// <summary>	Gets the active dispense tool. </summary>
		/// <value>	The active dispense tool. </value>
		public ToolInstance ActiveDispenseTool { get { return m_ActiveDispenseTool; } }

		/// <summary>	Moves the dispenser to the current head position </summary>
		/// <returns>	Result </returns>
		public Result MoveDispenserToCurrentHeadPosition() {
			// Only X and Y of the current head position are used; Z is ignored for this move.
			return MoveDispenserToPosition(new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y));
		}

		/// <summary>	Moves the head to the current dispenser position </summary>
		/// <returns>	Result </returns>
		public Result MoveHeadToCurrentDispenserPosition() {
			// Without a valid XY offset the coordinate conversion would return the -9999 marker,
			// so the method stops here instead of moving.
			if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || !m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mmValid) {
				return Result.ERR_PARAMETER;
			}
			Point2D dispenserPosition = m_Pritalio.Movement.GetExpectedPosition();
			// Adds the offset. For example, an expected position of (100, 50) with an offset of
			// (2, -1) gives a move to (102, 49).
			dispenserPosition = DispenserToMachineCoordinate(dispenserPosition);
			return m_Pritalio.Movement.MoveAbs(dispenserPosition);
		}

		/// <summary>	Moves the dispenser to position. This is a movement in absolute machine 
		///				space coordinates with the dispenser head. </summary>
		/// <returns>	Result </returns>
		/// <param name="thePosition_mm">	  position in mm</param>
		public Result MoveDispenserToPosition(Point2D thePosition_mm) {
			if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || !m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mmValid) {
				return Result.ERR_PARAMETER;
			}
			// Subtracts the offset, the reverse of MoveHeadToCurrentDispenserPosition. For
			// example, a target of (100, 50) with an offset of (2, -1) moves the axes to (98, 51).
			Point2D machineSpacePos = MachineToDispenserCoordinate(thePosition_mm);
			return m_Pritalio.Movement.MoveAbs(machineSpacePos);
		}

		/// <summary>	Converts from machine coordinates to dispenser 
		///				coordinates.		</summary>
		/// <param name="theMachineCoordinate_mm">	  position in mm.</param>
		/// <returns>	Dispenser coordinate position in mm </returns>
		public Point2D MachineToDispenserCoordinate(Point2D theMachineCoordinate_mm) {
			if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || !m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mmValid) {
				// Returns (-9999, -9999) instead of throwing; callers must check the offset
				// validity first or test for this value.
				return new Point2D(-9999, -9999);
			}
			Point2D orig = theMachineCoordinate_mm;
			Point2D dispense = m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm;
			// Machine coordinate minus offset. For example, (10, 10) minus (2, 3) gives (8, 7).
			Point2D res = orig - dispense;
			return  res;
		}

		/// <summary>	Converts from dispenser coordinates to
		///				machine coordinates.	</summary>
		/// <param name="theDispenserCoordinate_mm">	  position in mm.</param>
		/// <returns>	Machine coordinate position in mm </returns>
		public Point2D DispenserToMachineCoordinate(Point2D theDispenserCoordinate_mm) {
			if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || !m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mmValid) {
				return new Point2D(-9999, -9999);
			}
			Point2D orig = theDispenserCoordinate_mm;
			Point2D dispense = m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm;
			// Exact inverse of MachineToDispenserCoordinate. For example, (8, 7) plus (2, 3) gives
			// (10, 10).
			Point2D res = orig + dispense;
			return  res;
		}

		/// <summary>	Converts from dispenser coordinates to
		///				machine coordinates.	</summary>
		/// <param name="theDispenserCoordinate_mm">	  position in mm.</param>
		/// <returns>	Machine coordinate position in mm </returns>
		public Point2D GetMachineCoordinate(Point2D theDispenserCoordinate_mm) {
			// Delegates to MachineToDispenserCoordinate, so the result is the input minus the
			// offset despite the method name and summary.
			return MachineToDispenserCoordinate(theDispenserCoordinate_mm);
		}

		/// <summary>	Converts from machine coordinates to
		///				dispenser coordinates.</summary>
		/// <param name="theMainHeadPosition_mm">	  position in mm.</param>
		/// <returns>	Dispenser coordinate position in mm </returns>
		public Point2D GetDispenserCoordinate(Point2D theMainHeadPosition_mm) {
			// Delegates to DispenserToMachineCoordinate, so the result is the input plus the
			// offset despite the method name and summary.
			return DispenserToMachineCoordinate(theMainHeadPosition_mm);
		}

		/// <summary>
		/// Passing null to ExchangeDispenseTool is how this class asks the implementation to remove
		/// the tool.
		/// </summary>
		public Result RemoveTool() {
			return this.ExchangeDispenseTool(null);
		}

		protected void log(DateTime theMeasureDate, Point2D thePosition_mm, double theTemperature, double theDispenseTime) {
			// Each log line has five semicolon-separated fields; the date gives only the short
			// time, because the day is already part of the file name.
			string logString = string.Format("{0};{1};{2};{3};{4}", theMeasureDate.ToShortTimeString(), thePosition_mm.X, thePosition_mm.Y, theTemperature, theDispenseTime);
			AddLineToLog(logString);
		}

		/// <summary>	Adds the given text to the log. </summary>
		/// <param name="theLogString">	  theLogString.</param>
		internal void AddLineToLog(string theLogString) {
			// Logging settings are read on every call, so turning logging off takes effect at
			// once. m_Pritalio must not be null here.
			if (!m_Pritalio.PritalioSettings.DispenserLogging) { return; }
			try {
				// The path is built only once per instance, so a long session keeps writing to the
				// file named for the day of the first entry.
				if (string.IsNullOrEmpty(m_LogFileName)) {
					m_LogFileName = string.Empty;
					m_Pritalio.AddPathInformation(ref m_LogFileName);
					m_LogFileName += string.Format("DispenserLog\\Log_{0}.txt", PritalioUtility.GetCurrentDateTime_Short(PritalioUtility.DateTimeStringMode.Date));
					PritalioUtility.CreateDirectoryForFile(m_LogFileName);
				}
				// The file is opened, appended to and closed on each call, so nothing stays open
				// between entries.
				StreamWriter sw = File.AppendText(m_LogFileName);
				sw.WriteLine(theLogString);
				sw.Flush();
				sw.Close();
			} catch (Exception ex) {
				if (string.IsNullOrEmpty(m_LogFileName)) {
					m_LogFileName = string.Empty;
				}
				// A logging failure is shown to the user rather than thrown, so the dispensing
				// operation that called this keeps running.
				m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, ex, "Error logging to {0}.", m_LogFileName);
			}
		}

		/// <summary>	Adds the given log message if in debug mode. </summary>
		/// <param name="theMessage">	  The message.</param>
		[Conditional("DEBUG")]
		internal void AddLineToLogIfDEBUG(string theMessage) {
			// Calls to this method are removed entirely from non-DEBUG builds, arguments included.
			AddLineToLog(theMessage);
		}

		/// <summary>	Gets or sets the 'topography' determination object used when in service area instead of actual material. 
		///				<para>Service area means the area on the pritalio where the positions of camera and 
		///				dispenser locate which is on empty table, i.e. there is no material overseer.</para> 
		///				If no tilted workpiece is needed/possible this has to be set. If no tilted workpiece
		///				(surface) is defined the measurement fails! </summary>
		/// <value>	The 'topography' determination object used when in service area instead of actual material. </value>
		public CAATransformationBuilder Topography_ServiceArea { get { return m_Topography_ServiceArea; } set { m_Topography_ServiceArea = value; } }

		internal CAATransformationBuilder GetTopographyForCurrentPosition(HeadTypes theHead, out Point2D anExpectedPosition) {
			Point3D expectedPosition;
			// Reads the expected target position, not the measured one, so the offset matches the
			// place the move is heading to.
			Result res = m_Pritalio.Head.GetHeadPosition(theHead, CurrentPosition.Expected, out expectedPosition);

			// If the head position is unknown, the position is passed on as null; the service-area
			// check treats null as outside, so the head topography profile is used.
			if (expectedPosition == null || res != Result.ERR_NONE) {
				anExpectedPosition = null;
			} else {
				anExpectedPosition = new Point2D(expectedPosition.X, expectedPosition.Y);
			}

			CAATransformationBuilder topography;
			getTopographyForPosition(anExpectedPosition, out topography);
			return topography;
		}

		public Result GetTopographyOffsetForCurrentPosition(out double theOffset_mm) {
			theOffset_mm = 0;

			Point2D expectedPosition;
			CAATransformationBuilder topography = GetTopographyForCurrentPosition(HeadTypes.Dispenser, out expectedPosition);

			// Having no topography is not an error: the offset stays at zero and the call
			// succeeds.
			if(topography == null) {
				return Result.ERR_NONE;
			}

			if (expectedPosition == null) {
				return Result.ERR_PARAMETER;
			}

			if (ApplyTopography(ref theOffset_mm, expectedPosition, topography)) {
				return Result.ERR_NONE;
			} else {
				return Result.ERR_PARAMETER;
			}
		}

		/// <summary>
		/// Returns the 'topography' for the given position
		/// </summary>
		protected Result getTopographyForPosition(Point2D thePosition, out CAATransformationBuilder aReturnAlgo) {
			// The service area is checked first, so the Topography_ServiceArea object overrides
			// the head profile there, even when it is null.
			if (isInsideServiceArea(thePosition)) {
				aReturnAlgo = Topography_ServiceArea;
				return Result.ERR_NONE;
			}

			aReturnAlgo = m_Pritalio.Head.GetTopographyProfile(HeadTypes.Dispenser);

			if (aReturnAlgo != null) {
				return Result.ERR_NONE;
			}

			// Every path returns ERR_NONE; callers must test the returned object for null instead
			// of checking the Result.
			aReturnAlgo = null;
			return Result.ERR_NONE;
		}

		/// <summary>	Gets the material thickness current position in mm. </summary>
		/// <value>	The material thickness current position in mm. </value>
		public  double MaterialThicknessCurrentPosition_mm {
			get {
				// A service-area thickness of zero or less means "not set" and falls back to the
				// general material thickness.
				if (isInsideServiceArea() && m_Pritalio.PritalioSettings.DispenserSettings.ServiceAreaThickness_mm > 0) {
					return m_Pritalio.PritalioSettings.DispenserSettings.ServiceAreaThickness_mm;
				} else {
					return m_Pritalio.PritalioSettings.MaterialThickness_mm;
				}
			}
		}

        /// <summary>	Query if the current position is inside the 'service area', i.e. no workpiece (material). </summary>
        /// <returns>	true if inside service area, false if not. </returns>
        protected bool isInsideServiceArea () {
            Point3D pos;
            Result res = m_Pritalio.Head.GetHeadPosition (CurrentPosition.Expected, out pos);
            if (pos == null || res != Result.ERR_NONE) {
                return false;
            } else {
                return isInsideServiceArea (new Point2D (pos.X, pos.Y));
            }
        }

        /// <summary>	Query if position parameter is inside the 'service area', i.e. no workpiece (material). </summary>
        /// <returns>	true if inside service area, false if not. </returns>
        protected bool isInsideServiceArea(Point2D thePosition) {
            // Position, measurement area and the IsInside check must all succeed; a missing area
            // means no point counts as inside the service area.
            if (thePosition != null && m_Pritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm != null && m_Pritalio.PritalioSettings.DispenserSettings.DispenseSizeMeasurementArea_mm.IsInside(thePosition.X, thePosition.Y, 1)) {
                return true;
            }
            return false;
        }

		/// <summary>	Apply the topography using the given parameters: Calculate the z-coordinate given the x and y. </summary>
		/// <param name="aTopographyAddition">	  [in,out] the calculated z-coordinate.</param>
		/// <param name="anExpectedposition">	  Point to determine.</param>
		/// <param name="aTopography">			  The 'topography' (algorithmic) information.</param>
		/// <returns>	true if it succeeds, false if it fails. </returns>
		internal static bool ApplyTopography(ref double aTopographyAddition, Point2D anExpectedposition, CAATransformationBuilder aTopography) {
			// anExpectedposition must not be null here; all callers rely on a non-null topography
			// object too.
			double aTopograhyX = anExpectedposition.X;
			double aTopograhyY = anExpectedposition.Y;
			double aTopograhyZ = 0;
			double aDummy = 0;
			// === Apply the 'topography' information - determine value ===
			bool actTopographyValue = aTopography.Transform(ref aTopograhyX, ref aTopograhyY, ref aTopograhyZ, ref aDummy);
			// === Apply the 'topography' information - save/cause usefull action ===
			aTopographyAddition = aTopograhyZ;
			// The Z output is copied into the offset even when Transform reports failure, so
			// callers should act on the return value.
			return actTopographyValue;
		}

		/// <summary>	Retrieves the sum of the material's topography and the Z camera offset for the given 
		///				position. This is a method implemented for convinientce, such the user doesn't have to 
		///				fetch the correct 'topography' first.</summary>
		/// <param name="thePosition">	  The input point. must be relative to the machine space and the
		///				dispenser.</param>
		/// <param name="theOffset_mm">	  The offset in mm.</param>
		/// <returns>	Result</returns>
		public Result GetTopographyOffset(Point2D thePosition, out double theOffset_mm) {
			// Same steps as GetTopographyOffsetForCurrentPosition, but for a position the caller
			// gives, in dispenser-relative machine coordinates.
			theOffset_mm = 0;

			CAATransformationBuilder topography;
			getTopographyForPosition(thePosition, out topography);

			if (topography == null) {
				return Result.ERR_NONE;
			}
			if (ApplyTopography(ref theOffset_mm, thePosition, topography)) {
				return Result.ERR_NONE;
			} else {
				return Result.ERR_PARAMETER;
			}
		}
	}
}
