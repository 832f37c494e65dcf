/*
 * Removes one project by its key. The MediatR handler gets a command that carries only the Id and
 * loads the project through the unit of work's repository. If a project is found, it deletes it,
 * commits, and wraps the Id or a localized not-found message in a Result<int>.
 */
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Shared.Wrapper;
using Processcostv3.Application.Interfaces.Repositories;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.Project.Commands.Delete
{
    public class DeleteProjectsCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }
        public DeleteProjectsCommand() {  }
    }

    internal class DeleteProjectsCommandHandler : IRequestHandler<DeleteProjectsCommand, Result<int>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IStringLocalizer<DeleteProjectsCommandHandler> _localizer;
        public DeleteProjectsCommandHandler(IUnitOfWork<int> unitOfWork, IStringLocalizer<DeleteProjectsCommandHandler> localizer)
        {
            _unitOfWork = unitOfWork;
            _localizer = localizer;
        }
        /// <summary>
        /// The Id returned comes from the loaded entity. DeleteAsync and Commit run only when
        /// GetByIdAsync yields a project, so an unknown Id such as 42 with no row commits nothing
        /// and ends in a failed result.
        /// </summary>
        public async Task<Result<int>> Handle(DeleteProjectsCommand command, CancellationToken cancellationToken)
        {
            var project = await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().GetByIdAsync(command.Id);
            if (project != null)
            {
                await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().DeleteAsync(project);
                await _unitOfWork.Commit(cancellationToken);
                return await Result<int>.SuccessAsync(project.Id, _localizer["Project deleted"]);
            }
            else
            {
                return await Result<int>.FailAsync(_localizer["Project not found!"]);
            }
        }
    }
}
