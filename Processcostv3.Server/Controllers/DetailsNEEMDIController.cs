/*
 * Answers an authenticated GET on ApiRoutes.DetailsNEEMDI by sending a GetAllDetailsNEEMDIQuery
 * through MediatR and returning its handler's result with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.DetailsNEEMDI.Queries.GetAll;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.DetailsNEEMDI)]
    public class DetailsNEEMDIController : ControllerBase
    {
        private readonly IMediator _mediator;

        public DetailsNEEMDIController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            // The controller adds nothing to the result; any shaping happens in the query's
            // handler.
            return Ok(await _mediator.Send(new GetAllDetailsNEEMDIQuery()));
        }
    }
}
