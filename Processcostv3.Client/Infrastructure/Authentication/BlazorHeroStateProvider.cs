/*
 * An AuthenticationStateProvider that reads the token from local storage on every call and builds
 * the user from the claims in the JWT payload. Nothing is cached, so the state always follows what
 * is in storage. MarkUserAsChanged pushes a fresh read to the listeners after the stored token
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;

namespace Processcostv3.Client.Infrastructure.Authentication
{
    /// <summary>
    /// Builds the signed-in user from the JWT kept in local storage; no token means signed out.
    /// </summary>
    public class BlazorHeroStateProvider : AuthenticationStateProvider
    {
        /// <summary>
        /// Both this class and AuthenticationHeaderHandler read this key, so one stored token
        /// drives both the request header and the user state.
        /// </summary>
        public const string TokenKey = "authToken";

        private readonly ILocalStorageService _localStorage;

        public BlazorHeroStateProvider(ILocalStorageService localStorage)
        {
            _localStorage = localStorage;
        }

        public override async Task<AuthenticationState> GetAuthenticationStateAsync()
        {
            var token = await _localStorage.GetItemAsync<string>(TokenKey);
            if (string.IsNullOrWhiteSpace(token))
            {
                // A ClaimsIdentity without an authentication type reports IsAuthenticated as
                // false, which makes this the signed-out user.
                return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity()));
            }
            // Passing "jwt" as the authentication type is what makes IsAuthenticated true for this
            // identity.
            return new AuthenticationState(new ClaimsPrincipal(new ClaimsIdentity(GetClaimsFromJwt(token), "jwt")));
        }

        public async Task<ClaimsPrincipal> GetAuthenticationStateProviderUserAsync()
        {
            return (await GetAuthenticationStateAsync()).User;
        }

        /// <summary>
        /// Called after the token was stored or removed, so that every view of the user updates.
        /// </summary>
        public void MarkUserAsChanged()
        {
            // The task is handed over without being awaited; the listeners await it themselves.
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }

        private static IEnumerable<Claim> GetClaimsFromJwt(string jwt)
        {
            // Takes the middle segment of header.payload.signature and turns base64url into plain
            // base64 by swapping '-' and '_'. A string with no dot makes [1] throw
            // IndexOutOfRangeException.
            var payload = jwt.Split('.')[1].Replace('-', '+').Replace('_', '/');
            // Restores the padding that base64url drops. A payload of length 10 gets (4 - 10 % 4)
            // % 4 = 2 '=' characters, giving 12. A length of 12 gets (4 - 0) % 4 = 0.
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            using var document = JsonDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
            var claims = new List<Claim>();
            foreach (var property in document.RootElement.EnumerateObject())
            {
                // An array becomes one claim per element, all of the same type. For example, a
                // Permission array with two entries gives two Permission claims, each able to
                // satisfy its own policy.
                if (property.Value.ValueKind == JsonValueKind.Array)
                {
                    foreach (var item in property.Value.EnumerateArray())
                    {
                        claims.Add(new Claim(property.Name, item.ToString()));
                    }
                }
                else
                {
                    // For a JSON string, JsonElement.ToString gives the unquoted text. For numbers
                    // and other kinds it gives the raw JSON text.
                    claims.Add(new Claim(property.Name, property.Value.ToString()));
                }
            }
            return claims;
        }
    }
}
