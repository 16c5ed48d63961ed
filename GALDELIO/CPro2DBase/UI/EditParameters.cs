namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Names of the editing, post-processing, via and drill preferences. A name's value is the name itself.</summary>
    public static class EditParameters
    {
        public const string AllBlindVias = "AllBlindVias";
        public const string AutoChange = "AutoChange";
        public const string AutoChange2 = "AutoChange2";
        public const string AutoProcessCount = "AutoProcessCount";
        public const string AutoRawException = "AutoRawException";
        public const string CreateReports = "CreateReports";
        public const string DrillFile = "DrillFile";
        public const string Format = "Format";
        public const string InnerGerber = "InnerGerber";
        public const string IsPostProcess = "IsPostProcess";
        public const string MetricImp = "MetricImp";
        public const string MirroredLayout = "MirroredLayout";
        public const string NCType = "NCType";
        public const string NegativeLayout = "NegativeLayout";
        public const string OriginalLayout = "OriginalLayout";
        public const string OrigoMethod = "OrigoMethod";
        public const string Overshootmode = "Overshootmode";
        public const string ProcessCount = "ProcessCount";
        public const string RepeatCount = "RepeatCount";
        public const string RepeatType = "RepeatType";
        public const string ReplaceGerber = "ReplaceGerber";
        public const string ReplacePathBack = "ReplacePathBack";
        public const string ReplacePathFront = "ReplacePathFront";
        public const string ReplacePathFull = "ReplacePathFull";
        public const string RoundVias = "RoundVias";
        public const string SubstrateMatch = "SubstrateMatch";
        public const string UseBlindVias = "UseBlindVias";
        public const string UseCoordinates = "UseCoordinates";
        public const string UseInnerLayers = "UseInnerLayers";
        public const string UseOrigo = "UseOrigo";
        public const string UsePTH = "UsePTH";
        public const string UseRepeat = "UseRepeat";
        public const string UseReplace = "UseReplace";
        public const string Zeros = "Zeros";
    }
}
