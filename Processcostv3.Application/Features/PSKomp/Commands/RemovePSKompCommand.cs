/*
 * Removes a pairing of a project id and a Systemkomponenten id. RemovePSKompCommands holds the two
 * ids that identify the pairing, and RemovePSKompCommandHandler hands them to the repository's
 * RemoveAssociationAsync.
 */
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.PSKomp.Commands
{
    /// <summary>
    /// Both ids are set only through the constructor and cannot change afterwards.
    /// </summary>
    public class RemovePSKompCommands : IRequest<Result<int>>
    {
        public int ProjectId { get; }
        public int SystemkomponentenId { get; }
        public RemovePSKompCommands(int projectId, int systemkomponentenId)
        {
            ProjectId = projectId;
            SystemkomponentenId = systemkomponentenId;
        }
    }

    /// <summary>
    /// Handler for the RemovePSKompCommand.
    /// </summary>
    public class RemovePSKompCommandHandler : IRequestHandler<RemovePSKompCommands, Result<int>>
    {
        private readonly IPSKompRepository _repository;

        public RemovePSKompCommandHandler(IPSKompRepository repository)
        {
            _repository = repository;
        }

        public async Task<Result<int>> Handle(RemovePSKompCommands request, CancellationToken cancellationToken)
        {
            // The repository's int is passed through as the success value; this handler adds no
            // not-found check of its own.
            return Result<int>.Success(await _repository.RemoveAssociationAsync(request.ProjectId, request.SystemkomponentenId));
        }
    }
}
