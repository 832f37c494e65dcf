/*
 * Reads and maintains the PSkomp rows that link a project to a system component with a value, and
 * each write reaches the database within its own call.
 */
using Microsoft.EntityFrameworkCore;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Infrastructure.Contexts;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Processcostv3.Infrastructure.Repositories
{
    public class PSKompRepository : IPSKompRepository
    {
        private readonly BlazorHeroContext _dbContext;

        public PSKompRepository(BlazorHeroContext dbContext)
        {
            _dbContext = dbContext;
        }

        public Task<List<PSkomp>> GetAllAsync()
        {
            return _dbContext.PSkomps.ToListAsync();
        }

        /// <summary>
        /// Adds one row and saves at once, returning the number of rows written. The shown code
        /// does not look for an existing pair first, and the save also flushes any other pending
        /// changes on this context.
        /// </summary>
        public Task<int> CreateAssociationAsync(int projectId, int systemkomponentenId, decimal value)
        {
            _dbContext.PSkomps.Add(new PSkomp { ProjectId = projectId, SystemkomponentenId = systemkomponentenId, Value = value });
            return _dbContext.SaveChangesAsync();
        }

        public Task<int> RemoveAssociationAsync(int projectId, int systemkomponentenId)
        {
            // ExecuteDeleteAsync issues a single DELETE without loading or tracking rows and
            // returns how many matched, which is 0 when the pair does not exist.
            return _dbContext.PSkomps
                .Where(p => p.ProjectId == projectId && p.SystemkomponentenId == systemkomponentenId)
                .ExecuteDeleteAsync();
        }
    }
}
