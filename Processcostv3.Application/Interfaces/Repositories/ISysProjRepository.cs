/*
 * Declares ISysProjRepository, an interface that has no members.
 */
namespace Processcostv3.Application.Interfaces.Repositories
{
    public interface ISysProjRepository
    {
    }
}
