/*
 * Extends a topic with a guidance collection serialized as "Articles", plus a paged read and a
 * bulk append over it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class GuidanceTopic : Topic
    {
        [DataMember(Name = "Articles")]
        public ICollection<Guidance> Guidances { get; set; }

        /// <summary>
        /// Returns a copied slice that stops at the end. With 10 items, index 8 and count 5 give
        /// items 8 and 9. An index equal to Count gives an empty list.
        /// </summary>
        public List<Guidance> GuidanceFromIndex(int index, int count)
        {
            if (Guidances != null && index <= Guidances.Count)
            {
                return Guidances.ToList().GetRange(index, Guidances.Count >= index + count ? count : Guidances.Count - index);
            }

            return new List<Guidance>();
        }

        public void AddGuidance(ICollection<Guidance> guidance)
        {

            // Null or empty input returns early, so it never creates the Guidances list.
            if (guidance == null || !guidance.Any())
            {
                return;
            }

            if (Guidances == null)
            {
                Guidances = new List<Guidance>();
            }

            foreach (var b in guidance)
            {
                Guidances.Add(b);
            }
        }
    }
}
