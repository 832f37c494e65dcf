namespace Processcostv3.Client.Infrastructure.Managers.Interceptors
{
    /// <summary>
    /// Injected by the pages, which call nothing on it.
    /// </summary>
    public interface IHttpInterceptorManager
    {
    }
}
