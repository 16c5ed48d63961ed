using GALDELIO.CPro2DBase.UI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    /// <summary>
    /// Phase kinds as the processing reads them from a phase's technology number.
    /// </summary>
    public class PhaseCheckTests
    {
        [Fact]
        public void TechnologyNumbersAreClassifiedByPhaseKind()
        {
            Assert.True(PhaseCheck.IsReadFiducialPhase((int)PhaseID.ReadFiducialLayer4));
            Assert.False(PhaseCheck.IsReadTopographyPhase((int)PhaseID.ReadFiducialLayer4));
            Assert.True(PhaseCheck.IsDispensePhase((int)PhaseID.DispenseBottom));
            Assert.False(PhaseCheck.IsReadFiducialPhase((int)PhaseID.MillingTop));
            Assert.False(PhaseCheck.IsDispensePhase(-1));
        }
    }
}
