/*
 * Implements ISystemkomponentenArtManager by sending one GET to ApiRoutes.SystemkomponentenArt and
 * turning the response, through ToResult, into an IResult that wraps the list of types.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.SystemkomponentenArt
{
    public class SystemkomponentenArtManager : ISystemkomponentenArtManager
    {
        private readonly HttpClient _httpClient;

        public SystemkomponentenArtManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllSystemkomponentenArtenResponse>>> GetAllAsync()
        {
            // There is no paging or filtering: every row the server returns is read in this one
            // request.
            var response = await _httpClient.GetAsync(ApiRoutes.SystemkomponentenArt);
            return await response.ToResult<List<GetAllSystemkomponentenArtenResponse>>();
        }
    }
}
