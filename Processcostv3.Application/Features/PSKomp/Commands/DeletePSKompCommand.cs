using MediatR;

namespace Processcostv3.Application.Features.PSKomp.Commands
{
    /// <summary>
    /// Command to delete the PSKomp entity.
    /// </summary>
    public class DeletePSKompCommand : IRequest<bool>
    {
        public int ProjectId { get; }
        public int SystemkomponentenId { get; }
        public DeletePSKompCommand(int projectId, int systemkomponentenId)
        {
            ProjectId = projectId;
            SystemkomponentenId = systemkomponentenId;
        }
    }

    /// <summary>
    /// Handler for the DeletePSKompCommand.
    /// </summary>
    public partial class DeletePSKompHandler : IRequestHandler<DeletePSKompCommand, bool>
    {
    }
}
