/*
 * Gives authenticated callers list, add or edit, and delete for VkOrg through MediatR, with no
 * fetch by id. Each handler result goes back with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.VkOrg.Commands.AddEdit;
using Processcostv3.Application.Features.VkOrg.Commands.Delete;
using Processcostv3.Application.Features.VkOrg.Queries.GetAll;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.VkOrg)]
    public class VkOrgController : ControllerBase
    {
        private readonly IMediator _mediator;

        public VkOrgController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            return Ok(await _mediator.Send(new GetAllVkOrgQuery()));
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] AddEditVkOrgCommands command)
        {
            // The posted command is forwarded as bound; its handler decides between adding and
            // editing.
            return Ok(await _mediator.Send(command));
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            // A non-numeric id segment binds as 0 and is sent as Id 0.
            return Ok(await _mediator.Send(new DeleteVkOrgCommand { Id = id }));
        }
    }
}
