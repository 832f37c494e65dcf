/*
 * Holds AccountManager, which implements IAccountManager and declares no members here.
 */
namespace Processcostv3.Client.Infrastructure.Managers.Identity.Account
{
    public class AccountManager : IAccountManager
    {
    }
}
