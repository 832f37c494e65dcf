using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.ProjectSyskomp.Commands.Delete
{
    /// <summary>
    /// Deletes one project-to-system-component link by its key.
    /// </summary>
    public class DeleteProjectSyskompCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }
    }
    internal class DeleteProjectSyskompCommandHandler : IRequestHandler<DeleteProjectSyskompCommand, Result<int>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IStringLocalizer<DeleteProjectSyskompCommandHandler> _localizer;
        public DeleteProjectSyskompCommandHandler(IUnitOfWork<int> unitOfWork, IStringLocalizer<DeleteProjectSyskompCommandHandler> localizer)
        {
            _unitOfWork = unitOfWork;
            _localizer = localizer;
        }
        /// <summary>
        /// An unknown key returns a failed Result and writes nothing. On success, the Result
        /// carries the deleted key and the "all-projectsyskomp" cache entry is removed, so the full
        /// list no longer includes the deleted link.
        /// </summary>
        public async Task<Result<int>> Handle(DeleteProjectSyskompCommand command, CancellationToken cancellationToken)
        {
            var projectSyskomp = await _unitOfWork.Repository<Domain.Entities.Catalog.ProjectSyskomps>().GetByIdAsync(command.Id);
            if (projectSyskomp != null)
            {
                await _unitOfWork.Repository<Domain.Entities.Catalog.ProjectSyskomps>().DeleteAsync(projectSyskomp);
                await _unitOfWork.CommitAndRemoveCache(cancellationToken, "all-projectsyskomp");
                return await Result<int>.SuccessAsync(projectSyskomp.Id, _localizer["ProjectSyskomps Deleted"]);
            }
            else
            {
                return await Result<int>.FailAsync(_localizer["ProjectSyskomps Not Found!"]);
            }
        }
    }
}
