namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Name patterns of layers, phases and groups. A name's value is the name itself.</summary>
    public static class Loc
    {
        public const string NAME_ARG0 = "NAME_ARG0";
        public const string OPERATION_GROUP_PREFIX = "OPERATION_GROUP_PREFIX";
        public const string OPERATION_LAYER_PREFIX = "OPERATION_LAYER_PREFIX";
        public const string OPERATION_PHASE_PREFIX = "OPERATION_PHASE_PREFIX";
    }
}
