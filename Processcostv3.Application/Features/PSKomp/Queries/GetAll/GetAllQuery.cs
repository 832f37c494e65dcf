/*
 * Lists all PSkomp records in response form. An empty GetAllPSKompQuery triggers the handler,
 * which loads every entity through IPSKompRepository.GetAllAsync and lets AutoMapper turn the list
 * into GetAllPSKompResponse items holding a project id, a Systemkomponenten id and a value.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Application.Interfaces.Repositories;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Application.Features.PSKomp.Queries.GetAll
{
    public class GetAllPSKompQuery : IRequest<Result<List<GetAllPSKompResponse>>>
    {
    }
    internal class GetAllPSKompQueryHandler : IRequestHandler<GetAllPSKompQuery, Result<List<GetAllPSKompResponse>>>
    {
        private readonly IMapper _mapper;
        private readonly IPSKompRepository _repository;
        public GetAllPSKompQueryHandler(IPSKompRepository repository, IMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
        }
        public async Task<Result<List<GetAllPSKompResponse>>> Handle(GetAllPSKompQuery request, CancellationToken cancellationToken)
        {
            var psKomps = await _repository.GetAllAsync();
            // An empty repository result maps to an empty list and still succeeds.
            var mappedPsKomps = _mapper.Map<List<GetAllPSKompResponse>>(psKomps);
            return await Result<List<GetAllPSKompResponse>>.SuccessAsync(mappedPsKomps);
        }
    }

    /// <summary>
    /// Besides carrying results, this type is itself an IRequest whose reply is the raw PSkomp
    /// list, and GetAllPSKompsHandler answers it.
    /// </summary>
    public class GetAllPSKompResponse : IRequest<Result<List<PSkomp>>>
    {
        public int ProjectId { get; set; }
        public int SystemkomponentenId { get; set; }
        public decimal Value { get; set; }
    }
}
