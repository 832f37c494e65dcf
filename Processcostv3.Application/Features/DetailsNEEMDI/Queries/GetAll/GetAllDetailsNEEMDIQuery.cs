/*
 * Asks MediatR for all DetailsNEEMDI rows as GetAllDetailsNEEMDIResponse items. The handler has no
 * logic of its own: it passes the unit of work and mapper to GetAllQueryHandler, typed with the
 * entity and the response.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;

namespace Processcostv3.Application.Features.DetailsNEEMDI.Queries.GetAll
{
    /// <summary>
    /// Requests every default step time.
    /// </summary>
    public class GetAllDetailsNEEMDIQuery : IRequest<Result<List<GetAllDetailsNEEMDIResponse>>>
    {
    }

    internal class GetAllDetailsNEEMDIQueryHandler : GetAllQueryHandler<GetAllDetailsNEEMDIQuery, Domain.Entities.Catalog.DetailsNEEMDI, GetAllDetailsNEEMDIResponse>
    {
        public GetAllDetailsNEEMDIQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
            : base(unitOfWork, mapper)
        {
        }
    }

    public class GetAllDetailsNEEMDIResponse
    {
        public int Id { get; set; }
        public string SubProcess { get; set; }
        public string ProcessStep { get; set; }
        public decimal NEValue { get; set; }
        public decimal EMValue { get; set; }
        public decimal DIValue { get; set; }
        /// <summary>
        /// Each of NE, EM and DI has a plain and an RN value. All six decimals are copied by name,
        /// so an entity member without a matching name leaves its field at 0.
        /// </summary>
        public decimal NEValueRN { get; set; }
        public decimal EMValueRN { get; set; }
        public decimal DIValueRN { get; set; }
    }
}
