/*
 * Fetches the hourly-rate list with a GET on ApiRoutes.HourlyRate through the shared HttpClient,
 * which supplies the base address and bearer token. ToResult then turns the response into an
 * IResult of GetAllHourlyRateResponse items.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Processcostv3.Application.Features.HourlyRate.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.HourlyRate
{
    public class HourlyRateManager : IHourlyRateManager
    {
        private readonly HttpClient _httpClient;

        public HourlyRateManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllHourlyRateResponse>>> GetAllAsync()
        {
            var response = await _httpClient.GetAsync(ApiRoutes.HourlyRate);
            return await response.ToResult<List<GetAllHourlyRateResponse>>();
        }
    }
}
