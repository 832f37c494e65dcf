/*
 * Defines the Systemkomponenten entity: a named, versioned component with article data and prices.
 * It links through two required foreign keys to AutomatenArten and SystemkomponentenArten.
 */
using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    public class Systemkomponenten : AuditableEntity<int>
    {
        public int Version { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Deleting the AutomatenArten or SystemkomponentenArten row this component points to
        /// cascades to the component and to its ProjectSyskomps rows.
        /// </summary>
        public int AutomatenArtenId { get; set; }
        public virtual AutomatenArten AutomatenArten { get; set; }
        public string WISArtikel { get; set; }
        public string Bezeichnung { get; set; }
        public decimal WISPFEP { get; set; }
        public decimal DefaultPrice { get; set; }
        public decimal RNDefaultPrice { get; set; }
        public int SystemkomponentenArtenId { get; set; }
        public virtual SystemkomponentenArten SystemkomponentenArten { get; set; }
        public bool ItemReadOnly { get; set; }
    }
}
