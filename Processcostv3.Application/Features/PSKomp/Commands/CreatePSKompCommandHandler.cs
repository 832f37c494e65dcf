/*
 * Adds a pairing of a project id and a Systemkomponenten id with a decimal value. A
 * CreatePSKompCommands carries the three values, and its handler passes them to the repository's
 * CreateAssociationAsync and wraps the returned integer in a success result.
 */
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.PSKomp.Commands
{
    public class CreatePSKompCommandHandler : IRequestHandler<CreatePSKompCommands, Result<int>>
    {
        private readonly IPSKompRepository _repository;

        public CreatePSKompCommandHandler(IPSKompRepository repository)
        {
            _repository = repository;
        }

        public async Task<Result<int>> Handle(CreatePSKompCommands request, CancellationToken cancellationToken)
        {
            // The handler builds no failure result itself: whatever int the repository returns is
            // reported as success. An exception from the repository reaches the caller because
            // nothing here catches it.
            return Result<int>.Success(await _repository.CreateAssociationAsync(request.ProjectId, request.SystemkomponentenId, request.Value));
        }
    }

    public class CreatePSKompCommands :IRequest<Result<int>>
    {
        public int ProjectId { get; }
        public int SystemkomponentenId { get; }
        public decimal Value { get; }
        public CreatePSKompCommands(int projectId, int systemkomponentenId, decimal value)
        {
            ProjectId = projectId;
            SystemkomponentenId = systemkomponentenId;
            Value = value;
        }
    }
}
