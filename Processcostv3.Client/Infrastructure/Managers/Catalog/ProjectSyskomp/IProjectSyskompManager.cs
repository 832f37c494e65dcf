using System.Threading.Tasks;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.AddEdit;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.ProjectSyskomp
{
    public interface IProjectSyskompManager
    {
        /// <summary>
        /// Saves the link for the project projectId: the callers pass the project of their page or
        /// dialog, which the command itself may not carry yet.
        /// </summary>
        Task<IResult<int>> SaveAsync(AddEditProjectSyskompCommand request, int projectId);
    }
}
