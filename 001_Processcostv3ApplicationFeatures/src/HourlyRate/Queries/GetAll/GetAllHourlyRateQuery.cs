using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.HourlyRate.Queries.GetAll
{
    /// <summary>
    /// Requests every default hourly rate.
    /// </summary>
    public class GetAllHourlyRateQuery : IRequest<Result<List<GetAllHourlyRateResponse>>>
    {
    }

    internal class GetAllHourlyRateQueryHandler : IRequestHandler<GetAllHourlyRateQuery, Result<List<GetAllHourlyRateResponse>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;

        public GetAllHourlyRateQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<Result<List<GetAllHourlyRateResponse>>> Handle(GetAllHourlyRateQuery request, CancellationToken cancellationToken)
        {
            var list = await _unitOfWork.Repository<Domain.Entities.Catalog.HourlyRate>().GetAllAsync();
            var mappedList = _mapper.Map<List<GetAllHourlyRateResponse>>(list);
            return await Result<List<GetAllHourlyRateResponse>>.SuccessAsync(mappedList);
        }
    }

    public class GetAllHourlyRateResponse
    {
        public int Id { get; set; }
        public decimal TeilDefValue { get; set; }
        public decimal TeilDefValueRN { get; set; }
    }
}
