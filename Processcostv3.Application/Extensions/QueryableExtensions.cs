/*
 * Two query helpers over IQueryable. Specify narrows a query by a FilterSpecification's Criteria.
 * ToPaginatedListAsync runs the same query twice, once to count and once to fetch one page, and
 * wraps both in a PaginatedResult.
 */
using Microsoft.EntityFrameworkCore;
using Processcostv3.Application.Specifications.Base;
using Processcostv3.Shared.Wrapper;
using System.Linq;
using System.Threading.Tasks;

namespace Processcostv3.Application.Extensions
{
    public static class QueryableExtensions
    {
        public static IQueryable<T> Specify<T>(this IQueryable<T> query, FilterSpecification<T> spec) where T : class
        {
            // A null Criteria returns the query unchanged, so a spec without criteria matches
            // every row.
            return spec.Criteria == null ? query : query.Where(spec.Criteria);
        }

        /// <summary>
        /// Page numbers start at 1; a number below 1 is read as 1, and a size below 1 as 10.
        /// </summary>
        public static async Task<PaginatedResult<T>> ToPaginatedListAsync<T>(this IQueryable<T> source, int pageNumber, int pageSize) where T : class
        {
            pageNumber = pageNumber <= 0 ? 1 : pageNumber;
            pageSize = pageSize <= 0 ? 10 : pageSize;
            int count = await source.CountAsync();
            // Page 3 of size 10 skips (3 - 1) * 10 = 20 rows and takes the next 10, while the
            // count above covers every matching row, not just this page.
            var items = await source.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToListAsync();
            return PaginatedResult<T>.Success(items, count, pageNumber, pageSize);
        }
    }
}
