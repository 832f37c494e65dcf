/*
 * A DelegatingHandler that reads the token from local storage before every send, under the key
 * that BlazorHeroStateProvider also uses, and attaches it as a Bearer Authorization header.
 * Because the read happens per request, a token stored or removed applies to the next call without
 * rebuilding the HttpClient.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Blazored.LocalStorage;

namespace Processcostv3.Client.Infrastructure.Authentication
{
    /// <summary>
    /// Puts the stored token on every request of the client's HttpClient.
    /// </summary>
    public class AuthenticationHeaderHandler : DelegatingHandler
    {
        private readonly ILocalStorageService _localStorage;

        public AuthenticationHeaderHandler(ILocalStorageService localStorage)
        {
            _localStorage = localStorage;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var token = await _localStorage.GetItemAsync<string>(BlazorHeroStateProvider.TokenKey, cancellationToken);
            // A null, empty or whitespace token leaves the request's headers untouched, so it goes
            // out without Authorization.
            if (!string.IsNullOrWhiteSpace(token))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            return await base.SendAsync(request, cancellationToken);
        }
    }
}
