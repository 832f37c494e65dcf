/*
 * Sets out the client call that fetches every sub-branch as a list of GetAllSubBranchesResponse
 * items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.SubBranche.Queries.GetAll;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.SubBranche
{
    public interface ISubBrancheManager
    {
        Task<IResult<List<GetAllSubBranchesResponse>>> GetAllAsync();
    }
}
