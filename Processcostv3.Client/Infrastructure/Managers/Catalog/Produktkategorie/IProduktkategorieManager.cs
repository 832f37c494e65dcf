/*
 * Client contract for reading the product-category list; ProduktkategorieManager answers it with a
 * single GET request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.Produktkategorie.Queries.GetAll;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.Produktkategorie
{
    public interface IProduktkategorieManager
    {
        Task<IResult<List<GetAllProduktkategorieResponse>>> GetAllAsync();
    }
}
