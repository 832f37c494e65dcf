/*
 * Sign-in input holding an email and a password as plain strings.
 */
namespace Processcostv3.Application.Requests.Identity
{
    public class TokenRequest
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
