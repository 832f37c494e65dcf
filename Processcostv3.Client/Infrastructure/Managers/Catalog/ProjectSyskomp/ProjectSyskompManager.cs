/*
 * Saves one project and system-component record through the web API. SaveAsync puts the given
 * projectId on the command, posts the command as JSON to ApiRoutes.ProjectSyskomp, and turns the
 * reply into an IResult<int> with the ToResult extension.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.AddEdit;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.ProjectSyskomp
{
    public class ProjectSyskompManager : IProjectSyskompManager
    {
        private readonly HttpClient _httpClient;

        public ProjectSyskompManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<int>> SaveAsync(AddEditProjectSyskompCommand request, int projectId)
        {
            // Overwrites any ProjectId already set on the command, and changes the caller's
            // command object in place.
            request.ProjectId = projectId;
            var response = await _httpClient.PostAsJsonAsync(ApiRoutes.ProjectSyskomp, request);
            return await response.ToResult<int>();
        }
    }
}
