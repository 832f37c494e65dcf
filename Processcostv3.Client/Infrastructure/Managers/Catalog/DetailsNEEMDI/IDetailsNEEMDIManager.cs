/*
 * Client contract for reading the DetailsNEEMDI list; DetailsNEEMDIManager answers it with a
 * single GET.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Processcostv3.Application.Features.DetailsNEEMDI.Queries.GetAll;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Client.Infrastructure.Managers.Catalog.DetailsNEEMDI
{
    public interface IDetailsNEEMDIManager
    {
        Task<IResult<List<GetAllDetailsNEEMDIResponse>>> GetAllAsync();
    }
}
