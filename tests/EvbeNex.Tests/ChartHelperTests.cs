using EvbeNex.Core.Helpers.Static;
using Xunit;

namespace EvbeNex.Tests
{
    public class ChartHelperTests
    {
        [Fact]
        public void MaxBoundIsAtLeastTwentyAndSplitsIntoEvenGaps()
        {
            // Fifteen sits under the floor of twenty, so twenty comes back.
            Assert.Equal(20, ChartHelper.GetMaxBoundValue(15, 5));
            // 123 rounds up to a multiple of 50 that four gaps of a multiple of 50 divide: 200
            Assert.Equal(200, ChartHelper.GetMaxBoundValue(123, 5));
        }
    }
}
