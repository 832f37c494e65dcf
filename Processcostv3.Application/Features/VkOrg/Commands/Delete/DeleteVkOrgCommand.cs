/*
 * Deletes one vkORG organisation by Id. The entity is loaded, handed to the repository's delete
 * and committed, and its Id is returned in a successful Result. An unknown Id gives a failed
 * Result with a localized message; then nothing is committed and the cache is left as is.
 */
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;

using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.VkOrg.Commands.Delete
{
    public class DeleteVkOrgCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }
    }

    internal class DeleteVkOrgCommandHandler : IRequestHandler<DeleteVkOrgCommand, Result<int>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IStringLocalizer<DeleteVkOrgCommandHandler> _localizer;
        public DeleteVkOrgCommandHandler(IUnitOfWork<int> unitOfWork, IStringLocalizer<DeleteVkOrgCommandHandler> localizer)
        {
            _unitOfWork = unitOfWork;
            _localizer = localizer;

        }

        public async Task<Result<int>> Handle(DeleteVkOrgCommand command, CancellationToken cancellationToken)
        {
            // The entity is needed because DeleteAsync takes the object, and the lookup also
            // decides between the success and not-found results.
            var vkOrg = await _unitOfWork.Repository<Domain.Entities.Catalog.vkORG>().GetByIdAsync(command.Id);
            if (vkOrg != null)
            {
                await _unitOfWork.Repository<Domain.Entities.Catalog.vkORG>().DeleteAsync(vkOrg);
                // Clears the cached list, so the deleted organisation leaves it.
                await _unitOfWork.CommitAndRemoveCache(cancellationToken, VkOrgCacheKey.GetAllCacheKey);
                return await Result<int>.SuccessAsync(vkOrg.Id, _localizer["Organisation Deleted"]);
            }
            else
            {
                return await Result<int>.FailAsync(_localizer["Organisation Not Found!"]);
            }
        }
    }
}
