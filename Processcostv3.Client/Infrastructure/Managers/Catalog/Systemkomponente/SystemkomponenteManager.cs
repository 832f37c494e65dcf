/*
 * Implements ISystemkomponenteManager over the injected HttpClient. GetAllAsync sends a GET to the
 * /all subroute of ApiRoutes.Systemkomponente, and SaveAsync posts the command as JSON to the base
 * route. Both pass the raw response to ToResult, which builds the IResult the caller checks for
 * success.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Processcostv3.Application.Features.Systemkomponente.Commands.AddEdit;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.Systemkomponente
{
    public class SystemkomponenteManager : ISystemkomponenteManager
    {
        private readonly HttpClient _httpClient;

        public SystemkomponenteManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllSystemkomponenteN1Response>>> GetAllAsync()
        {
            var response = await _httpClient.GetAsync($"{ApiRoutes.Systemkomponente}/all");
            return await response.ToResult<List<GetAllSystemkomponenteN1Response>>();
        }

        public async Task<IResult<int>> SaveAsync(AddEditSystemkomponenteCommand request)
        {
            // The int in the result is read from the server's reply body by ToResult, not taken
            // from the command.
            var response = await _httpClient.PostAsJsonAsync(ApiRoutes.Systemkomponente, request);
            return await response.ToResult<int>();
        }
    }
}
