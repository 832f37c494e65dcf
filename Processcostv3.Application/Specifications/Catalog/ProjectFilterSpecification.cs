using Processcostv3.Application.Specifications.Base;
using Processcostv3.Domain.Entities.Catalog;

namespace Processcostv3.Application.Specifications.Catalog
{
    /// <summary>
    /// Matches the search text, ignoring case, against the project's text fields; an empty text
    /// matches every project.
    /// </summary>
    public class ProjectFilterSpecification : FilterSpecification<Project>
    {
        public ProjectFilterSpecification(string searchString)
        {
            if (!string.IsNullOrEmpty(searchString))
            {
                var search = searchString.ToLower();
                Criteria = p => (p.Company != null && p.Company.ToLower().Contains(search))
                    || (p.Man_Unternehmensgroesse != null && p.Man_Unternehmensgroesse.ToLower().Contains(search));
            }
        }
    }
}
