using Processcostv3.Domain.Contracts;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Interfaces.Repositories
{
    public interface IUnitOfWork<TId> : IDisposable
    {
        IRepositoryAsync<T, TId> Repository<T>() where T : AuditableEntity<TId>;

        Task<int> Commit(CancellationToken cancellationToken);

        /// <summary>
        /// Saves, then removes the given keys from the cache so the next list query reloads them.
        /// </summary>
        Task<int> CommitAndRemoveCache(CancellationToken cancellationToken, params string[] cacheKeys);
    }
}
