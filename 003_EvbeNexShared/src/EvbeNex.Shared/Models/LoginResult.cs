/*
 * Pairs the authenticated user's UserDto with the access token returned from a login.
 */
using System.Runtime.Serialization;

namespace EvbeNex.Shared.Models
{
    public class LoginResult
    {
        [DataMember(Name = "User")]
        public UserDto User { get; set; }

        [DataMember(Name = "AccessToken")]
        public string AccessToken { get; set; }
    }
}
