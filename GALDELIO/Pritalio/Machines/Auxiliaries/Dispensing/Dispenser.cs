using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.CAAManager;




// *********************************************************************
// *********************************************************************
namespace GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing
{
    /// <summary>
    /// The abstract class for any kind of dispenser that could be mounted to a PritaLio.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Dispenser
    {
        /// <summary>
        /// Pointer to the controller instance.
        /// </summary>
        protected PritalioController m_Pritalio;

        /// <summary>
        /// Tool that is currently active.
        /// </summary>
        protected ToolInstance m_ActiveDispenseTool;
        /// <summary>
        /// File name for the log file.
        /// </summary>
        private string m_LogFileName;
        /// <summary>
        /// A transformation algorithm holding the topography of the material before a deep engraving.
        /// </summary>
        CAATransformationBuilder m_Topography_ServiceArea;


        /// <summary>
        /// Constructor, stores the controller and initializes the fields.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Dispenser(PritalioController thePritalio)
        {
            // The log file name starts empty so that the first log write builds the dated path.
            m_Pritalio = thePritalio;
            m_ActiveDispenseTool = null;
            m_LogFileName = string.Empty;
            m_Topography_ServiceArea = null;
        }


        /// <summary>
        /// The controller instance the dispenser belongs to.
        /// </summary>
        public PritalioController Pritalio
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_Pritalio;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                m_Pritalio = value;
            }
        }


        /// <summary>
        /// Tool that is currently active.
        /// </summary>
        public ToolInstance ActiveDispenseTool
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return m_ActiveDispenseTool;
            }
        }


        /// <summary>
        /// Move the dispenser to the current position of the MainHead in the machine coordinate system.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result MoveDispenserToCurrentHeadPosition()
        {
            // Only X and Y of the current head position are used; the Z position is not part of
            // the conversion.
            return MoveDispenserToPosition(new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y));
        }


        /// <summary>
        /// Move the MainHead to the current position of the dispenser in the machine coordinate system.
        /// </summary>
        /// <returns>OK if the position was valid, ERROR_VALUE_RANGE_EXCEEDED if the dispenser position was outside the possible Main Head movement range.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result MoveHeadToCurrentDispenserPosition()
        {
            Point2D dispPos;

            if (m_Pritalio == null ||
                m_Pritalio.PritalioSettings == null)
            {
                return Result.ERROR_CANNOT_COMPLETE;
            }

            // Without a valid calibrated offset the conversion would return the sentinel point, so
            // the move is refused instead of driving to it.
            if (m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mmValid == false)
            {
                return Result.ERROR_CANNOT_COMPLETE;
            }

            // The expected position is taken instead of the measured one, so a pending target
            // rather than the last reported position is the starting point for the conversion.
            dispPos = m_Pritalio.Movement.GetExpectedPosition();

            // Adding the offset turns the dispenser position into the head position that puts the
            // head where the dispenser was.
            dispPos = DispenserToMachineCoordinate(dispPos);

            return m_Pritalio.Movement.MoveAbs(dispPos);
        }


        /// <summary>
        /// Move the dispenser to an absolute position in the machine coordinate system.
        /// </summary>
        /// <param name="thePosition_mm">The absolute position that has to be in the valid Main Head movement range.</param>
        /// <returns>OK if the position was valid, ERROR_VALUE_RANGE_EXCEEDED if the dispenser position was outside the possible Main Head movement range.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result MoveDispenserToPosition(Point2D thePosition_mm)
        {
            Point2D targetPos;

            if (m_Pritalio == null ||
                m_Pritalio.PritalioSettings == null)
            {
                return Result.ERROR_CANNOT_COMPLETE;
            }

            if (m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mmValid == false)
            {
                return Result.ERROR_CANNOT_COMPLETE;
            }

            // The head target is the requested position minus the offset, so the dispenser, not
            // the head, ends up over thePosition_mm; this relies on the offset validity checked
            // just above.
            targetPos = MachineToDispenserCoordinate(thePosition_mm);

            return m_Pritalio.Movement.MoveAbs(targetPos);
        }


        /// <summary>
        /// Convert a coordinate fromt the machine coordinate system to the dispenser coordinate system.
        /// </summary>
        /// <param name="theMachineCoordinate_mm">Current main head position.</param>
        /// <returns>Dispenser position in the dispenser coordinate system, (-9999, -9999) if the PritaLio is not connected.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Point2D MachineToDispenserCoordinate(Point2D theMachineCoordinate_mm)
        {
            if (m_Pritalio == null ||
                m_Pritalio.PritalioSettings == null)
            {
                // The (-9999, -9999) sentinel is a normal point, so callers that do not check
                // connection and offset validity first would pass it on as a real coordinate.
                return (new Point2D(-9999.0, -9999.0));
            }

            if (m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mmValid == false)
            {
                return (new Point2D(-9999.0, -9999.0));
            }

            // Machine to dispenser subtracts the calibrated offset, e.g. machine (100, 50) with
            // offset (30, -5) gives (70, 55); DispenserToMachineCoordinate adds it back, so the
            // two are inverses only while the offset stays unchanged.
            return theMachineCoordinate_mm - m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm;
        }


        /// <summary>
        /// Convert a coordinate fromt the dispenser coordinate system to the machine coordinate system.
        /// </summary>
        /// <param name="theDispenserCoordinate_mm"> Actual dispenser position in the dispenser coordinate system.</param>
        /// <returns>Current dispenser position in the machine coordinate system, (-9999, -9999) if the PritaLio is not connected.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Point2D DispenserToMachineCoordinate(Point2D theDispenserCoordinate_mm)
        {   
            if (m_Pritalio == null ||
                m_Pritalio.PritalioSettings == null)
            {
                return (new Point2D(-9999.0, -9999.0));
            }

            if (m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mmValid == false)
            {
                return (new Point2D(-9999.0, -9999.0));
            }

            return (theDispenserCoordinate_mm + m_Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm);
        }


        /// <summary>
        /// Calculate the dispenser position by its absolut position of the tool carrier
        /// </summary>
        /// <param name="theDispenserCoordinate_mm">Position to convert.</param>
        /// <returns></returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Point2D GetMachineCoordinate(Point2D theDispenserCoordinate_mm)
        {
            // Despite its name this returns the dispenser coordinate, because it calls the
            // machine-to-dispenser conversion.
            return MachineToDispenserCoordinate(theDispenserCoordinate_mm);
        }


        /// <summary>
        /// Calculate the dispenser position by its absolut position of the tool carrier
        /// </summary>
        /// <param name="theMainHeadPosition_mm">Main head position.</param>
        /// <returns></returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Point2D GetDispenserCoordinate(Point2D theMainHeadPosition_mm)
        {
            // Despite its name this returns the machine coordinate, because it calls the
            // dispenser-to-machine conversion.
            return DispenserToMachineCoordinate(theMainHeadPosition_mm);
        }


        #region ToolCarrier

        /// <summary>
        /// Dispense One Shot.
        /// </summary>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result Dispense();


        /// <summary>
        /// Sets a new active dispensing needle.
        /// </summary>
        /// <param name="theDispenseTool">The dispensing needle to use.</param>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result SetActiveDispenseTool(ToolInstance theDispenseTool);


        /// <summary>
        /// Change the current Tool state of the pen.
        /// </summary>
        abstract public Result ExchangeDispenseTool(ToolInstance theDispenseTool);

        /// <summary>
        /// Remove the current in the Pen place picked Tool.
        /// </summary>
        /// <returns></returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result RemoveTool()
        {
            // Removing a tool means exchanging for null, so ExchangeDispenseTool implementations
            // have to handle a null tool.
            return ExchangeDispenseTool(null);
        }

        /// <summary>
        /// Is the Tool Carrier in dispense or paste mode?
        /// </summary>
        /// <returns>true, the TC is in dispense mode.</returns>
        abstract public bool IsInDispenseMode { get; }


        /// <summary>
        /// Get the actual dispenser temperature value.
        /// </summary>
        /// <param name="theTemp_Celsius">The current temperature value in celsius.</param>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result GetDispenserTemperature(out double theTemp_Celsius);


        /// <summary>
        /// Set the Dispenser to the selected level.
        /// </summary>
        /// <param name="theState">PenState.Up or PenState.Down.</param>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result ExecuteSetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState);


        /// <summary>
        /// Notify the system that a dispenser is mounted.
        /// </summary>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result DispenserMounted();


        /// <summary>
        /// Notify the system, that a dispenser is removed.
        /// </summary>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result DispenserRemoved();


        /// <summary>
        /// Perform a cleaning operation of the dispenser.
        /// </summary>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result CleanDispenser();


        /// <summary>
        /// Dispense one shot into the cleaning needle.
        /// </summary>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result CleanWithOneShot();


        /// <summary>
        /// Check the state of the temperature sensor. Even if the Pritalio does not support a temperature sensor, it is considered as 'Mounted'.
        /// </summary>
        /// <param name="isMounted">true if the sensor is mounted, false if not (or not present).</param>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result CheckTemperatureSensorState(out bool isMounted);


        /// <summary>
        /// Is the dispenser mounted?
        /// </summary>
        /// <returns>true, the dispenser is mounted.</returns>
        abstract public bool IsDispenserMounted { get; set; }

        #endregion


        #region Dispenser Calibration

        /// <summary>
        /// Determine the shot size of the actual selected dispensing needle.
        /// </summary>
        /// <param name="theShotSize_mm">The shot size as an average of the determined dispense areas.</param>
        /// <param name="theMeasuredResults_mm">A list of all measured dispense areas during the determination process.</param>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result CheckDispenseShotSize(out double theShotSize_mm, ref List<double> theMeasuredResults_mm);


        /// <summary>
        /// Clean the needle then measure the offset of the selected dispenser.
        /// </summary>
        /// <param name="theManualCenteringDelegate">Call back function to the client software, that is responsible to interrupt the automatic process for the required manual user operation.</param>
        /// <returns></returns>
        abstract public Result CleanAndMeasureOffsetXY(EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate);


        /// <summary>
        /// Calcualte the pen up and pen down heights to be used for the active tool type.
        /// </summary>
        /// <param name="thePenUpHeight_mm">The new pen up height measured from the dispensing surface.</param>
        /// <param name="thePenDownHeight_mm">The new pen down height measured from the dispensing surface.</param>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result CalcPenHeights(out double thePenUpHeight_mm, out double thePenDownHeight_mm);


        /// <summary>
        /// Measure the offset of the selected dispenser.
        /// </summary>
        /// <param name="theManualCenteringDelegate">Call back function to the client software, that is responsible to interrupt the automatic process for the required manual user operation.</param>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result MeasureOffsetXY(EventHandler<ManualCenteringNeededEventArgs> theManualCenteringDelegate);


        /// <summary>
        /// The current height of the surface in the dispenser coordinate system.
        /// </summary>
        /// <returns>The actual measured dispenser surface height.</returns>
        abstract public double SurfaceHeightRaw_mm { get; }


        /// <summary>
        /// Support the dispenser a temperature sensor?
        /// </summary>
        /// <returns>true, if the sensor is present and to use.</returns>
        abstract public bool SupportsTemperatureSensor { get; }


        /// <summary>
        /// Perform mechanical actions to park the dispenser.
        /// </summary>
        /// <returns>Operation completed successfully or an error if not.</returns>
        abstract public Result RemoveDispenserParts();
        
        #endregion


        // *********************************************************************
        #region Protected Methods

        /// <summary>
        /// Add a time stamp into the log file.
        /// </summary>
        /// <param name="theMeasureDate">Current measure date.</param>
        /// <param name="thePosition_mm">Main head position in dispenser coordinate system.</param>
        /// <param name="theTemperature">Current temperature of the dispenser sensor in Celsius.</param>
        /// <param name="theDispenseTime">Current dispense time in ms.</param>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void log(DateTime theMeasureDate, Point2D thePosition_mm, double theTemperature, double theDispenseTime)
        {
            // Coordinates always carry a sign and three decimals, temperature and dispense time
            // two decimals; only the short time is logged, without the date.
            string lLogString = string.Format("{0} ({1:+0.000;-0.000};{2:+0.000;-0.000}) T={3,1:F2} Â°C t={4,1:F2} ms",
                theMeasureDate.ToShortTimeString(),
                thePosition_mm.X,
                thePosition_mm.Y,
                theTemperature,
                theDispenseTime);

            AddLineToLog(lLogString);
        }

        #endregion


        // *********************************************************************
        #region Internal Methods

        /// <summary>
        /// Writes a new line into the log file.
        /// </summary>
        /// <param name="theLogString">The string to write.</param>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddLineToLog(string theLogString)
        {
            // Logging is switched by the settings; when it is off nothing is written and no file
            // name is built.
            if (m_Pritalio.PritalioSettings.DispenserLogging == false)
            {
                return;
            }

            StreamWriter lSW = null;

            try
            {
                // The file name is built once and then cached; it carries the date of the first
                // written line, so later lines go to the same file even after the date changes.
                if (string.IsNullOrEmpty(m_LogFileName))
                {
                    m_LogFileName = string.Empty;

                    m_Pritalio.AddPathInformation(ref m_LogFileName);

                    m_LogFileName = m_LogFileName + string.Format("LogFiles\\DispenserMovement{0}.txt", Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.Date));
                    // The directory is created only when the name is first built, since a cached
                    // name means the folder already existed on an earlier call.
                    Machines2DUtility.CreateDirectoryForFile(m_LogFileName);
                    lSW = File.AppendText(m_LogFileName);
                }
                else
                {
                    lSW = File.AppendText(m_LogFileName);
                }
                lSW.WriteLine(theLogString);

                lSW.Flush();

                // The writer is opened and closed for every line, so no file handle stays open
                // between calls.
                lSW.Close();

            }
            catch (Exception e)
            {
                // After a failure the cached name is kept unless it was empty, so the next call
                // writes to the same file again.
                if (string.IsNullOrEmpty(m_LogFileName))
                {
                    m_LogFileName = string.Empty;
                }

                // Write failures are shown to the user instead of being thrown, so a logging
                // problem never aborts the dispensing operation.
                m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm,
                    m_Pritalio.ApplicationMainForm,
                    e,
                    "Exception when writing in log file {0}",
                    m_LogFileName);
            }

        }


        /// <summary>
        /// Writes a new line into the log file. This function is meant for the use in the development and is only compiled into Debugging versions.
        /// </summary>
        /// <param name="theMessage">The message to write into the log file.</param>
        [global::System.Diagnostics.ConditionalAttribute("DEBUG")]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddLineToLogIfDEBUG(string theMessage)
        {
            // Because of the Conditional attribute, calls to this method are removed from
            // non-DEBUG builds, including the evaluation of their arguments.
            AddLineToLog(theMessage);
        }
        #endregion


        #region Topography
        public CAATransformationBuilder Topography_ServiceArea
        {
            get 
            { 
                return m_Topography_ServiceArea; 
            }
            set 
            { 
                m_Topography_ServiceArea = value;
            }
        }


        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal CAATransformationBuilder GetTopographyForCurrentPosition(HeadTypes theHead, out Point2D anExpectedPosition)
        {
            Result lOperationResult = Result.ERROR_CANT_LOAD_FILE;
            Point3D MainHeadPosition;

            CAATransformationBuilder lTopography;

            lTopography = null;

            lOperationResult = m_Pritalio.Head.GetHeadPosition(theHead, CurrentPosition.Current, out MainHeadPosition);

            // A failed position query leaves anExpectedPosition null, which makes the service area
            // check false and selects the tool carrier profile.
            if (MainHeadPosition == null || lOperationResult != Result.OK)
            {
                anExpectedPosition = null;
            }
            else
            {
                anExpectedPosition = new Point2D(MainHeadPosition.X, MainHeadPosition.Y);
            }
            
            // The position is resolved before the lookup because the choice of topography depends
            // on whether the point lies in the service area.
            getTopographyForPosition(anExpectedPosition, out lTopography);

            return lTopography;
        }


        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result GetTopographyOffsetForCurrentPosition(out double theOffset_mm)
        {   
            Point2D lExpectedPoint;
            CAATransformationBuilder lTopography;
            theOffset_mm = 0.0;
            lTopography = GetTopographyForCurrentPosition(HeadTypes.ToolCarrier, out lExpectedPoint);

            if (lTopography != null)
            {
                if (lExpectedPoint == null)
                {
                    return Result.ERROR_CANNOT_COMPLETE;
                }

                // A topography that cannot transform the point is reported as
                // ERROR_CANT_LOAD_FILE, while the offset keeps whatever the transform wrote into
                // zOut.
                return ApplyTopography(ref theOffset_mm, lExpectedPoint, lTopography) ? Result.OK : Result.ERROR_CANT_LOAD_FILE;
            }
            else
            {
                // No topography available is not an error: the offset stays 0.0 and OK is
                // returned.
                return Result.OK;
            }
        }


        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Result getTopographyForPosition(Point2D thePosition, out CAATransformationBuilder aReturnAlgo)
        {
            // Outside the service area the head's tool carrier profile is used, inside it the
            // separately stored service area topography; the returned algorithm may be null in
            // either case and callers check for that.
            if(!isInsideServiceArea(thePosition))
            {
                aReturnAlgo = m_Pritalio.Head.GetTopographyProfile(HeadTypes.ToolCarrier);
            }
            else
            {
                aReturnAlgo = Topography_ServiceArea;
            }

            // Always returns OK; the only outcome that matters is the algorithm in the out
            // parameter.
            return Result.OK;
        }


        /// <summary>
        /// Returns the thickness of the material at the current tool carrier position.
        /// </summary>
        public double MaterialThicknessCurrentPosition_mm
        {
            get
            {
                // The service area thickness is used only when it is positive; zero or a negative
                // setting falls back to the normal material thickness even inside the service
                // area.
                if( isInsideServiceArea() && m_Pritalio.PritalioSettings.Dispenser.ServiceAreaThickness_mm > 0 )
                {
                    return m_Pritalio.PritalioSettings.Dispenser.ServiceAreaThickness_mm;
                }
                else
                {
                    return m_Pritalio.PritalioSettings.Material.MaterialThickness_mm;
                }
            }

        }


        /// <summary>
        /// Determine if the current tool carrier position is inside the service area.
        /// </summary>
        /// <returns></returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool isInsideServiceArea()
        {
            Result lOperationResult = Result.ERROR_CANT_LOAD_FILE;
            Point3D MainHeadPosition = null;

            // If the head position cannot be read, the position is treated as outside the service
            // area.
            lOperationResult = m_Pritalio.Head.GetHeadPosition(CurrentPosition.Current, out MainHeadPosition);

            if(MainHeadPosition == null || lOperationResult != Result.OK)
            {
                return false;
            }

            return isInsideServiceArea(new Point2D(MainHeadPosition.X, MainHeadPosition.Y));
        }


        /// <summary>
        /// Determine if the given position lies inside the service area.
        /// </summary>
        /// <returns>True if success.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected bool isInsideServiceArea(Point2D thePosition)
        {
            // A missing measurement area or a null position both count as outside, so callers then
            // fall back to the tool carrier topography profile.
            if (m_Pritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm == null
                || thePosition == null)
            {
                return false;
            }

            // The area check uses a tolerance argument of 1.0, so points near the border are
            // treated the same as points inside.
            if (m_Pritalio.PritalioSettings.Dispenser.DispenseSizeMeasurementArea_mm.IsInside(thePosition, 1.0))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Apply the topography to the given expected position.
        /// </summary>
        /// <param name="aTopographyAddition">The result when adding the topography factor at the position.</param>
        /// <param name="anExpectedposition">The position to check the topography at.</param>
        /// <param name="aTopography">The material topography to apply.</param>
        /// <returns>Operation completed successfully or an error if not.</returns>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool ApplyTopography(ref double aTopographyAddition, Point2D anExpectedposition, CAATransformationBuilder aTopography)
        {   

            // setting up the projection
            double xOut = anExpectedposition.X;
            double yOut = anExpectedposition.Y;
            double zOut = 0.0d;
            double valueOut = 0.0d;

            // Only the Z output of the transform is used as the height offset; the X, Y and value
            // outputs are ignored. Starting Z at 0.0 makes the result the pure topography offset
            // at that point.
            bool transformed = aTopography.Transform(ref xOut, ref yOut, ref zOut, ref valueOut);

            aTopographyAddition = zOut;

            return transformed;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Result GetTopographyOffset(Point2D thePosition, out double theOffset_mm)
        {
            CAATransformationBuilder lTopography;
            theOffset_mm = 0.0;
            getTopographyForPosition(thePosition, out lTopography);

            // Same rule as for the current position: no topography yields OK with an offset of
            // 0.0.
            if (lTopography != null)
            {
                return ApplyTopography(ref theOffset_mm, thePosition, lTopography) ? Result.OK : Result.ERROR_CANT_LOAD_FILE;
            }
            else
            {
                return Result.OK;
            }
        }

        #endregion



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool IsValidPositionForDispenser(double theX_mm, double theY_mm)
        {
            // Any point inside the working area is accepted first; the two fixed positions below
            // are only checked for points outside it.
            if (m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(theX_mm, theY_mm))
            {
                return true;
            }

            // Compares a squared distance, so the limit of 2.0 mm² allows about 1.41 mm of radial
            // deviation from the pause position, e.g. a point offset 1 mm in X and 1 mm in Y gives
            // 2.0 and still counts as valid.
            if (Point2D.DistanceSqr(new Point2D(m_Pritalio.PritalioSettings.Dimensions.PausePosition_mm), new Point2D(theX_mm, theY_mm)) <= 2.0)
            {
                return true;
            }

            // Same squared-distance tolerance as the pause position: within about 1.41 mm of the
            // manual tool exchange position the dispenser may go even outside the working area.
            if (Point2D.DistanceSqr(new Point2D(m_Pritalio.PritalioSettings.ToolExchangeManualPosition_mm), new Point2D(theX_mm, theY_mm)) <= 2.0)
            {
                return true;
            }

            return false;
        }

    }
}
