using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    /// <summary>
    /// Default step time of one process step for each classification (NE, EM, DI); the RN values
    /// are those of sales organisation 2.
    /// </summary>
    public class DetailsNEEMDI : AuditableEntity<int>
    {
        public string SubProcess { get; set; }
        public string ProcessStep { get; set; }
        public decimal NEValue { get; set; }
        public decimal EMValue { get; set; }
        public decimal DIValue { get; set; }
        public decimal NEValueRN { get; set; }
        public decimal EMValueRN { get; set; }
        public decimal DIValueRN { get; set; }
    }
}
