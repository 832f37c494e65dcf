/*
 * Creates or renames a SystemkomponentenArten record. An Id of 0 maps the command into a new
 * entity and adds it, and any other Id loads the existing record and changes its Name. Both
 * successful paths commit through the unit of work and remove the list entry under
 * SystemkomponentenArtCacheKey.GetAllCacheKey. Each outcome is reported as a Result<int> with a
 * localized message.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Application.Interfaces.Repositories;
using System.Threading;
using System.Threading.Tasks;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Application.Features.SystemkomponentenArt.Commands.AddEdit
{
    public class AddEditSystemkomponentenArtCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }
        /// <summary>
        /// On update, a null Name leaves the stored name unchanged, while an empty string
        /// overwrites it.
        /// </summary>
        public string Name { get; set; }
    }

    internal class AddEditSystemkomponentenArtCommandHandler : IRequestHandler<AddEditSystemkomponentenArtCommand, Result<int>>
    {
        private readonly IMapper _mapper;
        private readonly IStringLocalizer<AddEditSystemkomponentenArtCommandHandler> _localizer;
        private readonly IUnitOfWork<int> _unitOfWork;
        public AddEditSystemkomponentenArtCommandHandler(IUnitOfWork<int> unitOfWork, IMapper mapper, IStringLocalizer<AddEditSystemkomponentenArtCommandHandler> localizer)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _localizer = localizer;
        }

        public async Task<Result<int>> Handle(AddEditSystemkomponentenArtCommand command, CancellationToken cancellationToken)
        {
            // 0 marks a command for a record that has not been saved yet.
            if (command.Id == 0)
            {
                var systemkomponentenArt = _mapper.Map<SystemkomponentenArten>(command);
                await _unitOfWork.Repository<SystemkomponentenArten>().AddAsync(systemkomponentenArt);
                await _unitOfWork.CommitAndRemoveCache(cancellationToken, SystemkomponentenArtCacheKey.GetAllCacheKey);
                // The Id is read after the commit, so the success value is the key of the saved
                // row.
                return await Result<int>.SuccessAsync(systemkomponentenArt.Id, _localizer["SystemkomponentenArt Saved"]);
            }
            else
            {
                var systemkomponentenArt = await _unitOfWork.Repository<SystemkomponentenArten>().GetByIdAsync(command.Id);
                if (systemkomponentenArt != null)
                {
                    systemkomponentenArt.Name = command.Name ?? systemkomponentenArt.Name;
                    await _unitOfWork.Repository<SystemkomponentenArten>().UpdateAsync(systemkomponentenArt);
                    await _unitOfWork.CommitAndRemoveCache(cancellationToken, SystemkomponentenArtCacheKey.GetAllCacheKey);
                    return await Result<int>.SuccessAsync(systemkomponentenArt.Id, _localizer["SystemkomponentenArt Updated"]);
                }
                else
                {
                    // Reached when a non-zero Id has no stored record; nothing is written or
                    // evicted.
                    return await Result<int>.FailAsync(_localizer["SystemkomponentenArt Not Found!"]);
                }
            }
        }
    }
}
