/*
 * Groups repositories around one context so their changes are saved together, and clears cached
 * entries after a save. Repository<T> hands out repositories bound to the same context, and Commit
 * or CommitAndRemoveCache then writes everything they queued in one SaveChangesAsync.
 */
using LazyCache;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Contracts;
using Processcostv3.Infrastructure.Contexts;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Infrastructure.Repositories
{
    public class UnitOfWork<TId> : IUnitOfWork<TId>
    {
        private readonly BlazorHeroContext _dbContext;
        private readonly IAppCache _cache;

        public UnitOfWork(BlazorHeroContext dbContext, IAppCache cache)
        {
            _dbContext = dbContext;
            _cache = cache;
        }

        /// <summary>
        /// A new repository per call costs little because every repository shares _dbContext, and
        /// the constraint limits this to auditable entities.
        /// </summary>
        public IRepositoryAsync<T, TId> Repository<T>() where T : AuditableEntity<TId>
        {
            return new RepositoryAsync<T, TId>(_dbContext);
        }

        public Task<int> Commit(CancellationToken cancellationToken)
        {
            return _dbContext.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Cache keys are removed only after the save succeeds. If saving throws, the loop never
        /// runs and the cached values stay; with no keys this behaves like Commit.
        /// </summary>
        public async Task<int> CommitAndRemoveCache(CancellationToken cancellationToken, params string[] cacheKeys)
        {
            var result = await _dbContext.SaveChangesAsync(cancellationToken);
            foreach (var cacheKey in cacheKeys)
            {
                _cache.Remove(cacheKey);
            }
            return result;
        }

        /// <summary>
        /// The context belongs to the request scope, which disposes it.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
