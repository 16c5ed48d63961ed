/*
 * A power-measuring laser that also reports an externally measured power through a ref double.
 */
namespace Laser
{
    using System;
    using Laser;

    public interface ILaserWithExtPowerMeasurement : ILaserWithPowerMeasurement
    {
        Int32 GetMeasuredPower_Ext(ref double fPower);
    }
}
