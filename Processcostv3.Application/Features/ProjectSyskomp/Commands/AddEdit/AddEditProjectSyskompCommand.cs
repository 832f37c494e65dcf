/*
 * Creates or changes one ProjectSyskomps row through MediatR. Id 0 maps the command to a new
 * entity. Any other id loads the stored row and copies the command's fields onto it. Both paths
 * commit through the unit of work and drop the "all-projectsyskomp" cache entry, so a later list
 * read does not serve the old rows. The caller gets back the row's id with a localized message, or
 * a failure when the id is unknown.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.ProjectSyskomp.Commands.AddEdit
{
    /// <summary>
    /// Id 0 creates a project-to-system-component link; any other id updates the stored one.
    /// </summary>
    public class AddEditProjectSyskompCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public int SystemkomponentenId { get; set; }
        /// <summary>
        /// Unlike the two ids, Value is always written on update, so a command carrying 0 sets the
        /// stored value to 0.
        /// </summary>
        public decimal Value { get; set; }
    }

    internal class AddEditProjectSyskompCommandHandler : IRequestHandler<AddEditProjectSyskompCommand, Result<int>>
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IStringLocalizer<AddEditProjectSyskompCommandHandler> _localizer;

        public AddEditProjectSyskompCommandHandler(IMapper mapper, IUnitOfWork<int> unitOfWork, IStringLocalizer<AddEditProjectSyskompCommandHandler> localizer)
        {
            _mapper = mapper;
            _unitOfWork = unitOfWork;
            _localizer = localizer;
        }

        public async Task<Result<int>> Handle(AddEditProjectSyskompCommand command, CancellationToken cancellationToken)
        {
            if (command.Id == 0)
            {
                // Uses the AddEditProjectSyskompCommand to ProjectSyskomps map in CatalogProfile,
                // which also copies the command's Id of 0.
                var projectSyskomp = _mapper.Map<Domain.Entities.Catalog.ProjectSyskomps>(command);
                await _unitOfWork.Repository<Domain.Entities.Catalog.ProjectSyskomps>().AddAsync(projectSyskomp);
                await _unitOfWork.CommitAndRemoveCache(cancellationToken, "all-projectsyskomp");
                return await Result<int>.SuccessAsync(projectSyskomp.Id, _localizer["ProjectSyskomps Saved"]);
            }
            else
            {
                var projectSyskomp = await _unitOfWork.Repository<Domain.Entities.Catalog.ProjectSyskomps>().GetByIdAsync(command.Id);
                if (projectSyskomp != null)
                {
                    // A 0 id keeps the stored one. For example, a link (ProjectId 3,
                    // SystemkomponentenId 5) updated with (0, 7) becomes (3, 7).
                    projectSyskomp.ProjectId = command.ProjectId == 0 ? projectSyskomp.ProjectId : command.ProjectId;
                    projectSyskomp.SystemkomponentenId = command.SystemkomponentenId == 0 ? projectSyskomp.SystemkomponentenId : command.SystemkomponentenId;
                    projectSyskomp.Value = command.Value;
                    await _unitOfWork.Repository<Domain.Entities.Catalog.ProjectSyskomps>().UpdateAsync(projectSyskomp);
                    // Same commit and cache key as the create path, so both kinds of write clear
                    // the cached list.
                    await _unitOfWork.CommitAndRemoveCache(cancellationToken, "all-projectsyskomp");
                    return await Result<int>.SuccessAsync(projectSyskomp.Id, _localizer["ProjectSyskomps Updated"]);
                }
                else
                {
                    // An unknown id writes nothing and leaves the cache as it is.
                    return await Result<int>.FailAsync(_localizer["ProjectSyskomps Not Found!"]);
                }
            }
        }
    }
}
