/*
 * Holds the one link returned by the by-id query: its key, the project and system-component keys
 * with their navigation objects, and a decimal Value, mapped by AutoMapper.
 */
using Processcostv3.Domain.Entities.Catalog;

namespace Processcostv3.Application.Features.ProjectSyskomp.Queries.GetById
{
    public class GetProjectSyskompByIdResponse
    {
        public int Id { get; set; }
        public Domain.Entities.Catalog.Project Projects { get; set; }
        public int ProjectId { get; set; }
        public Systemkomponenten Systemkomponentens { get; set; }
        public int SystemkomponentenId { get; set; }
        public decimal Value { get; set; }
    }
}
