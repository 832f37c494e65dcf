using System.Threading.Tasks;

namespace Processcostv3.Application.Interfaces.Repositories
{
    public interface IBrancheRepository
    {
        /// <summary>
        /// True when a Branche belongs to the SubBranche with this id.
        /// </summary>
        Task<bool> IsSubBrancheUsed(int subBrancheId);
    }
}
