/*
 * Wraps a single token string in a response object.
 */
namespace Processcostv3.Application.Responses.Identity
{
    public class TokenResponse
    {
        public string Token { get; set; }
    }
}
