/*
 * Creates or renames a vkORG organisation. An Id of 0 makes AutoMapper build a new entity from the
 * command, which is then added. Any other Id loads the stored entity and overwrites vkOrgName when
 * the command supplies one. Either path commits through CommitAndRemoveCache with
 * VkOrgCacheKey.GetAllCacheKey, so the list that GetAllVkOrgQueryHandler keeps under that key is
 * dropped and reloaded on its next call. A missing Id yields a failed Result with a localized
 * message and no write.
 */
using AutoMapper;
using Microsoft.Extensions.Localization;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.VkOrg.Commands.AddEdit
{
    public class AddEditVkOrgCommands : IRequest<Result<int>>
    {
        public int Id { get; set; }

        /// <summary>
        /// Required marks the name for validators that read data annotations; the handler itself
        /// does not check it.
        /// </summary>
        [Required]
        public string vkOrgName { get; set; }
    }

    internal class AddEditVkOrgCommandHandler : IRequestHandler<AddEditVkOrgCommands, Result<int>>
    {
        private readonly IMapper _mapper;
        private readonly IStringLocalizer<AddEditVkOrgCommandHandler> _localizer;
        private readonly IUnitOfWork<int> _unitOfWork;

        public AddEditVkOrgCommandHandler(IUnitOfWork<int> unitOfWork, IMapper mapper, IStringLocalizer<AddEditVkOrgCommandHandler> localizer)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _localizer = localizer;
        }

        public async Task<Result<int>> Handle(AddEditVkOrgCommands command, CancellationToken cancellationToken)
        {
            if (command.Id == 0)
            {
                var vkOrg = _mapper.Map<Domain.Entities.Catalog.vkORG>(command);
                await _unitOfWork.Repository<Domain.Entities.Catalog.vkORG>().AddAsync(vkOrg);
                await _unitOfWork.CommitAndRemoveCache(cancellationToken, VkOrgCacheKey.GetAllCacheKey);
                return await Result<int>.SuccessAsync(vkOrg.Id, _localizer["Organisation Saved"]);
            }
            else
            {
                var vkOrg = await _unitOfWork.Repository<Domain.Entities.Catalog.vkORG>().GetByIdAsync(command.Id);
                if (vkOrg != null)
                {
                    // A null name keeps the stored one; an empty string still replaces it.
                    vkOrg.vkOrgName = command.vkOrgName ?? vkOrg.vkOrgName;
                    await _unitOfWork.Repository<Domain.Entities.Catalog.vkORG>().UpdateAsync(vkOrg);
                    await _unitOfWork.CommitAndRemoveCache(cancellationToken, VkOrgCacheKey.GetAllCacheKey);
                    return await Result<int>.SuccessAsync(vkOrg.Id, _localizer["Organisation Updated"]);
                }
                else
                {
                    return await Result<int>.FailAsync(_localizer["Organisation Not Found!"]);
                }
            }
        }
    }
}
