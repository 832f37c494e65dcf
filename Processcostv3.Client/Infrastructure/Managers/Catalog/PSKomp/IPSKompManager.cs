/*
 * Client contract for PSKomp links: list them, create one from a CreatePSKompCommands, or remove
 * one identified by its project id and system component id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.PSKomp.Commands;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.PSKomp
{
    public interface IPSKompManager
    {
        Task<IResult<List<GetAllPSKompResponse>>> GetAllAsync();

        Task<IResult<int>> SaveAsync(CreatePSKompCommands request);

        Task<IResult<int>> DeleteAsync(RemovePSKompCommands request);
    }
}
