/*
 * Deletes one SystemkomponentenArten by Id. The handler loads the record through the unit of work,
 * deletes and commits it when found, and returns a localized failure when the lookup comes back
 * empty.
 */
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Application.Interfaces.Repositories;
using System.Threading;
using System.Threading.Tasks;
using Processcostv3.Shared.Wrapper;
using System;

namespace  Processcostv3.Application.Features.SystemkomponentenArt.Commands.Delete
{
    internal class DeleteSystemkomponentenArtCommandHandler : IRequestHandler<DeleteSystemkomponentenArtCommand, Result<int>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IStringLocalizer<DeleteSystemkomponentenArtCommandHandler> _localizer;
        public DeleteSystemkomponentenArtCommandHandler(IUnitOfWork<int> unitOfWork, IStringLocalizer<DeleteSystemkomponentenArtCommandHandler> localizer)
        {
            _unitOfWork = unitOfWork;
            _localizer = localizer;
        }

        public async Task<Result<int>> Handle(DeleteSystemkomponentenArtCommand command, CancellationToken cancellationToken)
        {
            // Only existence is checked before deleting; the id in the result is taken from the
            // loaded record.
            var systemkomponentenArt = await _unitOfWork.Repository<SystemkomponentenArten>().GetByIdAsync(command.Id);
            if (systemkomponentenArt != null) {
                await _unitOfWork.Repository<SystemkomponentenArten>().DeleteAsync(systemkomponentenArt);
                // Clears the cached list in the same step, so the deleted kind leaves it.
                await _unitOfWork.CommitAndRemoveCache(cancellationToken, SystemkomponentenArtCacheKey.GetAllCacheKey);
                return await Result<int>.SuccessAsync(systemkomponentenArt.Id, _localizer["SystemkomponentenArt Deleted"]);
            } else {
                // Nothing is deleted or evicted on this path, so the cached list stays as it was.
                return await Result<int>.FailAsync(_localizer["SystemkomponentenArt Not Found!"]);
            }
        }
    }
}
