/*
 * Service contract for PSkomp links. It creates a link between a project and a system component
 * with a value, removes one by both ids, or lists all of them.
 */
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Processcostv3.Application.Interfaces.Services
{
    public interface IPSKompService
    {
        Task CreateAssociationAsync(int projectId, int systemkomponentenId, decimal value);

        Task RemoveAssociationAsync(int projectId, int systemkomponentenId);

        Task<IResult<List<PSkomp>>> GetAllAsync();
    }
}
