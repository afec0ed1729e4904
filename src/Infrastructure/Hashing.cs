/*
 * Derives the expected license key for a host name. The name is embedded in a fixed UTF-8
 * sentence, hashed with SHA-256, and returned as Base64 text, which is 44 characters long.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Nop.Plugin.Payments.GestPay.Infrastructure
{
    internal static class Hashing
    {
        public static string Hash(string hostName)
        {
            var encoding = new UTF8Encoding();
            var bytes = encoding.GetBytes($"This 4.2 gestpay plugin is licensed by welvevan to {hostName} domain");

            var shaHasher = new SHA256Managed();
            var hash = shaHasher.ComputeHash(bytes);

            var hashedKey = Convert.ToBase64String(hash);
            return hashedKey;
        }
    }
}
