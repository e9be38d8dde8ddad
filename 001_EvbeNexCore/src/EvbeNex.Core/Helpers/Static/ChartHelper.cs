/*
 * Chooses a rounded chart axis maximum that covers the data and splits into equal base-line gaps,
 * each a multiple of a step scaled to the data's magnitude.
 */
namespace EvbeNex.Core.Helpers.Static
{
    public static class ChartHelper
    {
        /// <summary>
        /// Halves the power of ten used to shrink the value to 10 or less: 250 shrinks to 2.5 over
        /// two divisions, giving 100 / 2 = 50.
        /// </summary>
        private static int GetSmallestGapValue(double maxValueOfData)
        {
            if (maxValueOfData <= 10)
            {
                return 5;
            }
            var decimalPosition = 1;
            while (maxValueOfData > 10)
            {
                maxValueOfData /= 10;
                decimalPosition *= 10;
            }
            return decimalPosition / 2;
        }

        /// <summary>
        /// For max 250 and 5 base lines the step is 50; 300 gives gaps of 75 and 350 is not
        /// divisible by 4, so 400 is returned. Needs at least 2 base lines, since distance is a
        /// divisor.
        /// </summary>
        public static long GetMaxBoundValue(double maxValueOfData, int numberOfBaseLines)
        {
            if (maxValueOfData <= 20)
            {
                return 20;
            }
            var distance = numberOfBaseLines - 1;
            var smallestGap = GetSmallestGapValue(maxValueOfData);
            var maxBoundValue = (long)maxValueOfData;
            maxBoundValue -= maxBoundValue % smallestGap;
            if (maxBoundValue < maxValueOfData)
            {
                maxBoundValue += smallestGap;
            }
            while (true)
            {
                var tempGap = maxBoundValue / distance;
                if (maxBoundValue % smallestGap == 0 && maxBoundValue % distance == 0 && tempGap % smallestGap == 0)
                {
                    return maxBoundValue;
                }
                maxBoundValue += smallestGap;
            }
        }
    }

}
