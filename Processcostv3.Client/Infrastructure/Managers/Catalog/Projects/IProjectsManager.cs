/*
 * Sets out the client-side calls for project data: a flat list of all projects, a server-paged
 * list driven by GetAllPagedProjectsRequest, and saving an AddEditProjectsCommand that gives back
 * an int result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Queries.GetAll;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Application.Requests.Catalog;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.Projects
{
    public interface IProjectsManager
    {
        Task<IResult<List<GetAllProjectsN1Response>>> GetAllAsync();

        Task<PaginatedResult<GetAllProjectsResponse>> GetProjectsAsync(GetAllPagedProjectsRequest request);

        Task<IResult<int>> SaveAsync(AddEditProjectsCommand request);
    }
}
