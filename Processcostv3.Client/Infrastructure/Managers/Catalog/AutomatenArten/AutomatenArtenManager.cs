/*
 * Fetches the machine-type list with a GET on ApiRoutes.AutomatenArten through the injected
 * HttpClient, whose base address and bearer header come from AddClientServices. ToResult then
 * turns the HTTP response into an IResult holding the list.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Processcostv3.Application.Features.AutomatenArt.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.AutomatenArten
{
    public class AutomatenArtenManager : IAutomatenArtenManager
    {
        private readonly HttpClient _httpClient;

        public AutomatenArtenManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllAutomatenArtenResponse>>> GetAllAsync()
        {
            var response = await _httpClient.GetAsync(ApiRoutes.AutomatenArten);
            return await response.ToResult<List<GetAllAutomatenArtenResponse>>();
        }
    }
}
