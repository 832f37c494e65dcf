using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    /// <summary>
    /// Default hourly rate of one part (Teil); the RN value is the one of sales organisation 2.
    /// </summary>
    public class HourlyRate : AuditableEntity<int>
    {
        public decimal TeilDefValue { get; set; }
        public decimal TeilDefValueRN { get; set; }
    }
}
