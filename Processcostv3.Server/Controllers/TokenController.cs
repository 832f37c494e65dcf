/*
 * Issues a signed bearer token for a posted email and password, and callers need no token to reach
 * it. The user is looked up and checked through ASP.NET Core Identity, and claims are gathered
 * from the user and from each of its roles. The token is signed with the JwtSecret setting, which
 * Program.cs reads again to validate the token on every later request.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using Processcostv3.Application.Requests.Identity;
using Processcostv3.Application.Responses.Identity;
using Processcostv3.Infrastructure.Models.Identity;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [AllowAnonymous]
    [Route(ApiRoutes.Token)]
    public class TokenController : ControllerBase
    {
        private readonly UserManager<BlazorHeroUser> _userManager;
        private readonly RoleManager<IdentityRole> _roleManager;
        private readonly IConfiguration _configuration;

        public TokenController(UserManager<BlazorHeroUser> userManager, RoleManager<IdentityRole> roleManager, IConfiguration configuration)
        {
            _userManager = userManager;
            _roleManager = roleManager;
            _configuration = configuration;
        }

        /// <summary>
        /// A JWT with the user's id, email, roles and one Permission claim per permission of
        /// the user's roles; the claim types stay the full ClaimTypes names.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> Get([FromBody] TokenRequest model)
        {
            // A null email or password becomes an empty string, so no null reaches the Identity
            // calls.
            var user = await _userManager.FindByEmailAsync(model.Email ?? string.Empty);
            // The || skips the password check when no user was found, and both failures give the
            // same answer.
            if (user == null || !await _userManager.CheckPasswordAsync(user, model.Password ?? string.Empty))
            {
                return BadRequest(Result<TokenResponse>.Fail("Invalid Credentials."));
            }

            var claims = new List<Claim>
            {
                new Claim(ClaimTypes.NameIdentifier, user.Id),
                new Claim(ClaimTypes.Email, user.Email)
            };
            var permissions = new List<string>();
            // If two roles both grant permission X, X is added to the list twice; Distinct below
            // leaves one Permission claim for it.
            foreach (var roleName in await _userManager.GetRolesAsync(user))
            {
                claims.Add(new Claim(ClaimTypes.Role, roleName));
                var role = await _roleManager.FindByNameAsync(roleName);
                // Only role claims of type "Permission" are copied; other role claims stay out of
                // the token.
                permissions.AddRange((await _roleManager.GetClaimsAsync(role)).Where(c => c.Type == "Permission").Select(c => c.Value));
            }
            claims.AddRange(permissions.Distinct().Select(permission => new Claim("Permission", permission)));

            // The token expires seven days after issue, in UTC, and is signed with the UTF-8 bytes
            // of JwtSecret; if the setting is missing, GetBytes throws.
            var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
            {
                Subject = new ClaimsIdentity(claims),
                Expires = DateTime.UtcNow.AddDays(7),
                SigningCredentials = new SigningCredentials(
                    new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["JwtSecret"])), SecurityAlgorithms.HmacSha256)
            });
            // The compact token string goes back inside a successful Result<TokenResponse>.
            return Ok(Result<TokenResponse>.Success(new TokenResponse { Token = token }));
        }
    }
}
