/*
 * Decides whether a license text holds a key for the current request's host. Local requests pass
 * without any key. Otherwise, each dot-separated suffix of the lower-cased host is hashed with
 * Hashing.Hash and compared with each line of the license text.
 */
using System.Linq;
using Microsoft.AspNetCore.Http;

namespace Nop.Plugin.Payments.GestPay.Infrastructure
{
    public class LicenseValidator : ILicenseValidator
    {
        private readonly IHttpContextAccessor _httpContextAccessor;

        public LicenseValidator(IHttpContextAccessor httpContextAccessor)
        {
            _httpContextAccessor = httpContextAccessor;
        }

        public bool IsValid(string license)
        {
            var isValid = false;

            if (IsLocalRequest())
            {
                isValid = true;
            }
            else if (!string.IsNullOrWhiteSpace(license))
            {
                var hostInfo = _httpContextAccessor.HttpContext.Request.Host;
                var host = hostInfo.Host.ToLowerInvariant();

                var splittedHostName = host.Split('.');

                for (var i = 0; i < splittedHostName.Length; i++)
                {
                    // For the host shop.example.com, the candidates in order are shop.example.com,
                    // example.com and com. A key made for example.com therefore also validates its
                    // subdomains.
                    var pieceOfHost = string.Join(".", splittedHostName.Skip(i).ToArray());
                    var generatedHash = Hashing.Hash(pieceOfHost);

                    foreach (var singleLicense in license.Split('\n'))
                    {
                        // Each line is trimmed, so CRLF line breaks and surrounding spaces still
                        // match.
                        isValid = generatedHash == singleLicense.Trim();

                        if (isValid)
                            break;
                    }

                    if (isValid)
                        break;
                }
            }

            return isValid;
        }

        private bool IsLocalRequest()
        {
            var connection = _httpContextAccessor.HttpContext.Request.HttpContext.Connection;
            if (IsIpAddressSet(connection.RemoteIpAddress))
            {
                // If both addresses are set, the request is local when they are equal. If only the
                // remote address is set, the request is local when it is loopback, for example
                // 127.0.0.1.
                return IsIpAddressSet(connection.LocalIpAddress) ? 
                    connection.RemoteIpAddress.Equals(connection.LocalIpAddress) : System.Net.IPAddress.IsLoopback(connection.RemoteIpAddress);
            }

            // A remote address that is null or "::1" counts as unset, so the request is treated as
            // local.
            return true;
        }

        private static bool IsIpAddressSet(System.Net.IPAddress address)
        {
            return address != null && address.ToString() != "::1";
        }
    }
}
