/*
 * Defines ProjectSyskomps, which stores a decimal Value for one Project and one Systemkomponenten.
 * Both links are required, and the row is deleted along with either parent.
 */
using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    public class ProjectSyskomps : AuditableEntity<int>
    {
        public virtual Project Projects { get; set; }
        public int ProjectId { get; set; }
        public virtual Systemkomponenten Systemkomponentens { get; set; }
        public int SystemkomponentenId { get; set; }
        public decimal Value { get; set; }
    }
}
