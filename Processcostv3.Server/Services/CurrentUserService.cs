/*
 * Reads the user id from the current request's NameIdentifier claim once, when the service is
 * built; with no HTTP context or no user, UserId stays null.
 */
using Microsoft.AspNetCore.Http;
using Processcostv3.Application.Interfaces.Services;
using System.Security.Claims;

namespace Processcostv3.Server.Services
{
    public class CurrentUserService : ICurrentUserService
    {
        public CurrentUserService(IHttpContextAccessor httpContextAccessor)
        {
            UserId = httpContextAccessor.HttpContext?.User?.FindFirstValue(ClaimTypes.NameIdentifier);
        }

        public string UserId { get; }
    }
}
