/*
 * Payload for a push notification, all under camelCase keys. It holds title and alert text, a
 * category enum, a target given both as a Guid and as a string, a topic Guid, a request status
 * enum and a language string.
 */
using System;
using System.Runtime.Serialization;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
  [DataContract]
  public class NotificationInfoDto
  {
    [DataMember(Name = "title")]
    public string Title { get; set; }

    [DataMember(Name = "alert")]
    public string Alert { get; set; }

    [DataMember(Name = "category")]
    public NotificationCategory Category { get; set; }

    [DataMember(Name = "targetId")]
    public Guid TargetId { get; set; }

    [DataMember(Name = "targetString")]
    public string TargetString { get; set; }

    [DataMember(Name = "topicId")]
    public Guid TopicId { get; set; }

    [DataMember(Name = "status")]
    public ProRequestStatus Status { get; set; }

    [DataMember(Name = "language")]
    public string Language { get; set; }
  }
}
