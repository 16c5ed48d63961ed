using GALDELIO.Core.Utility;
using Xunit;

namespace GALDELIO.Tests.Utility
{
    public class ValueRangeTypeTests
    {
        [Fact]
        public void StrictlyPositiveExcludesZeroAndFreeIsUnlimited()
        {
            var aUnits = new UnitSystemInfo(LengthUnits.Millimeters, AngleUnits.Degrees, TimeUnits.Seconds);
            double aMin, aMax;
            Assert.True(NumberProvider.GetValueRange(ValueRangeType.StrictlyPositive, MeasureType.Length, aUnits, out aMin, out aMax));
            Assert.True(aMin > 0);
            Assert.True(NumberProvider.GetValueRange(ValueRangeType.PositiveInteger, MeasureType.Length, aUnits, out aMin, out aMax));
            Assert.Equal(0, aMin);
            Assert.Equal(1.0, NumberProvider.GetResolution(ValueRangeType.PositiveInteger, aUnits));
            Assert.False(NumberProvider.GetValueRange(ValueRangeType.Free, MeasureType.Length, aUnits, out aMin, out aMax));
        }
    }
}
