namespace GALDELIO.Core.UI.Common
{
    /// <summary>Formats of translation keys; a format's value is its name with the key appended.</summary>
    public static class CCStringParms
    {
        public const string LOC_PLEASE_INSERT_ADDITIONAL_INFORMATION = "LOC_PLEASE_INSERT_ADDITIONAL_INFORMATION_{0}";
    }
}
