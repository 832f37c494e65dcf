/*
 * Returns to authenticated callers the id, email and vkOrgId of the Identity user with the given
 * id, or a failed Result when there is no such user.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Responses.Identity;
using Processcostv3.Infrastructure.Models.Identity;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.User)]
    public class UserController : ControllerBase
    {
        private readonly UserManager<BlazorHeroUser> _userManager;

        public UserController(UserManager<BlazorHeroUser> userManager)
        {
            _userManager = userManager;
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> GetById(string id)
        {
            // The id is the string Identity id, the same value TokenController puts in the
            // NameIdentifier claim.
            var user = await _userManager.FindByIdAsync(id);
            if (user == null)
            {
                // A missing user still gets status 200; only the failed Result tells the caller.
                return Ok(Result<UserResponse>.Fail("User Not Found."));
            }
            return Ok(Result<UserResponse>.Success(new UserResponse { Id = user.Id, Email = user.Email, vkOrgId = user.vkOrgId }));
        }
    }
}
