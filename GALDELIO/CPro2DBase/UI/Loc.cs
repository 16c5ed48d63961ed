namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Name patterns of layers, phases and groups. A prefix's key is its name; NAME_ARG0 is the plain name itself.</summary>
    public static class Loc
    {
        public const string NAME_ARG0 = "{0}";
        public const string OPERATION_GROUP_PREFIX = "OPERATION_GROUP_PREFIX";
        public const string OPERATION_LAYER_PREFIX = "OPERATION_LAYER_PREFIX";
        public const string OPERATION_PHASE_PREFIX = "OPERATION_PHASE_PREFIX";
    }
}
