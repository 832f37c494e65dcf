/*
 * Implements IUserManager by adding the id to ApiRoutes.User as a path segment and turning the GET
 * response into an IResult with ToResult.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Processcostv3.Application.Responses.Identity;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Identity.Users
{
    public class UserManager : IUserManager
    {
        private readonly HttpClient _httpClient;

        public UserManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<UserResponse>> GetAsync(string userId)
        {
            // The id is put into the path as given, without escaping, so it must already be valid
            // as a URL path segment.
            var response = await _httpClient.GetAsync($"{ApiRoutes.User}/{userId}");
            return await response.ToResult<UserResponse>();
        }
    }
}
