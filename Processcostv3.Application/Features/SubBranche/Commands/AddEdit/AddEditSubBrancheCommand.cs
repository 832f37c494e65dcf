/*
 * Creates or renames a SubBranche record from one command. An Id of 0 inserts a new entity mapped
 * from the command, and any other Id updates the stored one. Both successful paths commit and drop
 * the "all-subbranches" cache entry that the cached list query fills.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Localization;
using System.Runtime.Versioning;
using Processcostv3.Application.Interfaces.Repositories;
using System.Threading;
using System.Threading.Tasks;
using Processcostv3.Shared.Wrapper;
using System;
using System.ComponentModel.DataAnnotations;

namespace Processcostv3.Application.Features.SubBranche.Commands.AddEdit
{
    public class AddEditSubBrancheCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }
        /// <summary>
        /// Marked required for model validation, yet the handler still tolerates a null name on
        /// update.
        /// </summary>
        [Required]
        public string SubBrancheName { get; set; }
    }


    internal class AddEditSubBrancheCommandHandler : IRequestHandler<AddEditSubBrancheCommand, Result<int>>
    {
        private readonly IMapper _mapper;
        private readonly IStringLocalizer<AddEditSubBrancheCommand> _localizer;
        private readonly IUnitOfWork<int> _unitOfWork;
        public AddEditSubBrancheCommandHandler(IUnitOfWork<int> unitOfWork, IMapper mapper, IStringLocalizer<AddEditSubBrancheCommand> localizer)
        {
            _mapper = mapper;
            _localizer = localizer;
            _unitOfWork = unitOfWork;
        }

        public async Task<Result<int>> Handle(AddEditSubBrancheCommand command, CancellationToken cancellationToken)
        {

            // 0 is the unsaved default for an int key, so it selects the insert path. Any other Id
            // goes to the update path and ends in Not Found if the lookup returns nothing.
            if (command.Id == 0)
            {
                var subbranche = _mapper.Map<Processcostv3.Domain.Entities.Catalog.SubBranche>(command);
                await _unitOfWork.Repository<Processcostv3.Domain.Entities.Catalog.SubBranche>().AddAsync(subbranche);
                await _unitOfWork.CommitAndRemoveCache(cancellationToken, "all-subbranches");
                // subbranche.Id is read after the commit, so the caller receives the key of the
                // saved row.
                return await Result<int>.SuccessAsync(subbranche.Id, _localizer["SubBranche Saved"]);
            }
            else
            {
                var subbranche = await _unitOfWork.Repository<Processcostv3.Domain.Entities.Catalog.SubBranche>().GetByIdAsync(command.Id);
                if (subbranche != null)
                {
                    // ?? only guards against null: a null name keeps the stored one, while an
                    // empty string replaces it.
                    subbranche.SubBrancheName = command.SubBrancheName ?? subbranche.SubBrancheName;
                    await _unitOfWork.Repository<Processcostv3.Domain.Entities.Catalog.SubBranche>().UpdateAsync(subbranche);
                    await _unitOfWork.CommitAndRemoveCache(cancellationToken, "all-subbranches");
                    return await Result<int>.SuccessAsync(subbranche.Id, _localizer["SubBranche Updated"]);
                }
                else
                {
                    return await Result<int>.FailAsync(_localizer["SubBranche Not Found!"]);
                }
            }
        }
    }
}
