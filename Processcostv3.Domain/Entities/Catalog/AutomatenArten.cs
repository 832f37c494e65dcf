/*
 * Defines the AutomatenArten catalog entity, an auditable row with an int key and one Name.
 */
using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    public class AutomatenArten : AuditableEntity<int>
    {
        public string Name { get; set; }
    }
}
