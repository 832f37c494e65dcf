/*
 * Gives authenticated callers list, fetch by id, add or edit, and delete for ProjectSyskomp. Each
 * action turns the request into one MediatR query or command and returns the handler's result with
 * status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.AddEdit;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.Delete;
using Processcostv3.Application.Features.ProjectSyskomp.Queries.GetAll;
using Processcostv3.Application.Features.ProjectSyskomp.Queries.GetById;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.ProjectSyskomp)]
    public class ProjectSyskompController : ControllerBase
    {
        private readonly IMediator _mediator;

        public ProjectSyskompController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            return Ok(await _mediator.Send(new GetAllProjectSyskompQuery()));
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> GetById(int id)
        {
            // If the path segment is not an int, id stays 0, and the query is still sent with Id
            // 0.
            return Ok(await _mediator.Send(new GetProjectSyskompByIdQuery { Id = id }));
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] AddEditProjectSyskompCommand command)
        {
            // The body command is forwarded as bound; its handler decides whether it adds or
            // edits.
            return Ok(await _mediator.Send(command));
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            return Ok(await _mediator.Send(new DeleteProjectSyskompCommand { Id = id }));
        }
    }
}
