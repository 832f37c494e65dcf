/*
 * Defines the Branche entity, whose required SubBrancheId links each branch to exactly one
 * SubBranche.
 */
using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    public class Branche : AuditableEntity<int>
    {
        public string BrancheName { get; set; }
        public int SubBrancheId { get; set; }
        public virtual SubBranche SubBranche { get; set; }
    }
}
