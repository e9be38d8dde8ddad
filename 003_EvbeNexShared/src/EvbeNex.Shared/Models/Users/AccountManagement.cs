/*
 * Like AccountManager, but it holds full UserDto objects instead of Guids under the AccountId and
 * ManagerId keys.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
  [DataContract]
  public class AccountManagement
  {
    [DataMember(Name = "AccountId")]
    public UserDto AccountId { get; set; }

    [DataMember(Name = "ManagerId")]
    public UserDto ManagerId { get; set; }
  }
}
