/*
 * Keeps the client's sign-in state. Login posts the credentials to ApiRoutes.Token, stores the
 * returned token in browser local storage under BlazorHeroStateProvider.TokenKey, and tells the
 * state provider that the user changed. Logout removes that key and notifies the provider in the
 * same way. CurrentUser asks the same provider for the principal, so the token key in local
 * storage is the state all three methods share.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Processcostv3.Application.Requests.Identity;
using Processcostv3.Application.Responses.Identity;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Identity.Authentication
{
    public class AuthenticationManager : IAuthenticationManager
    {
        private readonly HttpClient _httpClient;
        private readonly ILocalStorageService _localStorage;
        private readonly BlazorHeroStateProvider _stateProvider;

        public AuthenticationManager(HttpClient httpClient, ILocalStorageService localStorage, BlazorHeroStateProvider stateProvider)
        {
            _httpClient = httpClient;
            _localStorage = localStorage;
            _stateProvider = stateProvider;
        }

        public async Task<ClaimsPrincipal> CurrentUser()
        {
            return await _stateProvider.GetAuthenticationStateProviderUserAsync();
        }

        public async Task<IResult> Login(TokenRequest model)
        {
            var response = await _httpClient.PostAsJsonAsync(ApiRoutes.Token, model);
            var result = await response.ToResult<TokenResponse>();
            if (result.Succeeded)
            {
                // The token is stored before MarkUserAsChanged, so it is already in local storage
                // when the provider is told. A failed login skips both steps and returns the
                // unsuccessful result unchanged.
                await _localStorage.SetItemAsync(BlazorHeroStateProvider.TokenKey, result.Data.Token);
                _stateProvider.MarkUserAsChanged();
            }
            return result;
        }

        public async Task Logout()
        {
            await _localStorage.RemoveItemAsync(BlazorHeroStateProvider.TokenKey);
            _stateProvider.MarkUserAsChanged();
        }
    }
}
