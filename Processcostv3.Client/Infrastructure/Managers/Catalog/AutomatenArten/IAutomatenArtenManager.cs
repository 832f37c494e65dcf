/*
 * Client contract for reading the machine-type list; AutomatenArtenManager answers it with one GET
 * request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.AutomatenArt.Queries.GetAll;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.AutomatenArten
{
    public interface IAutomatenArtenManager
    {
        Task<IResult<List<GetAllAutomatenArtenResponse>>> GetAllAsync();
    }
}
