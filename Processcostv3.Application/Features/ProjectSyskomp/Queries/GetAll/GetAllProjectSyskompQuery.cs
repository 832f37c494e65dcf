/*
 * Returns every project–system-component link as a list of response objects. The handler first
 * asks LazyCache for the entity list under the key "all-projectsyskomp", and only when that key is
 * missing does it call the repository's GetAllAsync and store the result. The entities are then
 * mapped with AutoMapper and wrapped in a successful Result. The delete command removes the same
 * key after committing, so the next query reloads from the repository.
 */
using AutoMapper;
using LazyCache;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using static Processcostv3.Shared.Constants.Permission.Permissions;

namespace Processcostv3.Application.Features.ProjectSyskomp.Queries.GetAll
{
    public class GetAllProjectSyskompQuery : IRequest<Result<List<GetAllProjectSyskompResponse>>>
    {

    }

    internal class GetAllProjectSyskompQueryHandler : IRequestHandler<GetAllProjectSyskompQuery, Result<List<GetAllProjectSyskompResponse>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;
        private readonly LazyCache.IAppCache _cache;

        public GetAllProjectSyskompQueryHandler( IUnitOfWork<int> unitOfWork, IMapper mapper, LazyCache.IAppCache cache)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _cache = cache;
        }
        public async Task<Result<List<GetAllProjectSyskompResponse>>> Handle(GetAllProjectSyskompQuery request, CancellationToken cancellationToken)
        {
            // The key must match the one the delete handler removes; if it differs, deleted links
            // keep being served from the cache.
            var projectsyskomp = await _cache.GetOrAddAsync("all-projectsyskomp", () => _unitOfWork.Repository<Domain.Entities.Catalog.ProjectSyskomps>().GetAllAsync());
            var mappedProjectSyskomp = _mapper.Map<List<GetAllProjectSyskompResponse>>(projectsyskomp);
            return await Result<List<GetAllProjectSyskompResponse>>.SuccessAsync(mappedProjectSyskomp);
        }
    }
}
