/*
 * Fetches the DetailsNEEMDI list with a GET on ApiRoutes.DetailsNEEMDI through the shared
 * HttpClient, which supplies the base address and bearer token. ToResult then turns the response
 * into an IResult of GetAllDetailsNEEMDIResponse items.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Processcostv3.Application.Features.DetailsNEEMDI.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.DetailsNEEMDI
{
    public class DetailsNEEMDIManager : IDetailsNEEMDIManager
    {
        private readonly HttpClient _httpClient;

        public DetailsNEEMDIManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllDetailsNEEMDIResponse>>> GetAllAsync()
        {
            var response = await _httpClient.GetAsync(ApiRoutes.DetailsNEEMDI);
            return await response.ToResult<List<GetAllDetailsNEEMDIResponse>>();
        }
    }
}
