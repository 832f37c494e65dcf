namespace Processcostv3.Client.Infrastructure.Managers.Preferences
{
    /// <summary>
    /// Injected by the pages, which call nothing on it.
    /// </summary>
    public class ClientPreferenceManager
    {
    }
}
