namespace EvbeNex.Core.Models
{
    /// <summary>
    /// This class use for Forgot password
    /// </summary>
    public class ForgotPasswordInfo
    {
        public string Username { get; set; }

        public string Email { get; set; }
    }
}
