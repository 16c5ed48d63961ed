namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Column indices of the import assignment grid.</summary>
    public static class CProBaseConstants
    {
        public const int IMP_CONFIG_FILE = 0;
        public const int IMP_CONFIG_FORMAT = 1;
        public const int IMP_CONFIG_LAYER = 2;
        public const int IMP_CONFIG_APERTURE_LIST = 3;
    }
}
