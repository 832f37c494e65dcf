/*
 * Implements ISubBrancheManager with one GET against ApiRoutes.SubBranche, with no paging or query
 * parameters. The ToResult extension turns the HTTP response into an IResult that holds the list.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Processcostv3.Application.Features.SubBranche.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.SubBranche
{
    public class SubBrancheManager : ISubBrancheManager
    {
        private readonly HttpClient _httpClient;

        public SubBrancheManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllSubBranchesResponse>>> GetAllAsync()
        {
            // Unlike the project and component managers, this reads the base route itself rather
            // than an /all subroute.
            var response = await _httpClient.GetAsync(ApiRoutes.SubBranche);
            return await response.ToResult<List<GetAllSubBranchesResponse>>();
        }
    }
}
