/*
 * Builds YouTube display strings from YoutubeId, a thumbnail image URL and an iframe embed
 * snippet, and rebuilds them on every read.
 */
using System;

namespace EvbeNex.Shared.Models
{
    public class Video
    {
        public Guid NewsId { get; set; }

        public string YoutubeId { get; set; }

        public string YoutubeImageUrl => @"https://img.youtube.com/vi/" + YoutubeId + "/0.jpg";

        /// <summary>
        /// Returns iframe HTML that fills its container, not a bare URL; a null YoutubeId is
        /// concatenated as empty text.
        /// </summary>
        public string YoutubeUrl => @"<iframe width=""100%"" height=""100%"" src=""https://www.youtube.com/embed/" + YoutubeId
                                       + @""" frameborder=""0"" allowfullscreen=""allowfullscreen"" webkitallowfullscreen=""webkitallowfullscreen"" mozallowfullscreen=""mozallowfullscreen""></iframe>";
    }
}
