/*
 * Login response for a customer: the user DTO, an access token string and the DateTime stored as
 * its expiry.
 */
using System;
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
  public class LoginResultCustomer
  {
    [DataMember(Name = "User")]
    public CustomerAppUserDto User { get; set; }

    [DataMember(Name = "AccessToken")]
    public string AccessToken { get; set; }

    [DataMember(Name = "ExpireDate")]
    public DateTime ExpireDate { get; set; }
  }
}
