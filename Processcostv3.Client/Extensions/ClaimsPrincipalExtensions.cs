/*
 * Reads the value of the first NameIdentifier claim, or returns null when the principal has no
 * such claim.
 */
using System.Security.Claims;

namespace Processcostv3.Client.Extensions
{
    public static class ClaimsPrincipalExtensions
    {
        public static string GetUserId(this ClaimsPrincipal claimsPrincipal)
        {
            return claimsPrincipal.FindFirst(ClaimTypes.NameIdentifier)?.Value;
        }
    }
}
