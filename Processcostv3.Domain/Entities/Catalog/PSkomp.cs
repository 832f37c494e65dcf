using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    /// <summary>
    /// Link between a project and a system component, keyed by that pair, with its value.
    /// </summary>
    public class PSkomp : IAuditableEntity
    {
        public int ProjectId { get; set; }
        public int SystemkomponentenId { get; set; }
        public decimal Value { get; set; }
        public string CreatedBy { get; set; }
    }
}
