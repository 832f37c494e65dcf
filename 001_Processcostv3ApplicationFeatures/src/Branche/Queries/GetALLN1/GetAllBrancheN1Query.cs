using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.Branche.Queries.GetALLN1
{
    /// <summary>
    /// Requests every Branche with the SubBranche it belongs to.
    /// </summary>
    public class GetAllBrancheN1Query : IRequest<Result<List<GetAllBrancheN1Response>>>
    {
    }

    internal class GetAllBrancheN1QueryHandler : IRequestHandler<GetAllBrancheN1Query, Result<List<GetAllBrancheN1Response>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;

        public GetAllBrancheN1QueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<Result<List<GetAllBrancheN1Response>>> Handle(GetAllBrancheN1Query request, CancellationToken cancellationToken)
        {
            var list = await _unitOfWork.Repository<Domain.Entities.Catalog.Branche>().GetAllAsync();
            var mappedList = _mapper.Map<List<GetAllBrancheN1Response>>(list);
            return await Result<List<GetAllBrancheN1Response>>.SuccessAsync(mappedList);
        }
    }

    public class GetAllBrancheN1Response
    {
        public int Id { get; set; }
        public string BrancheName { get; set; }
        public int SubBrancheId { get; set; }
    }
}
