namespace ValmeVan
{
    /// <summary>
    /// Names shared by the image processing managers.
    /// </summary>
    public static class IIPManagerCore
    {
        /// <summary>File name of the camera configuration in the camera settings folder.</summary>
        public const string CC_CONFIG_FILE_NAME = "CC_CONFIG_FILE_NAME";
    }
}
