/*
 * Asks MediatR for all AutomatenArten as GetAllAutomatenArtenResponse items. The handler adds no
 * logic of its own: it passes the unit of work and mapper to GetAllQueryHandler, typed with the
 * entity and the response.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;

namespace Processcostv3.Application.Features.AutomatenArt.Queries.GetAll
{
    /// <summary>
    /// Requests every machine type.
    /// </summary>
    public class GetAllAutomatenArtenQuery : IRequest<Result<List<GetAllAutomatenArtenResponse>>>
    {
    }

    internal class GetAllAutomatenArtenQueryHandler : GetAllQueryHandler<GetAllAutomatenArtenQuery, Domain.Entities.Catalog.AutomatenArten, GetAllAutomatenArtenResponse>
    {
        public GetAllAutomatenArtenQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
            : base(unitOfWork, mapper)
        {
        }
    }

    /// <summary>
    /// Id and Name are copied by name from AutomatenArten through its map in CatalogProfile.
    /// </summary>
    public class GetAllAutomatenArtenResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
