/*
 * Carries one page of a list together with the numbers a pager needs, on top of Result's Succeeded
 * and Messages.
 */
using System;
using System.Collections.Generic;

namespace Processcostv3.Shared.Wrapper
{
    public class PaginatedResult<T> : Result
    {
        public PaginatedResult()
        {
        }

        public PaginatedResult(bool succeeded, List<T> data = default, List<string> messages = null, int count = 0, int page = 1, int pageSize = 10)
        {
            Succeeded = succeeded;
            Data = data;
            Messages = messages ?? new List<string>();
            CurrentPage = page;
            PageSize = pageSize;
            TotalCount = count;
            // Rounds up so a partial last page counts: count 23 with pageSize 10 gives ceil(2.3) =
            // 3; a pageSize of zero or less gives 0 pages instead of dividing by zero.
            TotalPages = pageSize > 0 ? (int)Math.Ceiling(count / (double)pageSize) : 0;
        }

        public List<T> Data { get; set; }

        public int CurrentPage { get; set; }

        public int TotalPages { get; set; }

        public int TotalCount { get; set; }

        public int PageSize { get; set; }

        public static PaginatedResult<T> Success(List<T> data, int count, int page, int pageSize)
        {
            return new PaginatedResult<T>(true, data, null, count, page, pageSize);
        }
    }
}
