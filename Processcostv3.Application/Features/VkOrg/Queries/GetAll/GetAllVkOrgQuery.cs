/*
 * A MediatR request whose answer is a Result holding a list of GetAllVkOrgResponse items.
 */
using MediatR;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;

namespace Processcostv3.Application.Features.VkOrg.Queries.GetAll
{
    public class GetAllVkOrgQuery : IRequest<Result<List<GetAllVkOrgResponse>>>
    {
    }
}
