/*
 * Carries one link for the full list: its key, the project and system-component keys with their
 * navigation objects, and a decimal Value, filled by AutoMapper from the entity.
 */
using Processcostv3.Domain.Entities.Catalog;

namespace Processcostv3.Application.Features.ProjectSyskomp.Queries.GetAll
{
    public class GetAllProjectSyskompResponse
    {
        public int Id { get; set; }
        public Domain.Entities.Catalog.Project Projects { get; set; }
        public int ProjectId { get; set; }
        public Systemkomponenten Systemkomponentens { get; set; }
        public int SystemkomponentenId { get; set; }
        public decimal Value { get; set; }
    }
}
