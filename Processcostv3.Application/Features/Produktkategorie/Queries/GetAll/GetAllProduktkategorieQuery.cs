/*
 * Asks MediatR for all Produktkategorie rows as GetAllProduktkategorieResponse items. The handler
 * passes the unit of work and mapper on to GetAllQueryHandler, typed with the entity and this
 * response, and does nothing else.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;

namespace Processcostv3.Application.Features.Produktkategorie.Queries.GetAll
{
    /// <summary>
    /// Requests every product category.
    /// </summary>
    public class GetAllProduktkategorieQuery : IRequest<Result<List<GetAllProduktkategorieResponse>>>
    {
    }

    internal class GetAllProduktkategorieQueryHandler : GetAllQueryHandler<GetAllProduktkategorieQuery, Domain.Entities.Catalog.Produktkategorie, GetAllProduktkategorieResponse>
    {
        public GetAllProduktkategorieQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
            : base(unitOfWork, mapper)
        {
        }
    }

    public class GetAllProduktkategorieResponse
    {
        public int Id { get; set; }
        /// <summary>
        /// KategorieName is copied by name from Produktkategorie through the map in CatalogProfile.
        /// </summary>
        public string KategorieName { get; set; }
    }
}
