/*
 * Item of the organisation list: its Id and vkOrgName.
 */
namespace Processcostv3.Application.Features.VkOrg.Queries.GetAll
{
    public class GetAllVkOrgResponse
    {
        public int Id { get; set; }
        public string vkOrgName { get; set; }
    }
}
