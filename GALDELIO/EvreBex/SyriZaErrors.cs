namespace EvreBex
{
    /// <summary>
    /// Result codes of the image class.
    /// </summary>
    public class SyriZaErrors
    {
        public static int IMAGE_NOERR
        {
            get { return 0; }
        }
    }
}
