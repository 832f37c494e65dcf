/*
 * Gives read-only access to a user id string.
 */
namespace Processcostv3.Application.Interfaces.Services
{
    public interface ICurrentUserService
    {
        string UserId { get; }
    }
}
