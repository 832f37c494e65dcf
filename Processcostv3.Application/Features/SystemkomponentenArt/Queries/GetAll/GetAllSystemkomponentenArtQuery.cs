/*
 * Lists all SystemkomponentenArten, served from LazyCache under
 * SystemkomponentenArtCacheKey.GetAllCacheKey and mapped by AutoMapper into a successful Result.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LazyCache;
using static LazyCache.AppCacheExtensions;

namespace Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll
{
    public class GetAllSystemkomponentenArtenQuery : IRequest<Result<List<GetAllSystemkomponentenArtenResponse>>>
    {
    }

    internal class GetAllSystemkomponentenArtenQueryHandler : IRequestHandler<GetAllSystemkomponentenArtenQuery, Result<List<GetAllSystemkomponentenArtenResponse>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IAppCache _cache;

        public GetAllSystemkomponentenArtenQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper, IAppCache cache)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _cache = cache;
        }

        public async Task<Result<List<GetAllSystemkomponentenArtenResponse>>> Handle(GetAllSystemkomponentenArtenQuery request, CancellationToken cancellationToken)
        {
            // GetOrAddAsync runs the repository load only when the key holds no entry. Later calls
            // reuse the stored entity list until that key is removed, so table changes show only
            // after such removal. Mapping happens after the cache read, so each call gets new
            // response objects while the entities themselves are shared.
            var cachedList = await _cache.GetOrAddAsync(SystemkomponentenArtCacheKey.GetAllCacheKey, () => _unitOfWork.Repository<Domain.Entities.Catalog.SystemkomponentenArten>().GetAllAsync());
            var mappedSystemKomponentenArt = _mapper.Map<List<GetAllSystemkomponentenArtenResponse>>(cachedList);
            return await Result<List<GetAllSystemkomponentenArtenResponse>>.SuccessAsync(data: mappedSystemKomponentenArt);
        }
    }
}
