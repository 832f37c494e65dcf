/*
 * Fetches one Systemkomponenten record by Id and returns it, mapped by AutoMapper to
 * GetSystemkomponenteByIdResponse, inside a successful Result.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;

using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.Systemkomponente.Queries.GetById
{
    public class GetSystemkomponenteByIdQuery : IRequest<Result<GetSystemkomponenteByIdResponse>>
    {
        public int Id { get; set; }
    }

    internal class GetSystemkomponenteByIdQueryHandler : IRequestHandler<GetSystemkomponenteByIdQuery, Result<GetSystemkomponenteByIdResponse>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;

        public GetSystemkomponenteByIdQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<Result<GetSystemkomponenteByIdResponse>> Handle(GetSystemkomponenteByIdQuery query, CancellationToken cancellationToken)
        {
            // No not-found check follows, unlike the delete handler. When the lookup finds
            // nothing, the Result is still a success and carries whatever the mapper produces for
            // a null source.
            var systemkomponente = await _unitOfWork.Repository<Domain.Entities.Catalog.Systemkomponenten>().GetByIdAsync(query.Id);
            // The response uses AutomatenArtId and AutomatenArtName while the entity has
            // AutomatenArtenId, so those fields rely on the configured map rather than on matching
            // names.
            var mappedSystemkomponente = _mapper.Map<GetSystemkomponenteByIdResponse>(systemkomponente);
            return await Result<GetSystemkomponenteByIdResponse>.SuccessAsync(data: mappedSystemkomponente);
        }
    }
}
