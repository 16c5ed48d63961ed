using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    public class AdjusterTeachingToolTests
    {
        // The milling depth teaching picks up the tool for the tip angle of its measuring tool.
        [Theory]
        [InlineData(ToolShapeType.Angle60, PritalioToolType.MICRO_CUTTER)]
        [InlineData(ToolShapeType.Angle90, PritalioToolType.UNI_CUTTER)]
        [InlineData(ToolShapeType.Angle180, PritalioToolType.ENDMILL_STANDARD)]
        [InlineData(ToolShapeType.Undefined, PritalioToolType.UNKNOWN)]
        public void ToolForMeasuringAngle(ToolShapeType theAngle, PritalioToolType theExpected)
        {
            Assert.Equal(theExpected, ToolTypeExtensions.ToolTypeForAdjusterTeaching(theAngle));
        }
    }
}
