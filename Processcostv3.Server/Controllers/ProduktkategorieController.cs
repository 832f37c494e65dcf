/*
 * Answers an authenticated GET on ApiRoutes.Produktkategorie by sending a
 * GetAllProduktkategorieQuery through MediatR and returning its handler's result with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.Produktkategorie.Queries.GetAll;
using Processcostv3.Shared.Constants.Routes;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    [Authorize]
    [Route(ApiRoutes.Produktkategorie)]
    public class ProduktkategorieController : ControllerBase
    {
        private readonly IMediator _mediator;

        public ProduktkategorieController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            // No arguments are sent, so every category the handler yields comes back in one
            // answer.
            return Ok(await _mediator.Send(new GetAllProduktkategorieQuery()));
        }
    }
}
