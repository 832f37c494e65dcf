/*
 * Sets out the client calls for system components: loading all of them as
 * GetAllSystemkomponenteN1Response items, and saving an AddEditSystemkomponenteCommand that gives
 * back an int result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.Systemkomponente.Commands.AddEdit;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.Systemkomponente
{
    public interface ISystemkomponenteManager
    {
        Task<IResult<List<GetAllSystemkomponenteN1Response>>> GetAllAsync();

        Task<IResult<int>> SaveAsync(AddEditSystemkomponenteCommand request);
    }
}
