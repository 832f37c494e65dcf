/*
 * Lists the Klassifizierung values, which are stored as 0 to 2 in
 * Projects.Manuell_Klassifizierung.
 */
namespace Processcostv3.Domain.Enums
{
    public enum Klassifizierung
    {
        nicht_einheitlich,
        einheitlich_manuell,
        digital
    }
}
