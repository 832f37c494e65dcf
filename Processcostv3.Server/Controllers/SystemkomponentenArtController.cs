/*
 * Gives authenticated callers list, fetch by id, add or edit, and delete for SystemkomponentenArt.
 * Each action sends one MediatR query or command and returns its handler's result with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.SystemkomponentenArt.Commands.AddEdit;
using Processcostv3.Application.Features.SystemkomponentenArt.Commands.Delete;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetById;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.SystemkomponentenArt)]
    public class SystemkomponentenArtController : ControllerBase
    {
        private readonly IMediator _mediator;

        public SystemkomponentenArtController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            return Ok(await _mediator.Send(new GetAllSystemkomponentenArtenQuery()));
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> GetById(int id)
        {
            // The id comes from the path; a segment that is not an int is sent as Id 0.
            return Ok(await _mediator.Send(new GetSystemkomponentenArtByIdQuery { Id = id }));
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] AddEditSystemkomponentenArtCommand command)
        {
            // The body is forwarded unchanged, so one POST serves both creating and editing.
            return Ok(await _mediator.Send(command));
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            // Delete answers 200 whatever the handler reports, so the caller reads the outcome
            // from the returned body.
            return Ok(await _mediator.Send(new DeleteSystemkomponentenArtCommand { Id = id }));
        }
    }
}
