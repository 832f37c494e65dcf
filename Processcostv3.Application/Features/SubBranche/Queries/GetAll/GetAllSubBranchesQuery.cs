/*
 * Returns every SubBranche as an id-and-name pair, reading through LazyCache under the key
 * "all-subbranches". The add, edit and delete handlers remove that same key after committing, so
 * any change forces the next call to reload from the repository.
 */
using AutoMapper;
using LazyCache;
using MediatR;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Application.Interfaces.Repositories;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System;

using static Processcostv3.Application.Features.SubBranche.Queries.GetAll.GetAllSubBranchesQuery;
using Processcostv3.Shared.Wrapper;


namespace  Processcostv3.Application.Features.SubBranche.Queries.GetAll
{
    public class GetAllSubBranchesQuery : IRequest<Result<List<GetAllSubBranchesResponse>>>
    {
    }

    internal class GetAllSubBranchesCachedQueryHandler : IRequestHandler<GetAllSubBranchesQuery, Result<List<GetAllSubBranchesResponse>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IAppCache _cache;

        public GetAllSubBranchesCachedQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper, IAppCache cache)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _cache = cache;
        }

        public async Task<Result<List<GetAllSubBranchesResponse>>> Handle(GetAllSubBranchesQuery request, CancellationToken cancellationToken)
        {
            // The query is wrapped in a delegate so the repository is hit only when the cache has
            // no entry for the key.
            Func<Task<List<Processcostv3.Domain.Entities.Catalog.SubBranche>>> getAllSubBranches = () => _unitOfWork.Repository<Processcostv3.Domain.Entities.Catalog.SubBranche>().GetAllAsync();
            var subbranches = await _cache.GetOrAddAsync("all-subbranches", getAllSubBranches);
            // Mapping runs on every call, cached or not, so each caller gets new response objects
            // while the entity list itself comes from the cache.
            var mappedSubBranch = _mapper.Map<List<GetAllSubBranchesResponse>>(subbranches);
            return await Result<List<GetAllSubBranchesResponse>>.SuccessAsync(mappedSubBranch);
        }
    }

    public class GetAllSubBranchesResponse
    {
        public int Id { get; set; }
        public string SubBrancheName { get; set; }
    }
}
