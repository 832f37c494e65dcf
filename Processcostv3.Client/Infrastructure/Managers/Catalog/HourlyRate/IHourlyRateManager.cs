/*
 * Client contract for reading the hourly-rate list; HourlyRateManager answers it with one GET
 * request.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.HourlyRate.Queries.GetAll;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.HourlyRate
{
    public interface IHourlyRateManager
    {
        Task<IResult<List<GetAllHourlyRateResponse>>> GetAllAsync();
    }
}
