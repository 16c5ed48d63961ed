namespace GALDELIO.Core.ToolLibrary.Langcodes
{
    /// <summary>
    /// Attribute names of a tool task in the tool library XML file.
    /// </summary>
    public static class LangcodeXml
    {
        public const string AirPressure = "AirPressure";
        public const string AmplitudeDistance = "AmplitudeDistance";
        public const string CurrentAmperage = "CurrentAmperage";
        public const string Delay = "Delay";
        public const string DiamFactor = "DiamFactor";
        public const string DispenceDistance = "DispenceDistance";
        public const string DispenseTime = "DispenseTime";
        public const string DrillType = "DrillType";
        public const string Enabled = "Enabled";
        public const string EndMoveType = "EndMoveType";
        public const string EndMoves = "EndMoves";
        public const string EndMovesLen = "EndMovesLen";
        public const string FeedSpeed = "FeedSpeed";
        public const string FileName = "FileName";
        public const string FocusHeight = "FocusHeight";
        public const string Frequency = "Frequency";
        public const string HatchBeamCompensation = "HatchBeamCompensation";
        public const string HatchOverlap = "HatchOverlap";
        public const string HatchPulseOverlap = "HatchPulseOverlap";
        public const string HatchStretchFactor = "HatchStretchFactor";
        public const string HeadDownTime = "HeadDownTime";
        public const string InnerDiam = "InnerDiam";
        public const string JumpDelay = "JumpDelay";
        public const string JumpSpeed = "JumpSpeed";
        public const string LaserEnergyOffset = "LaserEnergyOffset";
        public const string LaserGain = "LaserGain";
        public const string LaserOffDelay = "LaserOffDelay";
        public const string LaserOnDelay = "LaserOnDelay";
        public const string LaserPower = "LaserPower";
        public const string MarkDelay = "MarkDelay";
        public const string MarkSpeed = "MarkSpeed";
        public const string MaxLifeCycle = "MaxLifeCycle";
        public const string MaxPenetrationDepth = "MaxPenetrationDepth";
        public const string MaxTemperature = "MaxTemperature";
        public const string MinTemperature = "MinTemperature";
        public const string Name = "Name";
        public const string NoOfTurns = "NoOfTurns";
        public const string Outwart = "Outwart";
        public const string PolygonDelay = "PolygonDelay";
        public const string PolygonEndMoveType = "PolygonEndMoveType";
        public const string PolygonEndMovesLen = "PolygonEndMovesLen";
        public const string PolygonMinAngle = "PolygonMinAngle";
        public const string PolygonMinAngleEnable = "PolygonMinAngleEnable";
        public const string PolygonMoves = "PolygonMoves";
        public const string PolygonStartMoveType = "PolygonStartMoveType";
        public const string PolygonStartMovesLen = "PolygonStartMovesLen";
        public const string Power = "Power";
        public const string Pressure = "Pressure";
        public const string PulseWidth = "PulseWidth";
        public const string Repeat = "Repeat";
        public const string Repetition = "Repetition";
        public const string RepetitionSpeed1 = "RepetitionSpeed1";
        public const string RepetitionSpeed2 = "RepetitionSpeed2";
        public const string RepetitionSpeed3 = "RepetitionSpeed3";
        public const string RotationSpeed = "RotationSpeed";
        public const string RotationSpeedPrecise = "RotationSpeedPrecise";
        public const string SpindleType = "SpindleType";
        public const string StartMoveType = "StartMoveType";
        public const string StartMoves = "StartMoves";
        public const string StartMovesLen = "StartMovesLen";
        public const string TimeToStabilize = "TimeToStabilize";
        public const string ToolTask = "ToolTask";
        public const string Wobble = "Wobble";
        public const string WobbleAmp = "WobbleAmp";
        public const string WobbleFreq = "WobbleFreq";
        public const string WorkingMode = "WorkingMode";
        public const string ZPenetrationOffset = "ZPenetrationOffset";
        public const string ZSpeed = "ZSpeed";
        public const string ZSpeedPrecise = "ZSpeedPrecise";
    }
}
