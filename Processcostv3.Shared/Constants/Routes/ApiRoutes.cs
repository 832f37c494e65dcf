/*
 * Route strings that the tests and callers extend with an id or a suffix, as in api/v1/projects/5
 * or api/v1/systemkomponente/all.
 */
namespace Processcostv3.Shared.Constants.Routes
{
    /// <summary>
    /// The one list of the server's routes; the controllers are declared on them and the client's
    /// managers call them.
    /// </summary>
    public static class ApiRoutes
    {
        /// <summary>
        /// All routes but Hub have no leading slash, so an HttpClient resolves them relative to its
        /// BaseAddress, path included.
        /// </summary>
        public const string Token = "api/identity/token";
        public const string User = "api/identity/user";
        public const string Projects = "api/v1/projects";
        public const string ProjectSyskomp = "api/v1/projectsyskomp";
        public const string SubBranche = "api/v1/subbranche";
        public const string Systemkomponente = "api/v1/systemkomponente";
        public const string SystemkomponentenArt = "api/v1/systemkomponentenart";
        public const string VkOrg = "api/v1/vkorg";
        public const string Branche = "api/v1/branche";
        public const string Produktkategorie = "api/v1/produktkategorie";
        public const string HourlyRate = "api/v1/hourlyrate";
        public const string DetailsNEEMDI = "api/v1/detailsneemdi";
        public const string AutomatenArten = "api/v1/automatenarten";
        public const string PSKomp = "api/v1/pskomp";
        /// <summary>
        /// Hub starts with a slash, so new Uri(baseAddress, Hub) drops any base path and lands at
        /// the host's root.
        /// </summary>
        public const string Hub = "/signalRHub";
    }
}
