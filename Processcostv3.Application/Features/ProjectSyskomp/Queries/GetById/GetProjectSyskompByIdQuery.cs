/*
 * Fetches a single project–system-component link by key straight from the repository, skipping the
 * cache the list query uses. It then maps the entity with AutoMapper into the by-id response and
 * wraps it in a successful Result.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.ProjectSyskomp.Queries.GetById
{
    public class GetProjectSyskompByIdQuery : IRequest<Result<GetProjectSyskompByIdResponse>>
    {
        public int Id { get; set; }
    }

    internal class GetProjectSyskompByIdQueryHandler : IRequestHandler<GetProjectSyskompByIdQuery, Result<GetProjectSyskompByIdResponse>>
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork<int> _unitOfWork;
        public GetProjectSyskompByIdQueryHandler(IMapper mapper, IUnitOfWork<int> unitOfWork)
        {
            _mapper = mapper;
            _unitOfWork = unitOfWork;
        }

        public async Task<Result<GetProjectSyskompByIdResponse>> Handle(GetProjectSyskompByIdQuery query, CancellationToken cancellationToken)
        {
            var item = await _unitOfWork.Repository<Domain.Entities.Catalog.ProjectSyskomps>().GetByIdAsync(query.Id);
            // Unlike the delete handler, this handler has no not-found branch. An unknown key
            // yields a null entity, and whatever the mapper returns for it goes back inside a
            // success Result.
            var mappedItem = _mapper.Map<GetProjectSyskompByIdResponse>(item);
            return await Result<GetProjectSyskompByIdResponse>.SuccessAsync(mappedItem);
        }
    }
}
