/*
 * Loads one SubBranche by key through the unit of work's generic repository and returns it, mapped
 * to an id-and-name response, inside a success result.
 */
using MediatR;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Application.Interfaces.Repositories;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using Processcostv3.Shared.Wrapper;
using System;

namespace Processcostv3.Application.Features.SubBranche.Queries.GetById
{
    public class GetSubBrancheByIdQuery : IRequest<Result<GetSubBrancheByIdResponse>>
    {
        public int Id { get; set; }
    }

    internal class GetSubBrancheByIdQueryHandler : IRequestHandler<GetSubBrancheByIdQuery, Result<GetSubBrancheByIdResponse>>
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork<int> _unitOfWork;
        public GetSubBrancheByIdQueryHandler(IMapper mapper, IUnitOfWork<int> unitOfWork)
        {
            _mapper = mapper;
            _unitOfWork = unitOfWork;
        }
        public async Task<Result<GetSubBrancheByIdResponse>> Handle(GetSubBrancheByIdQuery query, CancellationToken cancellationToken)
        {
            // The full namespace path is needed because SubBranche alone resolves to the
            // Features.SubBranche namespace here.
            var subBranche = await _unitOfWork.Repository<Processcostv3.Domain.Entities.Catalog.SubBranche>().GetByIdAsync(query.Id);
            var mappedSubBranche = _mapper.Map<GetSubBrancheByIdResponse>(subBranche);
            // There is no not-found branch: the mapped value is wrapped as success whatever
            // GetByIdAsync returned, and the cache is not consulted.
            return await Result<GetSubBrancheByIdResponse>.SuccessAsync(mappedSubBranche);
        }
    }

    public class GetSubBrancheByIdResponse
    {
        public int Id { get; set; }
        public string SubBrancheName { get; set; }
    }
}
