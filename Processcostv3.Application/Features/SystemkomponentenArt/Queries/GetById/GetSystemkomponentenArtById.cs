/*
 * Reads one SystemkomponentenArten entry by Id straight from the repository, without the cache
 * used by the list query, and returns it mapped by AutoMapper in a successful Result.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;

using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetById
{
    /// <summary>
    /// Id of the entry to read; it goes unchanged to GetByIdAsync.
    /// </summary>
    public class GetSystemkomponentenArtByIdQuery : IRequest<Result<GetSystemkomponentenArtByIdResponse>>
    {
        public int Id { get; set; }
    }

    internal class GetSystemkomponentenArtByIdQueryHandler : IRequestHandler<GetSystemkomponentenArtByIdQuery, Result<GetSystemkomponentenArtByIdResponse>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;

        public GetSystemkomponentenArtByIdQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<Result<GetSystemkomponentenArtByIdResponse>> Handle(GetSystemkomponentenArtByIdQuery query, CancellationToken cancellationToken)
        {
            // There is no null check: an unknown Id still gives a success Result, holding whatever
            // the mapper makes of a null source.
            var systemkomponentenArt = await _unitOfWork.Repository<Domain.Entities.Catalog.SystemkomponentenArten>().GetByIdAsync(query.Id);
            var mappedSystemkomponentenArt = _mapper.Map<GetSystemkomponentenArtByIdResponse>(systemkomponentenArt);
            return await Result<GetSystemkomponentenArtByIdResponse>.SuccessAsync(data: mappedSystemkomponentenArt);
        }
    }
}
