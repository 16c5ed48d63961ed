/*
 * A power-measuring laser that also reports an internally measured power through a ref double.
 */
namespace Laser
{
    using System;
    using Laser;

    public interface ILaserWithIntPowerMeasurement : ILaserWithPowerMeasurement
    {
        Int32 GetMeasuredPower_Int(ref double fPower);
    }
}
