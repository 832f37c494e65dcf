/*
 * Generic repository over one entity set of the shared context. Add, update and delete only change
 * what the context tracks, so nothing reaches the database until SaveChanges runs on that context,
 * for example through UnitOfWork's Commit.
 */
using Microsoft.EntityFrameworkCore;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Contracts;
using Processcostv3.Infrastructure.Contexts;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Processcostv3.Infrastructure.Repositories
{
    public class RepositoryAsync<T, TId> : IRepositoryAsync<T, TId> where T : class, IEntity<TId>
    {
        private readonly BlazorHeroContext _dbContext;

        public RepositoryAsync(BlazorHeroContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// An unexecuted query over the set; callers can add filters, which run in the database
        /// when the query is enumerated.
        /// </summary>
        public IQueryable<T> Entities => _dbContext.Set<T>();

        public async Task<T> AddAsync(T entity)
        {
            await _dbContext.Set<T>().AddAsync(entity);
            return entity;
        }

        public Task DeleteAsync(T entity)
        {
            _dbContext.Set<T>().Remove(entity);
            return Task.CompletedTask;
        }

        public async Task<List<T>> GetAllAsync()
        {
            return await _dbContext.Set<T>().ToListAsync();
        }

        /// <summary>
        /// FindAsync returns an entity the context already tracks without querying, otherwise it
        /// loads the row, and it gives null when no row has the key.
        /// </summary>
        public async Task<T> GetByIdAsync(TId id)
        {
            return await _dbContext.Set<T>().FindAsync(id);
        }

        public Task UpdateAsync(T entity)
        {
            _dbContext.Set<T>().Update(entity);
            return Task.CompletedTask;
        }
    }
}
