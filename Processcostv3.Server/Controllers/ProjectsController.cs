/*
 * Gives authenticated callers Projects as a paged, searchable list, as a full list under "all", as
 * a single project by id, add or edit through the posted command, and delete by id. Each request
 * is sent to MediatR and its result is returned with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Commands.Delete;
using Processcostv3.Application.Features.Project.Queries.GetAll;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Application.Features.Project.Queries.GetById;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.Projects)]
    public class ProjectsController : ControllerBase
    {
        private readonly IMediator _mediator;

        public ProjectsController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll(int pageNumber, int pageSize, string searchString, string orderBy = null)
        {
            // The four values come from the query string and are passed on unchecked, and absent
            // numbers bind to 0. So ?pageNumber=2&pageSize=10 sends 2 and 10, while no parameters
            // send 0, 0, null and null.
            return Ok(await _mediator.Send(new GetAllProjectsQuery(pageNumber, pageSize, searchString, orderBy)));
        }

        /// <summary>
        /// The literal "all" segment outranks the {id} template, so /all reaches GetAllN1, not
        /// GetById.
        /// </summary>
        [HttpGet("all")]
        public async Task<IActionResult> GetAllN1()
        {
            return Ok(await _mediator.Send(new GetAllProjectsN1Query()));
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> GetById(int id)
        {
            return Ok(await _mediator.Send(new GetProjectsByIdQuery { Id = id }));
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] AddEditProjectsCommand command)
        {
            return Ok(await _mediator.Send(command));
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            return Ok(await _mediator.Send(new DeleteProjectsCommand { Id = id }));
        }
    }
}
