/*
 * Answers a GetAllPSKompResponse sent as a MediatR request with every PSkomp entity from the
 * repository, unmapped; the properties on the incoming object are never read.
 */
using MediatR;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace Processcostv3.Application.Features.PSKomp.Commands
{
    public class GetAllPSKompsHandler : IRequestHandler<GetAllPSKompResponse, Result<List<PSkomp>>>
    {
        private readonly IPSKompRepository _repository;

        public GetAllPSKompsHandler(IPSKompRepository repo)
        {
            _repository = repo;
        }
        public async Task<Result<List<PSkomp>>> Handle(GetAllPSKompResponse request, CancellationToken cancellationToken)
        {
            // The list goes back as the repository returned it, so callers get domain entities
            // rather than the response shape that GetAllPSKompQuery produces.
            var pskompList = await _repository.GetAllAsync();
            return Result<List<PSkomp>>.Success(pskompList);
        }
    }
}
