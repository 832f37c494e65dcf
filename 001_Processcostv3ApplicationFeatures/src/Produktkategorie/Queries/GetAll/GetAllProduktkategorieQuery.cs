using AutoMapper;
using MediatR;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.Produktkategorie.Queries.GetAll
{
    /// <summary>
    /// Requests every product category.
    /// </summary>
    public class GetAllProduktkategorieQuery : IRequest<Result<List<GetAllProduktkategorieResponse>>>
    {
    }

    internal class GetAllProduktkategorieQueryHandler : IRequestHandler<GetAllProduktkategorieQuery, Result<List<GetAllProduktkategorieResponse>>>
    {
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;

        public GetAllProduktkategorieQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<Result<List<GetAllProduktkategorieResponse>>> Handle(GetAllProduktkategorieQuery request, CancellationToken cancellationToken)
        {
            var list = await _unitOfWork.Repository<Domain.Entities.Catalog.Produktkategorie>().GetAllAsync();
            var mappedList = _mapper.Map<List<GetAllProduktkategorieResponse>>(list);
            return await Result<List<GetAllProduktkategorieResponse>>.SuccessAsync(mappedList);
        }
    }

    public class GetAllProduktkategorieResponse
    {
        public int Id { get; set; }
        public string KategorieName { get; set; }
    }
}
