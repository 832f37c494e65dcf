using Processcostv3.Domain.Entities.Catalog;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Processcostv3.Application.Interfaces.Repositories
{
    public interface IPSKompRepository
    {
        Task<List<PSkomp>> GetAllAsync();

        /// <summary>
        /// Stores the link and returns the number of rows written.
        /// </summary>
        Task<int> CreateAssociationAsync(int projectId, int systemkomponentenId, decimal value);

        /// <summary>
        /// Deletes the link and returns the number of rows removed.
        /// </summary>
        Task<int> RemoveAssociationAsync(int projectId, int systemkomponentenId);
    }
}
