/*
 * Item of the type list: the Id and Name of one entry.
 */
namespace Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll
{
    public class GetAllSystemkomponentenArtenResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
