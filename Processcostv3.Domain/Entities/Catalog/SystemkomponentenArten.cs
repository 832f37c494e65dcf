/*
 * Defines the SystemkomponentenArten catalog entity, an auditable row with an int key and one
 * Name.
 */
using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    public class SystemkomponentenArten : AuditableEntity<int>
    {
        public string Name { get; set; }
    }
}
