namespace EvreBex
{
    /// <summary>
    /// Colour modes of an image as GALDELIOCreateImage.CreateSyriZa takes them.
    /// </summary>
    public static class IMAGE_FORMAT
    {
        public const int IT_M8_GREY = 0;
        public const int IT_M32_RGB = 5;
    }
}
