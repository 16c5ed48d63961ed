/*
 * Three test modes: HORIZONTAL is 0, VERTICAL is 1 and BOTH is 2.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
    public enum BacklashTestMode
    {
        HORIZONTAL,
        VERTICAL,
        BOTH
    }
}
