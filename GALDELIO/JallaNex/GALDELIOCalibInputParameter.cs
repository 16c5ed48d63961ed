namespace JallaNex
{
    /// <summary>
    /// The input handed to a calibration request; no built caller reads a member of it.
    /// </summary>
    public class GALDELIOCalibInputParameter
    {
    }
}
