/*
 * Request naming by Id the SystemkomponentenArten entry to delete; answered with Result<int>.
 */
using MediatR;
using Processcostv3.Shared.Wrapper;

namespace Processcostv3.Application.Features.SystemkomponentenArt.Commands.Delete
{
    public class DeleteSystemkomponentenArtCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }


    }
}
