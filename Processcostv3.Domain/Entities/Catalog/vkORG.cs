using Processcostv3.Domain.Contracts;

namespace Processcostv3.Domain.Entities.Catalog
{
    /// <summary>
    /// Sales organisation of a user.
    /// </summary>
    public class vkORG : AuditableEntity<int>
    {
        public string vkOrgName { get; set; }
    }
}
