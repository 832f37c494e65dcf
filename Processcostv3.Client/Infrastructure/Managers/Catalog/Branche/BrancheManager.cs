/*
 * Fetches the Branche list with a GET on ApiRoutes.Branche through the shared HttpClient, which
 * adds the base address and bearer token. ToResult then turns the response into an IResult of
 * GetAllBrancheN1Response items.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Processcostv3.Application.Features.Branche.Queries.GetALLN1;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.Branche
{
    public class BrancheManager : IBrancheManager
    {
        private readonly HttpClient _httpClient;

        public BrancheManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllBrancheN1Response>>> GetAllAsync()
        {
            var response = await _httpClient.GetAsync(ApiRoutes.Branche);
            return await response.ToResult<List<GetAllBrancheN1Response>>();
        }
    }
}
