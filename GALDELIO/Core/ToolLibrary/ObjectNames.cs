namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Tool task property names that a validator treats on its own.
    /// </summary>
    internal static class ObjectNames
    {
        public const string TOOLTASK_BEAM_COMPENSATION = "HatchBeamCompensation";
    }
}
