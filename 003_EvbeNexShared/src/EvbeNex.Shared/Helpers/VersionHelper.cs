using System;

namespace EvbeNex.Shared.Helpers
{
    public static class VersionHelper
    {
        /// <summary>
        /// Compares two versions ("2.1.6") part by part as numbers; a missing or non-numeric part counts as 0
        /// </summary>
        /// <returns>above 0 when version1 is the newer one, 0 when both are the same, below 0 when version2 is the newer one</returns>
        public static int CompareVersion(string version1, string version2)
        {
            var parts1 = (version1 ?? string.Empty).Trim().Split('.');
            var parts2 = (version2 ?? string.Empty).Trim().Split('.');

            for (var i = 0; i < Math.Max(parts1.Length, parts2.Length); i++)
            {
                var part1 = i < parts1.Length && int.TryParse(parts1[i], out var value1) ? value1 : 0;
                var part2 = i < parts2.Length && int.TryParse(parts2[i], out var value2) ? value2 : 0;

                if (part1 != part2)
                {
                    return part1.CompareTo(part2);
                }
            }

            return 0;
        }
    }
}
