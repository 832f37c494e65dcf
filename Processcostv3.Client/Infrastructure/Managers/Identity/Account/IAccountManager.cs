namespace Processcostv3.Client.Infrastructure.Managers.Identity.Account
{
    /// <summary>
    /// Injected by the pages, which call nothing on it.
    /// </summary>
    public interface IAccountManager
    {
    }
}
