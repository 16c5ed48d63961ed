namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Translation keys of value conversion messages.</summary>
    public static class IValConvert
    {
        public const string val_str_error_op_failed = "val_str_error_op_failed";
    }
}
