/*
 * Groups Guidance items under one tag, and lets callers append items and read a slice of them.
 * Guidances stays null until it is set or AddGuidance receives items, and GetRange returns an
 * empty list while it is null.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.DataModels
{
    public class GuidancesByTag
    {
        public GuidancesByTag(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; set; }
        public ICollection<Guidance> Guidances { get; set; }

        public List<Guidance> GetRange(int index, int count)
        {
            if (Guidances != null)
            {
                // The count is clipped to the items left: with 5 items, GetRange(3, 4) returns the
                // items at 3 and 4.
                return Guidances.ToList().GetRange(index, Guidances.Count >= index + count ? count : Guidances.Count - index);
            }
            
            return new List<Guidance>();
        }

        public void AddGuidance(ICollection<Guidance> guidance)
        {
            if (guidance == null || !guidance.Any()) return;
            
            if (Guidances == null)
            {
                Guidances = new List<Guidance>();  
            }
            foreach (var guidanceItem in guidance)
            {
                Guidances.Add(guidanceItem);
            }
        }
    }
}
