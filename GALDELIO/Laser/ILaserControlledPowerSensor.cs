/*
 * A power sensor that is handed a reference to a laser with power measurement.
 */
namespace Laser
{
    using Laser;

    public interface ILaserControlledPowerSensor : IPowerSensorIO
    {
        void SetLaserIORef(ILaserWithPowerMeasurement pLaser);
    }
}
