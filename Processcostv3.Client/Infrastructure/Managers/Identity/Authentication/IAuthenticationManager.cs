/*
 * Sets out the client sign-in calls: read the current ClaimsPrincipal, log in with a TokenRequest,
 * and log out.
 */
using System.Security.Claims;
using System.Threading.Tasks;
using Processcostv3.Application.Requests.Identity;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Identity.Authentication
{
    public interface IAuthenticationManager
    {
        Task<ClaimsPrincipal> CurrentUser();

        Task<IResult> Login(TokenRequest model);

        Task Logout();
    }
}
