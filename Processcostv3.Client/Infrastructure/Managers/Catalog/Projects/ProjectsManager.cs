/*
 * Implements IProjectsManager over one HttpClient. Each call becomes an HTTP request against
 * ApiRoutes.Projects, and the response is converted with the ToResult or ToPaginatedResult
 * extensions. GetAllAsync reads the /all subroute, GetProjectsAsync builds a query string for
 * paging, search and sort, and SaveAsync posts the command as JSON to the base route.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Queries.GetAll;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Application.Requests.Catalog;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.Projects
{
    public class ProjectsManager : IProjectsManager
    {
        private readonly HttpClient _httpClient;

        public ProjectsManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllProjectsN1Response>>> GetAllAsync()
        {
            var response = await _httpClient.GetAsync($"{ApiRoutes.Projects}/all");
            return await response.ToResult<List<GetAllProjectsN1Response>>();
        }

        public async Task<PaginatedResult<GetAllProjectsResponse>> GetProjectsAsync(GetAllPagedProjectsRequest request)
        {
            // Joins the sort clauses with commas, so ["Company", "Id desc"] becomes "Company,Id
            // desc". A null list becomes an empty string, so the orderBy parameter is still sent,
            // only empty.
            var orderBy = request.Orderby == null ? "" : string.Join(",", request.Orderby);
            // The search text and the sort string are escaped so that spaces, ampersands and
            // commas keep the query string intact; "Company,Id desc" is sent as
            // "Company%2CId%20desc", and a null search string is sent as empty.
            var response = await _httpClient.GetAsync($"{ApiRoutes.Projects}?pageNumber={request.PageNumber}&pageSize={request.PageSize}&searchString={Uri.EscapeDataString(request.SearchString ?? "")}&orderBy={Uri.EscapeDataString(orderBy)}");
            return await response.ToPaginatedResult<GetAllProjectsResponse>();
        }

        public async Task<IResult<int>> SaveAsync(AddEditProjectsCommand request)
        {
            var response = await _httpClient.PostAsJsonAsync(ApiRoutes.Projects, request);
            return await response.ToResult<int>();
        }
    }
}
