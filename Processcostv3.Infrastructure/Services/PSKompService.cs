/*
 * Routes project/system-component association operations through MediatR. Each method wraps its
 * arguments in a request object and awaits _mediator.Send, so the handler registered for that
 * request type does the work.
 */
using Processcostv3.Application.Features.PSKomp.Commands;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Application.Interfaces.Services;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;
using MediatR;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Processcostv3.Infrastructure.Services
{
    public class PSKompService : IPSKompService
    {
        private readonly IMediator _mediator;

        public PSKompService(IMediator mediator)
        {
            _mediator = mediator;
        }
        public async Task CreateAssociationAsync(int projectId, int systemkomponentenId, decimal value)
        {
            // The three arguments go to the command unchanged and in the same order.
            await _mediator.Send(new CreatePSKompCommands(projectId, systemkomponentenId, value));
        }

        public void Initialize()
        {
        }

        public async Task RemoveAssociationAsync(int projectId, int systemkomponentenId)
        {
            await _mediator.Send(new RemovePSKompCommands(projectId, systemkomponentenId));
        }

        public async Task GetAllAsync()
        {
            await _mediator.Send(new GetAllPSKompResponse());
        }

        public async Task<IResult<List<PSkomp>>> GetAllPSAsync()
        {
            return await _mediator.Send(new GetAllPSKompResponse());
        }

        /// <summary>
        /// This must be an explicit interface implementation because the public GetAllAsync above
        /// has the same empty parameter list but returns a plain Task. Callers using IPSKompService
        /// get the list result through GetAllPSAsync.
        /// </summary>
        Task<IResult<List<PSkomp>>> IPSKompService.GetAllAsync()
        {
            return GetAllPSAsync();
        }
    }
}
