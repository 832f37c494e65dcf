/*
 * Client contract for reading the Branche list; BrancheManager answers it with one GET request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.Branche.Queries.GetALLN1;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.Branche
{
    public interface IBrancheManager
    {
        Task<IResult<List<GetAllBrancheN1Response>>> GetAllAsync();
    }
}
