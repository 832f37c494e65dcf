/*
 * User data with id and email; vkOrgId is nullable, so a user may have none.
 */
namespace Processcostv3.Application.Responses.Identity
{
    public class UserResponse
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public int? vkOrgId { get; set; }
    }
}
