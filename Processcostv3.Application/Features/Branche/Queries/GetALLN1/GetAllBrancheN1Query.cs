/*
 * Asks MediatR for the Branche list as GetAllBrancheN1Response items. The handler only passes the
 * unit of work and mapper to GetAllQueryHandler, typed with the Branche entity and this response.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;

namespace Processcostv3.Application.Features.Branche.Queries.GetALLN1
{
    /// <summary>
    /// Requests every Branche with the SubBranche it belongs to.
    /// </summary>
    public class GetAllBrancheN1Query : IRequest<Result<List<GetAllBrancheN1Response>>>
    {
    }

    internal class GetAllBrancheN1QueryHandler : GetAllQueryHandler<GetAllBrancheN1Query, Domain.Entities.Catalog.Branche, GetAllBrancheN1Response>
    {
        public GetAllBrancheN1QueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
            : base(unitOfWork, mapper)
        {
        }
    }

    public class GetAllBrancheN1Response
    {
        public int Id { get; set; }
        public string BrancheName { get; set; }
        /// <summary>
        /// AutoMapper fills this by name, either from a SubBrancheId property on Branche or by
        /// flattening SubBranche.Id.
        /// </summary>
        public int SubBrancheId { get; set; }
    }
}
