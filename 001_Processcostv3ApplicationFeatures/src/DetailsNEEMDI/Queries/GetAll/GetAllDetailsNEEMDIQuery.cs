using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.DetailsNEEMDI.Queries.GetAll
{
    /// <summary>
    /// Requests every default step time.
    /// </summary>
    public class GetAllDetailsNEEMDIQuery : IRequest<Result<List<GetAllDetailsNEEMDIResponse>>>
    {
    }

    internal class GetAllDetailsNEEMDIQueryHandler : IRequestHandler<GetAllDetailsNEEMDIQuery, Result<List<GetAllDetailsNEEMDIResponse>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;

        public GetAllDetailsNEEMDIQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<Result<List<GetAllDetailsNEEMDIResponse>>> Handle(GetAllDetailsNEEMDIQuery request, CancellationToken cancellationToken)
        {
            var list = await _unitOfWork.Repository<Domain.Entities.Catalog.DetailsNEEMDI>().GetAllAsync();
            var mappedList = _mapper.Map<List<GetAllDetailsNEEMDIResponse>>(list);
            return await Result<List<GetAllDetailsNEEMDIResponse>>.SuccessAsync(mappedList);
        }
    }

    public class GetAllDetailsNEEMDIResponse
    {
        public int Id { get; set; }
        public string SubProcess { get; set; }
        public string ProcessStep { get; set; }
        public decimal NEValue { get; set; }
        public decimal EMValue { get; set; }
        public decimal DIValue { get; set; }
        public decimal NEValueRN { get; set; }
        public decimal EMValueRN { get; set; }
        public decimal DIValueRN { get; set; }
    }
}
