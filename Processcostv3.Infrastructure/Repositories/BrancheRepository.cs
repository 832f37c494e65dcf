/*
 * Answers whether any Branche still points at a given SubBranche, by asking the database directly
 * through the shared context.
 */
using Microsoft.EntityFrameworkCore;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Infrastructure.Contexts;
using System.Threading.Tasks;

namespace Processcostv3.Infrastructure.Repositories
{
    public class BrancheRepository : IBrancheRepository
    {
        private readonly BlazorHeroContext _dbContext;

        public BrancheRepository(BlazorHeroContext dbContext)
        {
            _dbContext = dbContext;
        }

        /// <summary>
        /// Returns true if at least one branch references the id, and false for an id no branch
        /// uses.
        /// </summary>
        public Task<bool> IsSubBrancheUsed(int subBrancheId)
        {
            return _dbContext.Branches.AnyAsync(b => b.SubBrancheId == subBrancheId);
        }
    }
}
