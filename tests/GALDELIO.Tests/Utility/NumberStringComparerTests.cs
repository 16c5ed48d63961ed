using GALDELIO.Core.Utility;
using Xunit;

namespace GALDELIO.Tests.Utility
{
    public class NumberStringComparerTests
    {
        [Fact]
        public void NumbersWhereTheStringsDifferAreComparedByValue()
        {
            var comparer = new NumberStringComparer();
            Assert.True(comparer.Compare("item9", "item10") < 0);
            Assert.True(comparer.Compare("item10", "item9") > 0);
            Assert.True(comparer.Compare("Layer 2b", "Layer 12a") < 0);
        }

        [Fact]
        public void WithoutDigitsItFallsBackToTheStringOrder()
        {
            var comparer = new NumberStringComparer();
            Assert.Equal(string.Compare("alpha", "beta"), comparer.Compare("alpha", "beta"));
            Assert.Equal(string.Compare("", "x1"), comparer.Compare("", "x1"));
        }
    }
}
