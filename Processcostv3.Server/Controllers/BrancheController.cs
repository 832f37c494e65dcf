/*
 * Answers an authenticated GET on ApiRoutes.Branche with the result of a GetAllBrancheN1Query sent
 * through MediatR, returned with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.Branche.Queries.GetALLN1;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.Branche)]
    public class BrancheController : ControllerBase
    {
        private readonly IMediator _mediator;

        public BrancheController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            // The query is sent with no arguments, so no paging or filter applies here.
            return Ok(await _mediator.Send(new GetAllBrancheN1Query()));
        }
    }
}
