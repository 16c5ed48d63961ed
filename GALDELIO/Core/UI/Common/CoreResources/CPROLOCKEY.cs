namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Translation keys of the kit's common messages (a key's text is the key).</summary>
    public static class CPROLOCKEY
    {
        public const string INVALID = "INVALID";
        public const string INVALIDPARAMETER = "INVALIDPARAMETER";
    }
}
