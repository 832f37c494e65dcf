/*
 * Defines the Produktkategorie catalog entity, an auditable row with an int key that holds
 * KategorieName.
 */
using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    public class Produktkategorie : AuditableEntity<int>
    {
        public string KategorieName { get; set; }
    }
}
