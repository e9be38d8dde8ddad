/*
 * Carries the attachment list, the start position, optional texts and a tutorial flag to the
 * full-image page. All values come from the constructor and stay settable afterwards.
 */
namespace EvbeNex.Core.Models
{
    using EvbeNex.Shared.Models;
    using System.Collections.Generic;

    /// <summary>
    /// Parameter for full-screen image page <see cref="ViewModels.Common.FullImageViewModel"/>
    /// </summary>
    public class FullImageParameter
    {
        /// <summary>
        /// Stored as given; nothing here checks it against the Attachments count.
        /// </summary>
        public int Position { get; set; }

        public List<Attachment> Attachments { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public bool IsFromTutorial { get; set; }

        /// <summary>
        /// Title, des and isFromTutorial are optional; des is stored in Description.
        /// </summary>
        public FullImageParameter(List<Attachment> attachments, int position, string title = null, string des = null, bool isFromTutorial = false)
        {
            Attachments = attachments;
            Position = position;
            Title = title;
            Description = des;
            IsFromTutorial = isFromTutorial;
        }
    }
}
