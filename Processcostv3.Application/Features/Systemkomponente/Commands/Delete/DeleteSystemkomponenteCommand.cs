/*
 * Deletes one Systemkomponenten record by Id. It loads the entity, asks the repository to delete
 * it, commits through the unit of work, then answers with the deleted Id. An Id with no stored
 * entity yields a failed Result with a localized message and no write.
 */
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.Systemkomponente.Commands.Delete
{
    public class DeleteSystemkomponenteCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }

      
    }


    internal class DeleteSystemkomponenteCommandHandler : IRequestHandler<DeleteSystemkomponenteCommand, Result<int>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IStringLocalizer<DeleteSystemkomponenteCommandHandler> _localizer;

        public DeleteSystemkomponenteCommandHandler(IUnitOfWork<int> unitOfWork, IStringLocalizer<DeleteSystemkomponenteCommandHandler> localizer)
        {
            _unitOfWork = unitOfWork;
            _localizer = localizer;
        }


        public async Task<Result<int>> Handle(DeleteSystemkomponenteCommand command, CancellationToken cancellationToken)
        {
            var systemkomponente = await _unitOfWork.Repository<Domain.Entities.Catalog.Systemkomponenten>().GetByIdAsync(command.Id);
            // The lookup comes first because the repository's delete takes the entity itself, not
            // the Id.
            if (systemkomponente != null)
            {
                await _unitOfWork.Repository<Domain.Entities.Catalog.Systemkomponenten>().DeleteAsync(systemkomponente);
                // Unlike the VkOrg handlers, the plain Commit removes no cache entry.
                await _unitOfWork.Commit(cancellationToken);
                return await Result<int>.SuccessAsync(systemkomponente.Id, _localizer["Systemkomponente Deleted"]);
            }
            else
            {
                return await Result<int>.FailAsync(_localizer["Systemkomponente Not Found!"]);
            }
        }
    }
}
