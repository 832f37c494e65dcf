/*
 * Answers an authenticated GET on ApiRoutes.AutomatenArten by sending one
 * GetAllAutomatenArtenQuery through MediatR and returning its handler's result with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.AutomatenArt.Queries.GetAll;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.AutomatenArten)]
    public class AutomatenArtenController : ControllerBase
    {
        private readonly IMediator _mediator;

        public AutomatenArtenController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            // If the handler throws, the exception reaches the global exception handler in
            // Program.cs, which answers with 500.
            return Ok(await _mediator.Send(new GetAllAutomatenArtenQuery()));
        }
    }
}
