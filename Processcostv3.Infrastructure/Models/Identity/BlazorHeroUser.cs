/*
 * Identity user carrying an optional vkOrgId; the seeded administrator gets 1.
 */
using Microsoft.AspNetCore.Identity;

namespace Processcostv3.Infrastructure.Models.Identity
{
    public class BlazorHeroUser : IdentityUser
    {
        public int? vkOrgId { get; set; }
    }
}
