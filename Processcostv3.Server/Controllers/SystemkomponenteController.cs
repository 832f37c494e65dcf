/*
 * Gives authenticated callers Systemkomponente as a paged, searchable list, as a complete list
 * under "all", as one entry by id, add or edit from the posted command, and delete by id. Each is
 * one MediatR request whose result is returned with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.Systemkomponente.Commands.AddEdit;
using Processcostv3.Application.Features.Systemkomponente.Commands.Delete;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAll;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetById;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.Systemkomponente)]
    public class SystemkomponenteController : ControllerBase
    {
        private readonly IMediator _mediator;

        public SystemkomponenteController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll(int pageNumber, int pageSize, string searchString, string orderBy = null)
        {
            // Paging, search and order come from the query string unchecked. For example,
            // ?pageNumber=1&pageSize=25&searchString=x sends 1, 25, "x" and null.
            return Ok(await _mediator.Send(new GetAllSystemkomponenteQuery(pageNumber, pageSize, searchString, orderBy)));
        }

        /// <summary>
        /// Literal segments outrank parameters in attribute routing, so /all never binds as an id.
        /// </summary>
        [HttpGet("all")]
        public async Task<IActionResult> GetAllN1()
        {
            return Ok(await _mediator.Send(new GetAllSystemkomponenteN1Query()));
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> GetById(int id)
        {
            return Ok(await _mediator.Send(new GetSystemkomponenteByIdQuery { Id = id }));
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] AddEditSystemkomponenteCommand command)
        {
            // Add and edit share this POST; the handler decides which from the command's contents.
            return Ok(await _mediator.Send(command));
        }

        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            return Ok(await _mediator.Send(new DeleteSystemkomponenteCommand { Id = id }));
        }
    }
}
