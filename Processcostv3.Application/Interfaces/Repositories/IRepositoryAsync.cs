/*
 * Generic repository over entities keyed by TId. Entities gives a queryable for building queries
 * such as Specify and ToPaginatedListAsync. The other members load, add, update or delete single
 * entities asynchronously.
 */
using Processcostv3.Domain.Contracts;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Processcostv3.Application.Interfaces.Repositories
{
    public interface IRepositoryAsync<T, in TId> where T : class, IEntity<TId>
    {
        IQueryable<T> Entities { get; }

        Task<T> GetByIdAsync(TId id);

        Task<List<T>> GetAllAsync();

        Task<T> AddAsync(T entity);

        Task UpdateAsync(T entity);

        Task DeleteAsync(T entity);
    }
}
