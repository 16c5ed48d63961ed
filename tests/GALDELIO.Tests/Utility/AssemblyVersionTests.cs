using GALDELIO.Core.Utility;
using Xunit;

namespace GALDELIO.Tests.Utility
{
    public class AssemblyVersionTests
    {
        [Fact]
        public void AVersionOfOnePartIsReadWithMinorZero()
        {
            AssemblyVersion version = null;
            Assert.True(AssemblyVersion.TryParse("7", ref version));
            Assert.Equal(7, version.Major);
            Assert.Equal(0, version.Minor);
            Assert.Equal(7, AssemblyVersion.Parse("7").Major);
        }
    }
}
