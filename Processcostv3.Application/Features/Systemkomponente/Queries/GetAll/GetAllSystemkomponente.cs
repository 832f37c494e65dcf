/*
 * Answers a paged, optionally searched and sorted list of Systemkomponenten. The query object
 * carries page number, page size, search text and a comma-separated sort string, which its
 * constructor splits into OrderBy. The handler narrows the repository's entity set with
 * SystemkomponenteFilterSpecification and applies the sort through System.Linq.Dynamic.Core only
 * when one was given. It then projects each row into GetAllSystemkomponenteResponse together with
 * the names of its AutomatenArten and SystemkomponentenArten, and pages the result with
 * ToPaginatedListAsync.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Application.Extensions;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Application.Specifications.Catalog;
using Processcostv3.Domain.Entities;
using Processcostv3.Shared.Wrapper;

using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.Systemkomponente.Queries.GetAll
{
    public class GetAllSystemkomponenteQuery : IRequest<PaginatedResult<GetAllSystemkomponenteResponse>>
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string SearchString { get; set; }

        public string[] OrderBy { get; set; }

        public GetAllSystemkomponenteQuery(int pageNumber, int pageSize, string searchString, string orderBy)
        {
            PageNumber = pageNumber;
            PageSize = pageSize;
            SearchString = searchString;
            // A null, empty or whitespace orderBy leaves OrderBy null, which the handler treats as
            // unsorted. "Name desc,Version" becomes ["Name desc", "Version"].
            if (!string.IsNullOrWhiteSpace(orderBy))
            {
                OrderBy = orderBy.Split(',');
            }
        }
    }

    internal class GetAllSystemkomponenteQueryHandler : IRequestHandler<GetAllSystemkomponenteQuery, PaginatedResult<GetAllSystemkomponenteResponse>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;

        public GetAllSystemkomponenteQueryHandler(IUnitOfWork<int> unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public async Task<PaginatedResult<GetAllSystemkomponenteResponse>> Handle(GetAllSystemkomponenteQuery request, CancellationToken cancellationToken)
        {
            // The specification receives the raw search string; how it matches, and what it does
            // with null, is decided there.
            var filter = new SystemkomponenteFilterSpecification(request.SearchString);
            // The ?. with == true sends a null OrderBy and an empty array alike to the unsorted
            // branch. When sorting, the parts are joined back with commas because Dynamic LINQ
            // takes one clause string such as "Name desc,Version". Both branches repeat the same
            // projection, so a field added to the response must be added to each.
            return request.OrderBy?.Any() == true
                ? await _unitOfWork.Repository<Domain.Entities.Catalog.Systemkomponenten>()
                .Entities
                .Specify(filter)
                .OrderBy(string.Join(",", request.OrderBy))
                .Select(e => new GetAllSystemkomponenteResponse
                {
                    Id = e.Id,
                    Version = e.Version,
                    Name = e.Name,
                    AutomatenArtId = e.AutomatenArtenId,
                    AutomatenArtName = e.AutomatenArten.Name, 
                    WISArtikel = e.WISArtikel,
                    Bezeichnung = e.Bezeichnung,
                    WISPFEP = e.WISPFEP,
                    DefaultPrice = e.DefaultPrice,
                    RNDefaultPrice = e.RNDefaultPrice,
                    SystemkomponentenArtenId = e.SystemkomponentenArtenId,
                    SystemkomponentenArtenName = e.SystemkomponentenArten.Name,
                    ItemReadOnly = e.ItemReadOnly,
                })
                .ToPaginatedListAsync(request.PageNumber, request.PageSize)
                : await _unitOfWork.Repository<Domain.Entities.Catalog.Systemkomponenten>()
                .Entities
                .Specify(filter)
                .Select(e => new GetAllSystemkomponenteResponse
                {
                    Id = e.Id,
                    Version= e.Version,
                    Name = e.Name,
                    AutomatenArtId = e.AutomatenArtenId,
                    AutomatenArtName = e.AutomatenArten.Name,
                    WISArtikel = e.WISArtikel,
                    Bezeichnung = e.Bezeichnung,
                    WISPFEP = e.WISPFEP,
                    DefaultPrice = e.DefaultPrice,
                    RNDefaultPrice = e.RNDefaultPrice,
                    SystemkomponentenArtenId = e.SystemkomponentenArtenId,
                    SystemkomponentenArtenName = e.SystemkomponentenArten.Name,
                    ItemReadOnly = e.ItemReadOnly,
                })
                .ToPaginatedListAsync(request.PageNumber, request.PageSize);
        }
    }
}
