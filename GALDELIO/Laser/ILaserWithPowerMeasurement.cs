/*
 * Base contract for lasers with power measurement, offering only a ZeroHead call with no status.
 */
namespace Laser
{
    public interface ILaserWithPowerMeasurement
    {
        void ZeroHead();
    }
}
