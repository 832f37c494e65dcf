using Processcostv3.Application.Specifications.Base;
using Processcostv3.Domain.Entities.Catalog;

namespace Processcostv3.Application.Specifications.Catalog
{
    /// <summary>
    /// Matches the search text, ignoring case, against the component's text fields; an empty text
    /// matches every component.
    /// </summary>
    public class SystemkomponenteFilterSpecification : FilterSpecification<Systemkomponenten>
    {
        public SystemkomponenteFilterSpecification(string searchString)
        {
            if (!string.IsNullOrEmpty(searchString))
            {
                var search = searchString.ToLower();
                Criteria = s => (s.Name != null && s.Name.ToLower().Contains(search))
                    || (s.WISArtikel != null && s.WISArtikel.ToLower().Contains(search))
                    || (s.Bezeichnung != null && s.Bezeichnung.ToLower().Contains(search));
            }
        }
    }
}
