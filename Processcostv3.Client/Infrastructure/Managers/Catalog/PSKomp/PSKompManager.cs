/*
 * Calls the PSKomp API through the shared HttpClient, which adds the base address and bearer
 * token. GET lists the links, POST creates one, and DELETE removes one. Every response goes
 * through ToResult into an IResult.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Processcostv3.Application.Features.PSKomp.Commands;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.PSKomp
{
    public class PSKompManager : IPSKompManager
    {
        private readonly HttpClient _httpClient;

        public PSKompManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllPSKompResponse>>> GetAllAsync()
        {
            var response = await _httpClient.GetAsync(ApiRoutes.PSKomp);
            return await response.ToResult<List<GetAllPSKompResponse>>();
        }

        public async Task<IResult<int>> SaveAsync(CreatePSKompCommands request)
        {
            // The whole command is serialized as the JSON body with the System.Net.Http.Json
            // defaults.
            var response = await _httpClient.PostAsJsonAsync(ApiRoutes.PSKomp, request);
            return await response.ToResult<int>();
        }

        public async Task<IResult<int>> DeleteAsync(RemovePSKompCommands request)
        {
            // Only the two ids travel, as path segments; for example ProjectId 3 and
            // SystemkomponentenId 7 give PSKomp/3/7. Nothing else from the command is sent.
            var response = await _httpClient.DeleteAsync($"{ApiRoutes.PSKomp}/{request.ProjectId}/{request.SystemkomponentenId}");
            return await response.ToResult<int>();
        }
    }
}
