/*
 * Lists all vkORG organisations from LazyCache under VkOrgCacheKey.GetAllCacheKey. It loads them
 * from the repository only on a cache miss and returns them mapped by AutoMapper in a successful
 * Result.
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

namespace Processcostv3.Application.Features.VkOrg.Queries.GetAll
{


    internal class GetAllVkOrgQueryHandler : IRequestHandler<GetAllVkOrgQuery, Result<List<GetAllVkOrgResponse>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IAppCache _cache;

        public GetAllVkOrgQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper, IAppCache cache)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _cache = cache;
        }

        public async Task<Result<List<GetAllVkOrgResponse>>> Handle(GetAllVkOrgQuery request, CancellationToken cancellationToken)
        {
          
               // The add, edit and delete handlers remove this key on commit, so the next call
               // after any of them loads again. A write that does not go through
               // CommitAndRemoveCache with this key won't show here until the key is removed.
               var cachedList = await _cache.GetOrAddAsync(VkOrgCacheKey.GetAllCacheKey, () => _unitOfWork.Repository<Domain.Entities.Catalog.vkORG>().GetAllAsync());
                var mappedVkOrg = _mapper.Map<List<GetAllVkOrgResponse>>(cachedList);
                return await Result<List<GetAllVkOrgResponse>>.SuccessAsync(data: mappedVkOrg);

            
        }
    }
}
