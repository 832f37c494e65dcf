using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Extensions
{
    /// <summary>
    /// Reads the Result body that the server sends; also with a failure status, since the token
    /// endpoint answers wrong credentials with 400 and a failed Result.
    /// </summary>
    public static class ResultExtensions
    {
        public static async Task<IResult<T>> ToResult<T>(this HttpResponseMessage response)
        {
            return await response.Content.ReadFromJsonAsync<Result<T>>();
        }

        public static async Task<PaginatedResult<T>> ToPaginatedResult<T>(this HttpResponseMessage response)
        {
            return await response.Content.ReadFromJsonAsync<PaginatedResult<T>>();
        }
    }
}
