using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Settings
{
    /// <summary>
    /// The machine's calibration files and which of them are in use, read and written with the
    /// machine settings.
    /// </summary>
    public class Settings_Calibration
    {
        /// <summary>
        /// How a correction table is continued beyond its measured points.
        /// </summary>
        public enum CalibExtrapolationMode
        {
            None,
            Extrapolated,
            Linear,
            Constant,
            UseManyPointsAbove,
            UseThreeClosestPointsAlways,
            Real,
            Real_and_Offset
        }

        /// <summary>
        /// The same file as CalibrationFilePath (the settings file's older element name).
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string CalibrationFile
        {
            get { return CalibrationFilePath; }
            set { CalibrationFilePath = value; }
        }

        public string CalibrationFileComment { get; set; } = string.Empty;

        public string CalibrationKey { get; set; } = string.Empty;

        public string Calibration_ExpectedKey { get; set; } = string.Empty;

        public CalibrationReadState CalibrationRead { get; set; }

        /// <summary>
        /// The same state as CalibrationRead.
        /// </summary>
        public CalibrationReadState ReadState
        {
            get { return CalibrationRead; }
            set { CalibrationRead = value; }
        }

        /// <summary>
        /// The same switch as UseCalibrationFile (the settings file's older element name).
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool UseCalibrationFromFile
        {
            get { return UseCalibrationFile; }
            set { UseCalibrationFile = value; }
        }

        public bool UseCalibrationFile { get; set; }

        public string CalibrationFilePath { get; set; } = string.Empty;

        public bool UseCalibrationAdjustmentFile { get; set; }

        public string CalibrationAdjustmentFilePath { get; set; }

        public bool UseAdjustedCorrection { get; set; }

        public string FileName_AdjustedCorrection { get; set; }

        public bool UseCalibXFile { get; set; }

        public string CalibXFilePath { get; set; }

        public bool UseCalibYFile { get; set; }

        public string CalibYFilePath { get; set; }

        public bool UseSpindleCalibrationX { get; set; }

        public string FileName_SpindleX { get; set; }

        public bool UseSpindleCalibrationY { get; set; }

        public string FileName_SpindleY { get; set; }

        public bool UseReferenceGMCalibration { get; set; }

        public string FileName_ReferenceGMCalibration { get; set; }

        public string GMReferenceCalibFilePath { get; set; }

        public bool UseCameraOffsetFile { get; set; }

        public string CameraOffsetFilePath { get; set; }

        public bool UseCameraOffsetGrid { get; set; }

        public string FileForCameraOffsetGrid { get; set; }

        /// <summary>
        /// Hands the calibration file in use (none while file calibration is switched off) to the
        /// machine's motion control as the coordinate correction; every mode but None continues
        /// the table beyond its measured points.
        /// </summary>
        public static Result SynchronizeCorrection(Machine2D theMachine, MachineSettings theSettings, bool isForceReload, CalibExtrapolationMode theExtrapolationMode)
        {
            string aCalibrationPath = theSettings.Calibration.UseCalibrationFile ? theSettings.Calibration.CalibrationFilePath : string.Empty;
            return theMachine.Movement.InitCorrection(aCalibrationPath, isForceReload, theExtrapolationMode != CalibExtrapolationMode.None);
        }

        /// <summary>
        /// Hands the camera offset grid in use (none while the grid is switched off) to the
        /// machine's motion control.
        /// </summary>
        public static Result SynchronizeCameraOffset(Machine2D theMachine, MachineSettings theSettings, bool isForceReload)
        {
            string anOffsetPath = theSettings.Calibration.UseCameraOffsetGrid ? theSettings.Calibration.FileForCameraOffsetGrid : string.Empty;
            return theMachine.Movement.InitCameraOffsetCalibration(anOffsetPath, isForceReload);
        }
    }
}
