/*
 * Detail shape of one type entry: its Id and Name.
 */
namespace Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetById
{
    public class GetSystemkomponentenArtByIdResponse
    {
        public int Id { get; set; }
       public string Name { get; set; }
    }
}
