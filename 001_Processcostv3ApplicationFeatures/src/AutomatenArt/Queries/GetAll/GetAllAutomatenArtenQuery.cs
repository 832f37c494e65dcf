using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.AutomatenArt.Queries.GetAll
{
    /// <summary>
    /// Requests every machine type.
    /// </summary>
    public class GetAllAutomatenArtenQuery : IRequest<Result<List<GetAllAutomatenArtenResponse>>>
    {
    }

    internal class GetAllAutomatenArtenQueryHandler : IRequestHandler<GetAllAutomatenArtenQuery, Result<List<GetAllAutomatenArtenResponse>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;

        public GetAllAutomatenArtenQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<Result<List<GetAllAutomatenArtenResponse>>> Handle(GetAllAutomatenArtenQuery request, CancellationToken cancellationToken)
        {
            var list = await _unitOfWork.Repository<Domain.Entities.Catalog.AutomatenArten>().GetAllAsync();
            var mappedList = _mapper.Map<List<GetAllAutomatenArtenResponse>>(list);
            return await Result<List<GetAllAutomatenArtenResponse>>.SuccessAsync(mappedList);
        }
    }

    public class GetAllAutomatenArtenResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
