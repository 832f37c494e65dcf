/*
 * Asks MediatR for all HourlyRate rows as GetAllHourlyRateResponse items. The handler only passes
 * the unit of work and mapper to GetAllQueryHandler, typed with the entity and this response.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;

namespace Processcostv3.Application.Features.HourlyRate.Queries.GetAll
{
    /// <summary>
    /// Requests every default hourly rate.
    /// </summary>
    public class GetAllHourlyRateQuery : IRequest<Result<List<GetAllHourlyRateResponse>>>
    {
    }

    internal class GetAllHourlyRateQueryHandler : GetAllQueryHandler<GetAllHourlyRateQuery, Domain.Entities.Catalog.HourlyRate, GetAllHourlyRateResponse>
    {
        public GetAllHourlyRateQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
            : base(unitOfWork, mapper)
        {
        }
    }

    public class GetAllHourlyRateResponse
    {
        public int Id { get; set; }
        /// <summary>
        /// Both decimal values are copied by name from HourlyRate; a field without a matching
        /// source stays 0.
        /// </summary>
        public decimal TeilDefValue { get; set; }
        public decimal TeilDefValueRN { get; set; }
    }
}
