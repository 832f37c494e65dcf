/*
 * Deletes a SubBranche only when the branch repository reports it unused. The usage check runs
 * first, then the entity is loaded, deleted and committed, and the "all-subbranches" cache entry
 * is removed so the cached list drops it.
 */
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Application.Interfaces.Repositories;
using System.Threading;
using System.Threading.Tasks;
using Processcostv3.Shared.Wrapper;
using System;

namespace  Processcostv3.Application.Features.SubBranche.Commands.Delete
{
    public class DeleteSubBrancheCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }
    }

    internal class DeleteSubBrancheCommandHandler : IRequestHandler<DeleteSubBrancheCommand, Result<int>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IBrancheRepository _brancheRepository;
        private readonly IStringLocalizer<DeleteSubBrancheCommandHandler> _localizer;
        public DeleteSubBrancheCommandHandler(IUnitOfWork<int> unitOfWork, IBrancheRepository brancheRepository, IStringLocalizer<DeleteSubBrancheCommandHandler> localizer)
        {
            _unitOfWork = unitOfWork;
            _brancheRepository = brancheRepository;
            _localizer = localizer;
        }

        public async Task<Result<int>> Handle(DeleteSubBrancheCommand command, CancellationToken cancellationToken)
        {
            // The usage check comes before the lookup, so an Id that is in use fails with Deletion
            // Not Allowed before existence is checked. For example, if Id 5 is used by a branch,
            // that message comes back and nothing is deleted.
            bool isSubBrancheUsed = await _brancheRepository.IsSubBrancheUsed(command.Id);
            if (!isSubBrancheUsed)
            {
                var subBranche = await _unitOfWork.Repository<Processcostv3.Domain.Entities.Catalog.SubBranche>().GetByIdAsync(command.Id);
                if (subBranche != null)
                {
                    await _unitOfWork.Repository<Processcostv3.Domain.Entities.Catalog.SubBranche>().DeleteAsync(subBranche);
                    await _unitOfWork.CommitAndRemoveCache(cancellationToken, "all-subbranches");
                    // The returned Id is taken from the loaded entity, which was fetched by
                    // command.Id.
                    return await Result<int>.SuccessAsync(subBranche.Id, _localizer["SubBranche Deleted!"]);

                }
                else
                {
                    // Reached for an unused Id that the repository cannot find; nothing is
                    // committed on this path.
                    return await Result<int>.FailAsync(_localizer["SubBranche Not Found!"]);
                }
            }
            else
            {
                return await Result<int>.FailAsync(_localizer["Deletion Not Allowed!"]);
            }
        }
    }
}
