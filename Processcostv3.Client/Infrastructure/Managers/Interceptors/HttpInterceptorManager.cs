/*
 * Holds HttpInterceptorManager, which implements IHttpInterceptorManager and declares no members
 * here.
 */
namespace Processcostv3.Client.Infrastructure.Managers.Interceptors
{
    public class HttpInterceptorManager : IHttpInterceptorManager
    {
    }
}
