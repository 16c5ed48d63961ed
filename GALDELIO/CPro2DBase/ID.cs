namespace GALDELIO.CPro2DBase
{
    /// <summary>Translation keys of the milling operations' reports. A key's value is the key itself.</summary>
    public static class ID
    {
        public const string OperationMillingBase_AlgoPartialNote = "OperationMillingBase_AlgoPartialNote";
        public const string OperationMillingBase_AlgoSuccess = "OperationMillingBase_AlgoSuccess";
        public const string OperationMillingBase_AlgoPartialSuccess = "OperationMillingBase_AlgoPartialSuccess";
        public const string OperationMillingBase_AlgoFail = "OperationMillingBase_AlgoFail";
        public const string OperationMillingBase_SuccessOperationOnLayers = "OperationMillingBase_SuccessOperationOnLayers";
        public const string OperationMillingBase_UnchangedOperationOnLayers = "OperationMillingBase_UnchangedOperationOnLayers";
        public const string OperationMillingBase_IgnoredObjects = "OperationMillingBase_IgnoredObjects";
        public const string OperationMillingBase_SuccessOperationOnGeometry = "OperationMillingBase_SuccessOperationOnGeometry";
        public const string OperationMillingBase_UnchangedOperationOnGeometry = "OperationMillingBase_UnchangedOperationOnGeometry";
        public const string OperationMillingBase_IgnoredGeometry = "OperationMillingBase_IgnoredGeometry";
        public const string OperationMillingBase_InvalidPhase = "OperationMillingBase_InvalidPhase";
        public const string OperationMillingBase_InvalidLayer = "OperationMillingBase_InvalidLayer";
        public const string OperationMillingBase_EmptyRuboutLayerList = "OperationMillingBase_EmptyRuboutLayerList";
    }
}
