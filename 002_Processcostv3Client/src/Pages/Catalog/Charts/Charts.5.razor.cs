using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Application.Features.Project.Queries.GetById;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Application.Features.VKOrgpreis.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Account;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Client.Infrastructure.Managers.Interceptors;
using Processcostv3.Client.Infrastructure.Managers.Preferences;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Net.Http;

namespace Processcostv3.Client.Pages.Catalog.Charts
{
    public partial class Charts
    {
        [Inject]
        private IStringLocalizer<Charts> _localizer { get; set; }

        [Inject]
        private IJSRuntime _jsRuntime { get; set; }

        [Inject]
        private ILocalStorageService _localStorage { get; set; }

        [Inject]
        private IUserManager _userManager { get; set; }

        [Inject]
        private ClientPreferenceManager _clientPreferenceManager { get; set; }

        [Inject]
        private IHttpInterceptorManager _interceptor { get; set; }

        [Inject]
        private HttpClient _httpClient { get; set; }

        [Inject]
        private IDialogService _dialogService { get; set; }

        [Inject]
        private ISnackbar _snackBar { get; set; }

        [Inject]
        private IAuthorizationService _authorizationService { get; set; }

        [Inject]
        private BlazorHeroStateProvider _stateProvider { get; set; }

        [Inject]
        private NavigationManager _navigationManager { get; set; }

        [Inject]
        private IAccountManager _accountManager { get; set; }

        [Inject]
        private IAuthenticationManager _authenticationManager { get; set; }

        private List<GetAllProjectsN1Response> _projects = new List<GetAllProjectsN1Response>();
        private List<Processcostv3.Application.Features.Project.Queries.GetAll.GetAllProjectsResponse> _projectsID = new List<Application.Features.Project.Queries.GetAll.GetAllProjectsResponse>();
        private List<GetAllSystemkomponenteN1Response> _systemkomponents = new List<Application.Features.Systemkomponente.Queries.GetAllN1.GetAllSystemkomponenteN1Response>();
        private List<GetAllPSKompResponse> _pskomponents = new List<Application.Features.PSKomp.Queries.GetAll.GetAllPSKompResponse>();

        private string SyskompUrl = "";
        private string OverviewUrl = "";
        private ChartOptions options = new ChartOptions { ChartPalette = new string[] { "rgb(115 178 49 / 76%)", "rgb(169 169 169 / 32%)" }, LineStrokeWidth = 50 };

        internal static decimal cag(decimal[] values)
        {
            // An empty array sums to 0; overflow throws OverflowException.
            return values.Sum();
        }

        internal static decimal cah(decimal[] values)
        {
            // The product starts at 1, so an empty array returns 1, not 0. A result too large for
            // decimal throws OverflowException.
            return values.Aggregate(1.0m, (current, value) => current * value);
        }
        /// <summary>
        /// Picks the default price of one of four tiers for the component, based on the unit count
        /// stored for syskompId. systemkomponentsIds must hold at least four ids, ordered from the
        /// lowest tier to the highest; a shorter array throws IndexOutOfRangeException once a count
        /// reaches that tier.
        /// </summary>
        internal static decimal cai(int syskompId, System.Collections.Generic.List<PSKompsValues> values, System.Collections.Generic.List<GetAllSystemkomponenteN1Response> systemkomponents, int[] systemkomponentsIds)
        {
            // Only the first entry for syskompId is used; later duplicates are ignored.
            PSKompsValues pskompValue = values.FirstOrDefault((PSKompsValues p) => p.syskompId == syskompId);
            if (pskompValue != null)
            {
                // The cast to int truncates toward zero, so 2.9 units still counts as 2 and lands
                // in the first tier.
                int count = (int)pskompValue.Value;
                // Tiers are 0–2, 3–5, 6–9 and 10 or more, so a count of 5 uses
                // systemkomponentsIds[1] and 10 uses systemkomponentsIds[3]. A negative count also
                // falls into the first tier.
                if (count < 3)
                {
                    // A tier id with no matching component yields 0 rather than an error, the same
                    // as an unknown syskompId.
                    return systemkomponents.FirstOrDefault((GetAllSystemkomponenteN1Response sys) => systemkomponentsIds[0] == sys.Id)?.DefaultPrice ?? 0m;
                }

                if (count < 6)
                {
                    return systemkomponents.FirstOrDefault((GetAllSystemkomponenteN1Response sys) => systemkomponentsIds[1] == sys.Id)?.DefaultPrice ?? 0m;
                }

                if (count < 10)
                {
                    return systemkomponents.FirstOrDefault((GetAllSystemkomponenteN1Response sys) => systemkomponentsIds[2] == sys.Id)?.DefaultPrice ?? 0m;
                }

                return systemkomponents.FirstOrDefault((GetAllSystemkomponenteN1Response sys) => systemkomponentsIds[3] == sys.Id)?.DefaultPrice ?? 0m;
            }



            return 0m;
        }


    }
}
