using Processcostv3.Application.Interfaces.Repositories;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.PSKomp.Commands
{
    public partial class DeletePSKompHandler
    {
        private readonly IPSKompRepository _repository;

        public DeletePSKompHandler(IPSKompRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// True when a link with the command's project and component pair was removed.
        /// </summary>
        public async Task<bool> Handle(DeletePSKompCommand request, CancellationToken cancellationToken)
        {
            return await _repository.RemoveAssociationAsync(request.ProjectId, request.SystemkomponentenId) > 0;
        }
    }
}
