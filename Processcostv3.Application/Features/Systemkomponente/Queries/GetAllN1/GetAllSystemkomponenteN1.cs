/*
 * Returns every Systemkomponenten record, unpaged and unfiltered, in a single successful Result.
 * The handler reads all entities through the unit of work's repository. AutoMapper then turns the
 * entity list into GetAllSystemkomponenteN1Response items, so which fields get filled, including
 * the two type names, depends on the configured map.
 */
using AutoMapper;
using Microsoft.Extensions.Localization;
using MediatR;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LazyCache;
using static LazyCache.AppCacheExtensions;

namespace Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1
{
    /// <summary>
    /// Carries no parameters; sending it always asks for the full list.
    /// </summary>
    public class GetAllSystemkomponenteN1Query : IRequest<Result<List<GetAllSystemkomponenteN1Response>>>
    {
    }

    internal class GetAllSystemkomponenteN1QueryHandler : IRequestHandler<GetAllSystemkomponenteN1Query, Result<List<GetAllSystemkomponenteN1Response>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IAppCache _cache;

        public GetAllSystemkomponenteN1QueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper, IAppCache cache)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _cache = cache;
        }

        public async Task<Result<List<GetAllSystemkomponenteN1Response>>> Handle(GetAllSystemkomponenteN1Query request, CancellationToken cancellationToken)
        {
            // This reads from the repository on every call. No cache entry is used here, despite
            // the injected cache.
            var systemkomponenten = await _unitOfWork.Repository<Domain.Entities.Catalog.Systemkomponenten>().GetAllAsync();
            var mappedSystemKomponente = _mapper.Map<List<GetAllSystemkomponenteN1Response>>(systemkomponenten);
            // The Result is a success in every case that returns; with no records stored, the list
            // is just empty.
            return await Result<List<GetAllSystemkomponenteN1Response>>.SuccessAsync(data: mappedSystemKomponente);
            

        }
    }
}
