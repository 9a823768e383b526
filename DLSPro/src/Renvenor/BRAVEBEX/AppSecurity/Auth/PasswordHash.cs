using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Renvenor.BRAVEBEX.AppSecurity.Auth
{
    /// <summary>
    /// Stored form of an operator's password: "salt:hash", the SHA-256 hash of a random salt
    /// followed by the password, both in Base64.
    /// </summary>
    public static class PasswordHash
    {
        public static string Create(string password)
        {
            byte[] salt = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            return Convert.ToBase64String(salt) + ":" + Hash(salt, password);
        }

        public static bool Matches(string password, string stored)
        {
            string[] parts = stored.Split(':');
            return parts[1] == Hash(Convert.FromBase64String(parts[0]), password);
        }

        private static string Hash(byte[] salt, string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(salt.Concat(Encoding.UTF8.GetBytes(password ?? "")).ToArray()));
            }
        }
    }
}
