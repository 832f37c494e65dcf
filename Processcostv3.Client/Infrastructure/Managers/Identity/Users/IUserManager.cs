/*
 * Sets out the client call that loads one user's UserResponse by the user's id.
 */
using System.Threading.Tasks;
using Processcostv3.Application.Responses.Identity;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Identity.Users
{
    public interface IUserManager
    {
        Task<IResult<UserResponse>> GetAsync(string userId);
    }
}
