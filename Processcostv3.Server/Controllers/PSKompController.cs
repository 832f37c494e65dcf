/*
 * Lets an authenticated caller list, create and remove the link between a project and a
 * Systemkomponente. It calls IPSKompService directly, where most controllers go through MediatR.
 * POST takes the two ids and a Value from the body, and DELETE takes the two ids from the path.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Processcostv3.Application.Features.PSKomp.Commands;
using Processcostv3.Application.Interfaces.Services;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;
using System.Threading.Tasks;

namespace Processcostv3.Server.Controllers
{
    /// <summary>
    /// Goes through IPSKompService, whose create and remove report nothing back.
    /// </summary>
    [Authorize]
    [Route(ApiRoutes.PSKomp)]
    public class PSKompController : ControllerBase
    {
        private readonly IPSKompService _psKompService;

        public PSKompController(IPSKompService psKompService)
        {
            _psKompService = psKompService;
        }

        [HttpGet]
        public async Task<IActionResult> GetAll()
        {
            return Ok(await _psKompService.GetAllAsync());
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromBody] CreatePSKompCommands command)
        {
            await _psKompService.CreateAssociationAsync(command.ProjectId, command.SystemkomponentenId, command.Value);
            // The 0 carries nothing; success only means that the awaited call returned without
            // throwing.
            return Ok(Result<int>.Success(0));
        }

        /// <summary>
        /// Both ids are needed because the pair, not a single key, names the link to remove.
        /// </summary>
        [HttpDelete("{projectId}/{systemkomponentenId}")]
        public async Task<IActionResult> Delete(int projectId, int systemkomponentenId)
        {
            await _psKompService.RemoveAssociationAsync(projectId, systemkomponentenId);
            return Ok(Result<int>.Success(0));
        }
    }
}
