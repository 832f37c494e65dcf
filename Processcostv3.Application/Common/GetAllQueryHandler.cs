using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Contracts;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features
{
    /// <summary>
    /// Reads every row of one table and maps it to the list response; the list queries of the
    /// project dialog's lookups share it.
    /// </summary>
    internal abstract class GetAllQueryHandler<TQuery, TEntity, TResponse> : IRequestHandler<TQuery, Result<List<TResponse>>>
        where TQuery : IRequest<Result<List<TResponse>>>
        where TEntity : AuditableEntity<int>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;

        protected GetAllQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<Result<List<TResponse>>> Handle(TQuery request, CancellationToken cancellationToken)
        {
            var list = await _unitOfWork.Repository<TEntity>().GetAllAsync();
            var mappedList = _mapper.Map<List<TResponse>>(list);
            return await Result<List<TResponse>>.SuccessAsync(mappedList);
        }
    }
}
