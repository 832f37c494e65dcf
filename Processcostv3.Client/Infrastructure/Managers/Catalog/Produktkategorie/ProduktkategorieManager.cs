/*
 * Fetches the product-category list with a GET on ApiRoutes.Produktkategorie through the shared
 * HttpClient, which supplies the base address and bearer token. ToResult then turns the response
 * into an IResult of GetAllProduktkategorieResponse items.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Processcostv3.Application.Features.Produktkategorie.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.Produktkategorie
{
    public class ProduktkategorieManager : IProduktkategorieManager
    {
        private readonly HttpClient _httpClient;

        public ProduktkategorieManager(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<IResult<List<GetAllProduktkategorieResponse>>> GetAllAsync()
        {
            var response = await _httpClient.GetAsync(ApiRoutes.Produktkategorie);
            return await response.ToResult<List<GetAllProduktkategorieResponse>>();
        }
    }
}
