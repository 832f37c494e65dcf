/*
 * Answers an authenticated GET on ApiRoutes.HourlyRate with the result of a GetAllHourlyRateQuery
 * sent through MediatR, returned with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.HourlyRate.Queries.GetAll;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.HourlyRate)]
    public class HourlyRateController : ControllerBase
    {
        private readonly IMediator _mediator;

        public HourlyRateController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            // This controller only reads: it offers no route to add, edit or delete hourly rates.
            return Ok(await _mediator.Send(new GetAllHourlyRateQuery()));
        }
    }
}
