/*
 * Sets out the client call that loads every system component type as a
 * GetAllSystemkomponentenArtenResponse list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.SystemkomponentenArt
{
    public interface ISystemkomponentenArtManager
    {
        Task<IResult<List<GetAllSystemkomponentenArtenResponse>>> GetAllAsync();
    }
}
