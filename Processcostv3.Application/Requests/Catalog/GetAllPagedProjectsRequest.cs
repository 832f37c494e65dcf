/*
 * Carries page number, page size, search text and sort terms for a paged project list.
 */
namespace Processcostv3.Application.Requests.Catalog
{
    public class GetAllPagedProjectsRequest
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string SearchString { get; set; }
        public string[] Orderby { get; set; }
    }
}
