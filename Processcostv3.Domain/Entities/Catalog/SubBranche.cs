/*
 * Defines the SubBranche catalog entity, an auditable row with an int key and SubBrancheName.
 */
using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    public class SubBranche : AuditableEntity<int>
    {
        public string SubBrancheName { get; set; }
    }
}
