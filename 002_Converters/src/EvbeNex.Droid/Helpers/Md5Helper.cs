/*
 * Hashes a string with MD5 over its ASCII bytes and returns the 16-byte digest as 32 lowercase hex
 * characters.
 */
using System.Security.Cryptography;
using System.Text;
using EvbeNex.Core.Helpers.Interface;

namespace EvbeNex.Droid.Helpers
{
    public class Md5Helper : IMd5Helper
    {
        public string HashMd5(string password)
        {
            var md5CryptoServiceProvider = new MD5CryptoServiceProvider();
            // ComputeHash also stores the digest in the Hash property, which the loop reads.
            md5CryptoServiceProvider.ComputeHash(Encoding.ASCII.GetBytes(password));
            var hash = md5CryptoServiceProvider.Hash;
            var stringBuilder = new StringBuilder();

            foreach (var t in hash)
            {
                // "x2" writes each byte as two lowercase digits, so 10 becomes "0a".
                stringBuilder.Append(t.ToString("x2"));
            }

            return stringBuilder.ToString();
        }
    }
}
