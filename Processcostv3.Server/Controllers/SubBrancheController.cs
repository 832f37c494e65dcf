/*
 * Gives authenticated callers list, fetch by id, add or edit, and delete for SubBranche. Each
 * action builds one MediatR request and returns whatever the handler reports, with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.SubBranche.Commands.AddEdit;
using Processcostv3.Application.Features.SubBranche.Commands.Delete;
using Processcostv3.Application.Features.SubBranche.Queries.GetAll;
using Processcostv3.Application.Features.SubBranche.Queries.GetById;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.SubBranche)]
    public class SubBrancheController : ControllerBase
    {
        private readonly IMediator _mediator;

        public SubBrancheController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            return Ok(await _mediator.Send(new GetAllSubBranchesQuery()));
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> GetById(int id)
        {
            // Only the route id fills the query; a non-numeric segment binds as 0.
            return Ok(await _mediator.Send(new GetSubBrancheByIdQuery { Id = id }));
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] AddEditSubBrancheCommand command)
        {
            // The posted command goes to MediatR as bound, so the handler chooses between adding
            // and editing.
            return Ok(await _mediator.Send(command));
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            return Ok(await _mediator.Send(new DeleteSubBrancheCommand { Id = id }));
        }
    }
}
