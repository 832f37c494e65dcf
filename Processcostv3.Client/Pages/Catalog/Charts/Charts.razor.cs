/*
 * Works out and charts what one project's purchasing process costs, set against four alternative
 * cost scenarios. OnInitializedAsync first loads all projects, all system components and all
 * project–component rows through the injected managers. It then takes vkOrg from the user who
 * created the project. Only after that does GetDetails run CreateDetailsForItem, because that
 * method reads all of those fields. The resulting Details record supplies four two-slice pie
 * arrays that pair with four localized label arrays. InvokeModal opens the project edit dialog,
 * prefilled from the cached project list.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Application.Requests.Catalog;
using Processcostv3.Client.Extensions;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Systemkomponente;
using System.Threading.Tasks;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Projects;
using Processcostv3.Application.Features.Project.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Shared.Wrapper;
using Processcostv3.Application.Responses.Identity;
using Microsoft.AspNetCore.Components.Web;
using System.Collections.Generic;
using Processcostv3.Domain.Enums;
using Blazored.FluentValidation;
using MudBlazor;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Queries.GetById;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetById;
using Blazored.LocalStorage;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Account;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Interceptors;
using Processcostv3.Client.Infrastructure.Managers.Preferences;
using System.Diagnostics.Metrics;
using System.Net.Http;

namespace Processcostv3.Client.Pages.Catalog.Charts
{
    [Authorize]
    [Authorize(Policy = "Permissions.Projects.View")]
    /// <summary>
    /// Charts.
    /// Partial class of the code behind in Charts.razor
    /// </summary>
    public partial class Charts

    {
        /// <summary>
        /// Becomes true only after every label array, pie array and URL has been assigned, and
        /// before the hub connection is started, so it marks the point where the chart data is
        /// complete.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// Selects the price column in CalculateSumKosts. It stays 0 when GetVkOrgIdAsync finds no
        /// creator for the project. With 0, GetVkOrgValue falls to its default arm: 0 gives 1,
        /// which is nonzero, so every row is priced at 1 × Value.
        /// </summary>
        public int vkOrg;

        /// <summary>
        /// Holds the Details last returned by GetDetails. The four pie fields below are copied out
        /// of it in OnInitializedAsync.
        /// </summary>
        private Details Chartsdata;
        /// <summary>
        /// Each label array has two entries. Index 0 names the scenario and index 1 is the shared
        /// comparison label. They line up with index 0 and index 1 of the matching pie array and
        /// with the two palette colours in options.
        /// </summary>
        public string[] labelsiStorage;
        public string[] labelsRFID;
        public string[] labelsiStorageRFID;
        public string[] labelsSECO;

        /// <summary>
        /// Each pie array is { scenario cost, proCost }, built at the end of CreateDetailsForItem.
        /// When the project is not found, each array is two zeros.
        /// </summary>
        public double[] iStoragePie;
        public double[] RFIDPie;
        public double[] iStorageRFIDPie;
        public double[] SECOPie;

        /// <summary>
        /// Data sources for LoadProjectsAsync/LoadProjectsIDAsync, LoadSysAsync and LoadPSKompAsync
        /// respectively. Each result is kept only when the response reports Succeeded.
        /// </summary>
        [Inject] private IProjectsManager ProjectsManager { get; set; }
        [Inject] private ISystemkomponenteManager SystemkomponenteManager { get; set; }
        [Inject] private Processcostv3.Client.Infrastructure.Managers.Catalog.PSKomp.IPSKompManager PSKompManager { get; set; }

        /// <summary>
        /// The project id used for every lookup and for both navigation URLs. With 0,
        /// GetPSKompValues returns an empty list and no project matches, so GetDetails returns zero
        /// pies.
        /// </summary>
        [Parameter]
        public int prodID { get; set; }

        /// <summary>
        /// Arrives as a cascaded value, but OnInitializedAsync overwrites it with the result of
        /// TryInitialize before using it.
        /// </summary>
        [CascadingParameter] private HubConnection HubConnection { get; set; }

        [Parameter]
        public string Id { get; set; }

        /// <summary>
        /// The order is fixed. Data loading must finish before GetDetails, because GetDetails reads
        /// _projects, _systemkomponents, _pskomponents and vkOrg. Any exception from loading,
        /// including the InvalidOperationException from GetVkOrgIdAsync, ends initialization before
        /// _loaded is set.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            
            await LoadDataAsync();

            labelsiStorage = LabeliStorage();
            labelsRFID = LabelRFID();
            labelsiStorageRFID = LabeliStorageRFID();
            labelsSECO = LabelSeco();
            // Computes everything in one pass. The four pie fields are then taken from the same
            // Details instance, so they all reflect the same data.
            Chartsdata = GetDetails();
            iStoragePie = Chartsdata.iStoragePie;
            RFIDPie = Chartsdata.RFIDPie;
            SECOPie = Chartsdata.SECOPie;
            iStorageRFIDPie = Chartsdata.iStorageRFIDPie;

            // Both links point at pages for the same project id, built once prodID is known.
            SyskompUrl = $"/catalog/sysproj/sysproj/{prodID}";
            OverviewUrl = $"/catalog/details/overview/{prodID}";
            _loaded = true;

            // StartAsync is called only in the Disconnected state. The SignalR client throws
            // InvalidOperationException when StartAsync is called on a connection that is already
            // starting or connected.
            HubConnection = HubConnection.TryInitialize(_navigationManager);
            if (HubConnection.State == HubConnectionState.Disconnected)
            {
                await HubConnection.StartAsync();
            }
            
       
        }

        /// <summary>
        /// LoadProjectsAsync must come before GetVkOrgIdAsync, which searches _projects for the
        /// creator. Both LoadSysAsync and LoadPSKompAsync must come before GetPSKompValues, which
        /// joins the two lists.
        /// </summary>
        private async Task LoadDataAsync()
        {
            await LoadProjectsIDAsync(prodID);
            await LoadProjectsAsync();
            await GetVkOrgIdAsync();
            await LoadSysAsync();
            await LoadPSKompAsync();

            // Runs the join once both lists are present. A project row whose SystemkomponentenId
            // is missing from _systemkomponents raises KeyNotFoundException here, and so does
            // initialization.
            GetPSKompValues(prodID);

        }


        /// <summary>
        /// On failure _projects keeps its earlier value, which at first is the empty list from its
        /// initializer. GetDetails then finds no project and returns zero pies.
        /// </summary>
        private async Task LoadProjectsAsync()
        {
            var response = await ProjectsManager.GetAllAsync();
            if (response.Succeeded)
            {
                _projects = response.Data;
            }
        }


        /// <summary>
        /// Sets vkOrg from the creator's user record. A user whose vkOrgId has a value gives that
        /// value. A null response, null data or a missing vkOrgId gives 1. Any exception inside,
        /// including one from the user manager, is rethrown as InvalidOperationException with the
        /// inner message appended.
        /// </summary>
        private async Task GetVkOrgIdAsync()
        {
            try
            {
                // If no project matches prodID, or the load failed and _projects is empty, there is
                // no creator and vkOrg stays unchanged.
                string createdBy = _projects.FirstOrDefault(item => item.Id == prodID)?.CreatedBy;
                // Any() on a string checks that it has at least one character, so an empty
                // CreatedBy is treated like a missing one and vkOrg is left unchanged.
                if (createdBy != null && createdBy.Any())
                {
                    IResult<UserResponse> response = await _userManager.GetAsync(createdBy);
                    if (response != null && response.Data != null)
                    {
                        if (response.Data.vkOrgId.HasValue)
                        {
                            vkOrg = response.Data.vkOrgId.Value;
                            return;
                        }
                    }
                    // Reached only when a creator name exists but no vkOrgId came back, so such
                    // projects are priced with DefaultPrice.
                    vkOrg = 1;
                }
            }
            catch (Exception ex)
            {
                // The original exception is not passed as InnerException; only its Message text
                // survives in the new exception.
                throw new InvalidOperationException($"VkOrgId is null | {ex.Message}");
            }
        }



        /// <summary>
        /// Sends a paged project query whose search string is the id's decimal text. The response's
        /// Data is stored in _projectsID only when Succeeded is true.
        /// </summary>
        private async Task LoadProjectsIDAsync(int id)
        {
            var request = new GetAllPagedProjectsRequest()
            {
                PageSize = 1,
                PageNumber = 2,
                SearchString = id.ToString(),
                Orderby = null
            };

            var response = await ProjectsManager.GetProjectsAsync(request);
            if (response.Succeeded)
            {
                _projectsID = response.Data;
            }
        }


        /// <summary>
        /// Loads the full component catalogue. GetPSKompValues and the default-price fallbacks in
        /// CreateDetailsForItem look components up here by Id.
        /// </summary>
        private async Task LoadSysAsync()
        {
            var response = await SystemkomponenteManager.GetAllAsync();
            if (response.Succeeded)
            {
                _systemkomponents = response.Data;
            }
        }

        /// <summary>
        /// Loads all project–component rows for all projects. GetPSKompValues filters them down to
        /// one project.
        /// </summary>
        private async Task LoadPSKompAsync()
        {
            var response = await PSKompManager.GetAllAsync();
            if (response.Succeeded)
            {
                _pskomponents = response.Data;
            }
        }


        /// <summary>
        /// Both paths return Details with two-element pie arrays, so the assignments in
        /// OnInitializedAsync never read a null array.
        /// </summary>
        public Details GetDetails()
        {
            // get the item from the list you want. An unknown project gets zero pies, so the
            // charts draw empty.
            Details details = new Details { iStoragePie = new double[2], RFIDPie = new double[2], iStorageRFIDPie = new double[2], SECOPie = new double[2] };

            // Matches on prodID against the full list from LoadProjectsAsync. Only the first match
            // is used when ids repeat.
            var item = _projects.FirstOrDefault(item => item.Id == prodID);
            if (item != null)
            {
                details = CreateDetailsForItem(item);
            }

            return details;
        }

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

        /// <summary>
        /// Each list starts empty rather than null, so the lookups that run before or after a
        /// failed load find nothing instead of throwing NullReferenceException.
        /// </summary>
        private List<GetAllProjectsN1Response> _projects = new List<GetAllProjectsN1Response>();
        private List<GetAllProjectsResponse> _projectsID = new List<GetAllProjectsResponse>();
        private List<GetAllSystemkomponenteN1Response> _systemkomponents = new List<GetAllSystemkomponenteN1Response>();
        private List<GetAllPSKompResponse> _pskomponents = new List<GetAllPSKompResponse>();

        /// <summary>
        /// Set in OnInitializedAsync once prodID is known.
        /// </summary>
        private string SyskompUrl = "";
        private string OverviewUrl = "";
        /// <summary>
        /// The two palette entries colour the two slices of every pie: the scenario cost first and
        /// proCost second.
        /// </summary>
        private ChartOptions options = new ChartOptions { ChartPalette = new string[] { "rgb(115 178 49 / 76%)", "rgb(169 169 169 / 32%)" }, LineStrokeWidth = 50 };

        /// <summary>
        /// An empty array sums to 0.
        /// </summary>
        internal static decimal SumValues(decimal[] values)
        {
            return values.Sum();
        }

        /// <summary>
        /// The product is seeded with 1.0m, so an empty array yields 1. For example, { 2, 3, 0.5 }
        /// gives 1 × 2 × 3 × 0.5 = 3.
        /// </summary>
        internal static decimal MultiplyValues(decimal[] values)
        {
            return values.Aggregate(1.0m, (current, value) => current * value);
        }
        /// <summary>
        /// Picks one of four catalogue prices by the tier of the project row's Value, truncated to
        /// int. Below 3 uses systemkomponentsIds[0], 3–5 uses [1], 6–9 uses [2] and 10 or more uses
        /// [3]. For example, Value 4.8 truncates to 4 and selects [1]. A missing project row, or an
        /// id not in the catalogue, yields 0. Negative values land in the first tier.
        /// </summary>
        internal static decimal GetTierDefaultPrice(int syskompId, List<PSKompsValues> values, List<GetAllSystemkomponenteN1Response> systemkomponents, int[] systemkomponentsIds)
        {
            PSKompsValues pskompValue = values.FirstOrDefault((PSKompsValues p) => p.syskompId == syskompId);
            if (pskompValue != null)
            {
                int count = (int)pskompValue.Value;
                if (count < 3)
                {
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



        /// <summary>
        /// Divides minutes by 60 and rounds to 4 places with Math.Round's default to-even midpoint
        /// rule. For example, 45 gives 0.75 and 50 gives 0.8333. A null input makes the quotient
        /// null, and .Value then throws InvalidOperationException.
        /// </summary>
        public decimal GetDataTeil2(decimal? input)
        {
            return Math.Round((input / 60).Value, 4);
        }

        /// <summary>
        /// Joins one project's rows with their catalogue components into PSKompsValues, copying
        /// name and price fields into a new Systemkomponenten. Id 0 short-circuits to an empty
        /// list. The result follows the order of _pskomponents.
        /// </summary>
        public List<PSKompsValues> GetPSKompValues(int projectId)
        {
            if (projectId == 0)
                return new List<PSKompsValues>();

            var result = new List<PSKompsValues>();

            // ToDictionary throws ArgumentException if two catalogue entries share an Id. The
            // indexer below throws KeyNotFoundException for a row whose component is absent.
            var systemkomponentLookup = _systemkomponents.ToDictionary(p => p.Id);

            // Only rows whose ProjectId equals the argument are joined. Each .Value in the
            // initializer throws InvalidOperationException when the component or that field is
            // null.
            foreach (var item in _pskomponents.Where(p => p.ProjectId == projectId))
            {
                var comp = systemkomponentLookup[item.SystemkomponentenId];

                result.Add(new PSKompsValues
                {
                    projectId = item.ProjectId,
                    syskompId = item.SystemkomponentenId,
                    Value = item.Value,

                    Systemkomponenten = new Domain.Entities.Catalog.Systemkomponenten
                    {
                        Name = comp?.Name,
                        WISPFEP = (comp?.WISPFEP).Value,
                        DefaultPrice = (comp?.DefaultPrice).Value,
                        RNDefaultPrice = (comp?.RNDefaultPrice).Value,
                        SystemkomponentenArtenId = (comp?.SystemkomponentenArtenId).Value
                    }
                });
            }
            return result;
        }

        /// <summary>
        /// Id 0 opens an empty create dialog. A nonzero id copies every field of the cached project
        /// into an AddEditProjectsCommand as the dialog's model. If that id is not in _projects,
        /// the dialog still opens, titled Edit, but without a model parameter.
        /// </summary>
        private async Task InvokeModal(int id = 0)
        {
            var parameters = new DialogParameters();
            if (id != 0)
            {
                var project = _projects.FirstOrDefault(c => c.Id == id);
                if (project != null)
                {
                    parameters.Add(nameof(AddEditProjectsModal.AddEditProjectModel),
                        new AddEditProjectsCommand
                        {
                            Id = project.Id,
                            SAP_Kundennummer = project.SAP_Kundennummer,
                            Company = project.Company,
                            Man_PLZ = project.Man_PLZ,
                            Man_Unternehmensgroesse = project.Man_Unternehmensgroesse,
                            ProduktkategorieId = project.ProduktkategorieId,
                            BrancheId = project.BrancheId,
                            BrancheName = project.BrancheName,
                            SubBrancheId = project.SubBrancheId,
                            SubBrancheName = project.SubBrancheName,
                            Manuell_Bestellung = project.Manuell_Bestellung,
                            Manuell_PeriodeBestellung = project.Manuell_PeriodeBestellung,
                            Manuell_Klassifizierung = project.Manuell_Klassifizierung,
                            Manuell_Einkaufsvolumen = project.Manuell_Einkaufsvolumen,
                            Manuell_Sonderbeschaffung = project.Manuell_Sonderbeschaffung,
                            TeilManValue1 = project.TeilManValue1,
                            TeilManValue2 = project.TeilManValue2,
                            TeilManValue3 = project.TeilManValue3,
                            TeilManValue4 = project.TeilManValue4,
                            TeilManValue5 = project.TeilManValue5,
                            DpBBedarfsermittlung = project.DpBBedarfsermittlung,
                            DpBBestandspruefung = project.DpBBestandspruefung,
                            DpBBedarfsanfrage = project.DpBBedarfsanfrage,
                            DpBBedarfspruefung = project.DpBBedarfspruefung,
                            DpBBedarfsfreigabe = project.DpBBedarfsfreigabe,
                            SmBedarfsermittlung = project.SmBedarfsermittlung,
                            SmBestandspruefung = project.SmBestandspruefung,
                            SmBedarfsanfrage = project.SmBedarfsanfrage,
                            SmBedarfspruefung = project.SmBedarfspruefung,
                            SmBedarfsfreigabe = project.SmBedarfsfreigabe,
                            DpBLieferantenauswahl = project.DpBLieferantenauswahl,
                            DpBAnfrage = project.DpBAnfrage,
                            DpBAngebotspruefung = project.DpBAngebotspruefung,
                            DpBAngebot = project.DpBAngebot,
                            DpBLieferantenauswahlZwei = project.DpBLieferantenauswahlZwei,
                            DpBStammdatenpflege = project.DpBStammdatenpflege,
                            SmLieferantenauswahl = project.SmLieferantenauswahl,
                            SmAnfrage = project.SmAnfrage,
                            SmAngebotspruefung = project.SmAngebotspruefung,
                            SmAngebot = project.SmAngebot,
                            SmLieferantenauswahlZwei = project.SmLieferantenauswahlZwei,
                            SmStammdatenpflege = project.SmStammdatenpflege,
                            DpBBest = project.DpBBest,
                            DpBBestversenden = project.DpBBestversenden,
                            DpBAuftragsbestaetigung = project.DpBAuftragsbestaetigung,
                            DpBBestellueberwachung = project.DpBBestellueberwachung,
                            SmBest = project.SmBest,
                            SmBestversenden = project.SmBestversenden,
                            SmAuftragsbestaetigung = project.SmAuftragsbestaetigung,
                            SmBestellueberwachung = project.SmBestellueberwachung,
                            DpBWarenannahme = project.DpBWarenannahme,
                            DpBWarepruefen = project.DpBWarepruefen,
                            DpBWareverbuchen = project.DpBWareverbuchen,
                            DpBWareeinver = project.DpBWareeinver,
                            SmWarenannahme = project.SmWarenannahme,
                            SmWarepruefen = project.SmWarepruefen,
                            SmWareverbuchen = project.SmWareverbuchen,
                            SmWareeinver = project.SmWareeinver,
                            DpBRechnungseingang = project.DpBRechnungseingang,
                            DpBRechnungserf = project.DpBRechnungserf,
                            DpBRechnungsprf = project.DpBRechnungsprf,
                            DpBRechnungbuchen = project.DpBRechnungbuchen,
                            DpBZahlungsfreigabe = project.DpBZahlungsfreigabe,
                            DpBZahlung = project.DpBZahlung,
                            SmRechnungseingang = project.SmRechnungseingang,
                            SmRechnungserf = project.SmRechnungserf,
                            SmRechnungsprf = project.SmRechnungsprf,
                            SmRechnungbuchen = project.SmRechnungbuchen,
                            SmZahlungsfreigabe = project.SmZahlungsfreigabe,
                            SmZahlung = project.SmZahlung,
                            Lag_Lagerraeume = project.Lag_Lagerraeume,
                            Lag_Lagervorraete = project.Lag_Lagervorraete,
                            Lag_Lagerverwaltung = project.Lag_Lagerverwaltung,
                            Ber_DpB_Man_Auslagern = project.Ber_DpB_Man_Auslagern,
                            Ber_DpB_Man_Kommissionierung = project.Ber_DpB_Man_Kommissionierung,
                            Ber_DpB_Man_Innerbetrieb = project.Ber_DpB_Man_Innerbetrieb,
                            Ber_DpB_Man_Wareeinlagern = project.Ber_DpB_Man_Wareeinlagern,
                            Ber_DpB_Proz_Auslagern = project.Ber_DpB_Proz_Auslagern,
                            Ber_DpB_Proz_Kommissionierung = project.Ber_DpB_Proz_Kommissionierung,
                            Ber_DpB_Proz_Innerbetrieb = project.Ber_DpB_Proz_Innerbetrieb,
                            Ber_DpB_Proz_Wareeinlagern = project.Ber_DpB_Proz_Wareeinlagern,
                            Ber_Std_Man_Auslagern = project.Ber_Std_Man_Auslagern,
                            Ber_Std_Man_Kommissionierung = project.Ber_Std_Man_Kommissionierung,
                            Ber_Std_Man_Innerbetrieb = project.Ber_Std_Man_Innerbetrieb,
                            Ber_Std_Man_Wareeinlagern = project.Ber_Std_Man_Wareeinlagern
                        });
                }
            }
            // BackdropClick = false keeps an outside click from discarding unsaved edits. Only the
            // close button or the dialog's own actions end it.
            var options = new DialogOptions { CloseButton = true, FullWidth = true, BackdropClick = false, BackgroundClass = "blurdialog" };
            // Awaits the dialog's Result, so the code below runs only after the dialog closes.
            var dialog = await _dialogService.Show<AddEditProjectsModal>(id == 0 ? _localizer["Create"] : _localizer["Edit"], parameters, options).Result;
            if (!dialog.Canceled)
            {
                // Navigates only when the dialog was not cancelled. After a create (id 0), the
                // target is the charts page with id 0.
                _navigationManager.NavigateTo($"/catalog/charts/charts/{id}");
            }
        }
        /// <summary>
        /// Each label method pairs one scenario name with the same comparison label. The order must
        /// match the { scenario, proCost } order of the pie arrays.
        /// </summary>
        private string[] LabeliStorage()
        {
            return new string[] { _localizer["FENLAVIA iStorage"], _localizer["ohneFremdbewirtschaftung"] };
        }
        private string[] LabelRFID()
        {
            return new string[] { _localizer["FENLAVIA RFID"], _localizer["ohneFremdbewirtschaftung"] };
        }
        private string[] LabeliStorageRFID()
        {
            return new string[] { _localizer["iStorage/RFID"], _localizer["ohneFremdbewirtschaftung"] };
        }
        private string[] LabelSeco()
        {
            return new string[] { _localizer["SECO"], _localizer["ohneFremdbewirtschaftung"] };
        }

        /// <summary>
        /// Maps vkOrg 1 to DefaultPrice, 2 to RNDefaultPrice and anything else to 1. Unlike
        /// GetVkOrgValue, it does not fall back when the chosen price is 0.
        /// </summary>
        private decimal GetSyskompValue(PSKompsValues storage, int vkOrg)
        {
            return vkOrg switch
            {
                1 => storage.Systemkomponenten.DefaultPrice,
                2 => storage.Systemkomponenten.RNDefaultPrice,
                _ => 1,
            };
        }

        /// <summary>
        /// Same vkOrg mapping as GetSyskompValue, but a zero result is replaced by DefaultPrice.
        /// For example, with vkOrg 2 and RNDefaultPrice 0 the row is priced at DefaultPrice. With
        /// vkOrg 5 the price is 1.
        /// </summary>
        private decimal GetVkOrgValue(PSKompsValues item, int vkOrg)
        {
            decimal getValue = vkOrg switch
            {
                1 => item.Systemkomponenten.DefaultPrice,
                2 => item.Systemkomponenten.RNDefaultPrice,
                _ => 1,
            };

            return getValue != 0 ? getValue : item.Systemkomponenten.DefaultPrice;
        }

        /// <summary>
        /// Cost of the given component rows: each row's price for the sales organisation times its value.
        /// </summary>
        private decimal CalculateSumKosts(List<PSKompsValues> kosts, int vkOrg)
        {
            // For example, rows priced 10 with Value 3 and priced 5 with Value 2 give 30 + 10 =
            // 40. An empty list gives 0.
            return kosts.Sum(item => GetVkOrgValue(item, vkOrg) * item.Value);
        }

        /// <summary>
        /// Computes every figure for one project. This covers the manual process-step costs from
        /// the project's own fields, the scenario surcharges from the component rows, and four
        /// scenario totals compared against proCost. Nearly every nullable project field is read
        /// with .Value, so one missing entry throws InvalidOperationException and stops
        /// initialization.
        /// </summary>
        private Details CreateDetailsForItem(GetAllProjectsN1Response item)
        {
            decimal CalculateSum(decimal[] values)
            {
                return values.Sum();
            }
            decimal CalculateMultiplicationSum(decimal[] values)
            {
                return values.Aggregate(1.0m, (current, value) => current * value);
            }

            // Used in the time figures and as the percentage scale for logistiK and all the
            // difference percentages.
            var minutesPerHour = 60;
            var percentFactor = 100;

            // The joined rows for this project drive the two scenario sums and every fallback
            // lookup below.
            var syskomps = GetPSKompValues(prodID);

            var rfidBehCount = 0.0m;
            var rfidSysCount = 0.0m;

            // Only kind 1 and kind 2 rows enter the two scenario sums. Rows of any other kind
            // affect the result only through the id-specific lookups below.
            var kost1 = syskomps.Where(sys => sys.Systemkomponenten.SystemkomponentenArtenId == 1).ToList();
            var kost2 = syskomps.Where(sys => sys.Systemkomponenten.SystemkomponentenArtenId == 2).ToList();

            // Both sums are priced through GetVkOrgValue with the vkOrg found at load time.
            var processcost1SUM = CalculateSumKosts(kost1, vkOrg);
            var processcost2SUM = CalculateSumKosts(kost2, vkOrg);

            decimal seideProcess = 0;

            // A 450
            // B 2000
            var rfidFormel2 = 450m;
            // Both constants are added to both scenario sums further down.
            var rfidFormel3 = 2000m;

            // Takes the project's own Value for component 60 when a row exists. Otherwise it takes
            // that component's catalogue DefaultPrice, or 0. Its int truncation later divides
            // processcost2SUM, so it must truncate to a nonzero number or decimal division throws
            // DivideByZeroException.
            var rfidBehalter = syskomps.FirstOrDefault(p => p.syskompId == 60) is not null
                ? syskomps.FirstOrDefault(p => p.syskompId == 60).Value
                : _systemkomponents.FirstOrDefault(sys => sys.Id == 60)?.DefaultPrice ?? 0;

            // Same rule as the line above, for component 61.
            var rfidBehalterStopper = syskomps.FirstOrDefault(p => p.syskompId == 61) is not null
                ? syskomps.FirstOrDefault(p => p.syskompId == 61).Value
                : _systemkomponents.FirstOrDefault(sys => sys.Id == 61)?.DefaultPrice ?? 0;

            // Each factor is truncated to int before multiplying. For example, 2.7 becomes 2. The
            // product is scaled in double arithmetic and then converted back to decimal.
            decimal rfidFormel4 = (decimal)((int)rfidBehCount * (int)rfidBehalter * (int)rfidBehalterStopper * 0.9 * 1.25);

            var rfidFormel7 = rfidSysCount * 150;

            // For example, with processcost2SUM at 300 and the two zero-valued terms, the sum
            // becomes 300 + 450 + 2000 = 2750.
            processcost2SUM = processcost2SUM + rfidFormel4 + rfidFormel2 + rfidFormel3 + rfidFormel7;

            // Only the two constants go into the first sum. For example, 100 becomes 100 + 450 +
            // 2000 = 2550.
            processcost1SUM += rfidFormel2 + rfidFormel3;

            // Same row-or-catalogue rule as for components 60 and 61, here for component 62.
            var seideCSV = syskomps.FirstOrDefault(p => p.syskompId == 62) is not null
                ? syskomps.FirstOrDefault(p => p.syskompId == 62).Value
                : _systemkomponents.FirstOrDefault(sys => sys.Id == 62)?.DefaultPrice ?? 0;

            // Truncated to int and used as the divisor for processcost1SUM. A value below 1
            // truncates to 0 and makes the division throw DivideByZeroException.
            var seideEtikettierung = (int)seideCSV;

            // Same four-tier rule as GetTierDefaultPrice. For example, a Value of 7 gives case <
            // 10 and the price of systemkomponentsIds[2]. A missing row returns 0, so no tier is
            // chosen.
            decimal CalculateValue(int syskompId, List<PSKompsValues> values,
                List<GetAllSystemkomponenteN1Response> systemkomponents, int[] systemkomponentsIds)
            {
                var comp = values.FirstOrDefault(p => p.syskompId == syskompId);

                if (comp is null)
                {
                    return 0;
                }

                var calculatedValue = (int)comp.Value;

                switch (calculatedValue)
                {
                    case < 3:
                        return systemkomponents.FirstOrDefault(sys => systemkomponentsIds[0] == sys.Id)?.DefaultPrice ?? 0;
                    case < 6:
                        return systemkomponents.FirstOrDefault(sys => systemkomponentsIds[1] == sys.Id)?.DefaultPrice ?? 0;
                    case < 10:
                        return systemkomponents.FirstOrDefault(sys => systemkomponentsIds[2] == sys.Id)?.DefaultPrice ?? 0;
                    default:
                        return systemkomponents.FirstOrDefault(sys => systemkomponentsIds[3] == sys.Id)?.DefaultPrice ?? 0;
                }
            }


            // Both tier prices read the tier from the row for component 57. Each uses its own set
            // of four catalogue ids.
            var seideScanner300B60m = CalculateValue(57, syskomps, _systemkomponents, new[] { 51, 52, 53, 54 });

            var seideHandheldLesegerat = CalculateValue(57, syskomps, _systemkomponents, new[] { 47, 48, 49, 50 });

            // A project row for component 58 sets this to 0. Otherwise it is the catalogue price
            // of component 56, or 0 if that is absent.
            var seideWartungs = syskomps.Any(p => p.syskompId == 58)
             ? 0
             : _systemkomponents.FirstOrDefault(sys => sys.Id == 56)?.DefaultPrice ?? 0;

            // Same presence test on component 58, but the fallback is the catalogue price of
            // component 55.
            var seideFormel19 = syskomps.Any(p => p.syskompId == 58)
             ? 0
             : _systemkomponents.FirstOrDefault(sys => sys.Id == 55)?.DefaultPrice ?? 0;

            // PerBes.Stk divides by the truncated counts only. Any other period also divides by
            // 12. For example, 2550 with seideEtikettierung 5 gives 510 in this branch and 510 /
            // 12 = 42.5 in the other. seideWartungs is multiplied by 12 here but taken once in the
            // else branch.
            if (item.Manuell_PeriodeBestellung == PerBes.Stk)
            {
                Console.WriteLine("Before Calculation: StorageSum = " + processcost1SUM);
                
                processcost1SUM = processcost1SUM / seideEtikettierung;
                
                Console.WriteLine("After Calculation: StorageSum = " + processcost1SUM);
                
                processcost2SUM = processcost2SUM / (int)rfidBehalter;
                
                seideProcess = seideHandheldLesegerat + seideWartungs * 12m;
            }
            else
            {
                // Division runs left to right, so the value is first divided by the truncated
                // count and then by 12.
                processcost1SUM = processcost1SUM / seideEtikettierung / 12;
                processcost2SUM = processcost2SUM / (int)rfidBehalter / 12;
                seideProcess = seideHandheldLesegerat + seideWartungs;
            }

            // Bedarfsermittlung
            // Each step cost multiplies the step's entry, the manual order count and the rate that
            // GetDataTeil2 returns. Calling .Value on a null nullable throws
            // InvalidOperationException.
            var sMBedarfsermittlung = CalculateMultiplicationSum(new[] { item.DpBBedarfsermittlung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBedarfsermittlung.Value) });
            
            // Bestandsprüfung
            var sMBestandspruefung = CalculateMultiplicationSum(new[] { item.DpBBestandspruefung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBestandspruefung.Value) });
            
            // Bedarfsanfrage
            var sMBedarfsanfrage = CalculateMultiplicationSum(new[] { item.DpBBedarfsanfrage.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBedarfsanfrage.Value) });
            
            // Bedarfsprüfung
            var sMBedarfspruefung = CalculateMultiplicationSum(new[] { item.DpBBedarfspruefung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBedarfspruefung) });

            // Bedarfsfreigabe
            var sMBedarfsfreigabe = CalculateMultiplicationSum(new[] { item.DpBBedarfsfreigabe.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBedarfsfreigabe) });

            // BTOTALSUM1
            var btotalsum1 = CalculateSum(new[] { item.DpBBedarfsermittlung.Value, item.DpBBestandspruefung.Value,
                item.DpBBedarfsanfrage.Value, item.DpBBedarfspruefung.Value,
                item.DpBBedarfsfreigabe.Value });

            // BEDARFSANFORDERUNGTOTALSUM
            var bedarfsanforderungTOTALSUM = CalculateSum(new[] { sMBedarfsermittlung, sMBestandspruefung, sMBedarfsanfrage, sMBedarfspruefung,
                sMBedarfsfreigabe });

            // LieferantenauswahlSumme
            var lieferantenauswahlSumme = CalculateMultiplicationSum(new[] { item.DpBLieferantenauswahl.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmLieferantenauswahl) });

            // AnfrageSumme
            var anfrageSumme = CalculateMultiplicationSum(new[] { item.DpBAnfrage.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmAnfrage) });

            // AngebotSumme
            var angebotSumme = CalculateMultiplicationSum(new[] { item.DpBAngebot.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmAngebot) });

            // AngebotspruefungSumme
            var angebotspruefungSumme = CalculateMultiplicationSum(new[] { item.DpBAngebotspruefung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmAngebotspruefung) });

            // LieferantenauswahlZweiSumme
            var lieferantenauswahlZweiSumme = CalculateMultiplicationSum(new[] { item.DpBLieferantenauswahlZwei.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmLieferantenauswahlZwei) });

            // StammdatenpflegeSumme
            var stammdatenpflegeSumme = CalculateMultiplicationSum(new[] { item.DpBStammdatenpflege.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmStammdatenpflege) });

            // BTOTALSUM2
            var btotalsum2 = CalculateSum(new[] { item.DpBLieferantenauswahl.Value, item.DpBAnfrage.Value, item.DpBAngebot.Value,
                item.DpBAngebotspruefung.Value, item.DpBLieferantenauswahlZwei.Value, item.DpBStammdatenpflege.Value });

            // LIEFERANTENTOTALSUM
            var lieferantenTOTALSUM = CalculateSum(new[] { lieferantenauswahlSumme, anfrageSumme, angebotSumme, angebotspruefungSumme,
                lieferantenauswahlZweiSumme, stammdatenpflegeSumme });

            // BestellungSumme
            var bestellungSumme = CalculateMultiplicationSum(new[] { item.DpBBest.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBest) });

            // BestellungversendenSumme
            var bestellungversendenSumme = CalculateMultiplicationSum(new[] { item.DpBBestversenden.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBestversenden) });

            // AuftragsbestaetigungSumme
            var auftragsbestaetigungSumme = CalculateMultiplicationSum(new[] { item.DpBAuftragsbestaetigung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmAuftragsbestaetigung) });

            // BestellueberwachungSumme
            var bestellueberwachungSumme = CalculateMultiplicationSum(new[] { item.DpBBestellueberwachung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBestellueberwachung) });

            // BTOTALSUM3
            var btotalsum3 = CalculateSum(new[] { item.DpBBest.Value, item.DpBBestversenden.Value,
                item.DpBAuftragsbestaetigung.Value, item.DpBBestellueberwachung.Value });

            // BESTELLUNGTOTALSUM
            var bestellungTOTALSUM = CalculateSum(new[] { bestellungSumme, bestellungversendenSumme, auftragsbestaetigungSumme,
                bestellueberwachungSumme });

            // WarenannahmeSumme
            var warenannahmeSumme = CalculateMultiplicationSum(new[] { item.DpBWarenannahme.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmWarenannahme) });

            // WarepruefenSumme
            var warepruefenSumme = CalculateMultiplicationSum(new[] { item.DpBWarepruefen.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmWarepruefen) });

            // WareverbuchenSumme
            var wareverbuchenSumme = CalculateMultiplicationSum(new[] { item.DpBWareverbuchen.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmWareverbuchen) });

            // WareeinverSumme
            var wareeinverSumme = CalculateMultiplicationSum(new[] { item.DpBWareeinver.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmWareeinver) });

            // BTOTALSUM4
            var btotalsum4 = CalculateSum(new[] { item.DpBWarenannahme.Value, item.DpBWarepruefen.Value, item.DpBWareverbuchen.Value,
                item.DpBWareeinver.Value });

            // WareneingangTOTALSUM
            var wareneingangTOTALSUM = CalculateSum(new[] { warenannahmeSumme, warepruefenSumme, wareverbuchenSumme, wareeinverSumme });

            // RechnungseingangSumme
            var rechnungseingangSumme = CalculateMultiplicationSum(new[] { item.DpBRechnungseingang.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmRechnungseingang) });

            // RechnungserfSumme
            var rechnungserfSumme = CalculateMultiplicationSum(new[] { item.DpBRechnungserf.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmRechnungserf) });

            // RechnungsprfSumme
            var rechnungsprfSumme = CalculateMultiplicationSum(new[] { item.DpBRechnungsprf.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmRechnungsprf) });

            // RechnungbuchenSumme
            var rechnungbuchenSumme = CalculateMultiplicationSum(new[] { item.DpBRechnungbuchen.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmRechnungbuchen) });

            // ZahlungsfreigabeSumme
            var zahlungsfreigabeSumme = CalculateMultiplicationSum(new[] { item.DpBZahlungsfreigabe.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmZahlungsfreigabe) });

            // ZahlungSumme
            var zahlungSumme = CalculateMultiplicationSum(new[] { item.DpBZahlung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmZahlung) });

            // BTOTALSUM5
            var btotalsum5 = CalculateSum(new[] { item.DpBRechnungseingang.Value, item.DpBRechnungserf.Value, item.DpBRechnungsprf.Value,
                item.DpBRechnungbuchen.Value, item.DpBZahlungsfreigabe.Value, item.DpBZahlung.Value });

            // RECHNUNGSTELLUNGTOTALSUM
            var rechnungTOTALSUM = CalculateSum(new[] { rechnungseingangSumme, rechnungserfSumme, rechnungsprfSumme, rechnungbuchenSumme,
                zahlungsfreigabeSumme, zahlungSumme });

            // BerGebuehr
            var berGebuehr = (item.Ber_DpB_Man_Auslagern * item.Ber_DpB_Proz_Auslagern *
                             item.Manuell_Bestellung * GetDataTeil2(item.Ber_Std_Man_Auslagern)).Value;
            
            // BerPrLager
            var berPrLager = (item.Ber_DpB_Man_Kommissionierung * item.Ber_DpB_Proz_Kommissionierung *
                             item.Manuell_Bestellung * GetDataTeil2(item.Ber_Std_Man_Kommissionierung)).Value;
            
            // BerPrAuftrag
            var berPrAuftrag = (item.Ber_DpB_Man_Innerbetrieb * item.Ber_DpB_Proz_Innerbetrieb *
                               item.Manuell_Bestellung * GetDataTeil2(item.Ber_Std_Man_Innerbetrieb)).Value;
            
            // BerPrLose
            var berPrLose = (item.Ber_DpB_Man_Wareeinlagern * item.Ber_DpB_Proz_Wareeinlagern *
                            item.Manuell_Bestellung * GetDataTeil2(item.Ber_Std_Man_Wareeinlagern)).Value;

            // Each Ber term above multiplies nullable decimals. Any null factor makes the product
            // null and its .Value throws. This sum is the sixth group in processcostTotalSum.
            var berTOTALSUM = CalculateSum(new[] { berGebuehr, berPrLager, berPrAuftrag, berPrLose });

            // The five minute totals are summed, scaled by the order count and divided by 60. For
            // example, totals summing to 30 with Manuell_Bestellung 10 give 300 / 60 = 5.
            var foreignTime = ((btotalsum1 + btotalsum2 + btotalsum3 + btotalsum4 + btotalsum5) *
                               item.Manuell_Bestellung / minutesPerHour).Value;
            // Uses only the invoicing group's minutes. timeDif is therefore the time of the other
            // four groups.
            var fenlaviaTime = (btotalsum5 * item.Manuell_Bestellung / minutesPerHour).Value;

            // Lagerung
            var lagerungSumme = CalculateSum(new[] { (item.Lag_Lagerraeume + item.Lag_Lagerverwaltung + item.Lag_Lagervorraete).Value });

            // The row value for component 23 acts as a percentage rate. It is 0 when the project
            // has no such row, and then logistiK is 0.
            var logistiKaufschlag = syskomps.FirstOrDefault(p => p.syskompId == 23)?.Value ?? 0;

            // The rate is truncated before scaling. For example, a volume of 10000 with rate 3.5
            // uses 3 and gives 10000 × 3 / 100 = 300.
            var logistiK = (item.Manuell_Einkaufsvolumen * (int)logistiKaufschlag / percentFactor).Value;

            // Adds the six process-group totals. lagerungSumme is reported separately and does not
            // enter this total.
            var processcostTotalSum = CalculateSum(new[] { bedarfsanforderungTOTALSUM, lieferantenTOTALSUM, bestellungTOTALSUM,
                wareneingangTOTALSUM, rechnungTOTALSUM, berTOTALSUM });

            // The manual special-procurement amount is added on top, so proCost is the base that
            // every scenario's difference is measured against.
            var proCost = (processcostTotalSum + item.Manuell_Sonderbeschaffung).Value;

            var einkaufsvolumen = item.Manuell_Einkaufsvolumen.Value;

            // A null Manuell_Einkaufsvolumen would already have thrown in the einkaufsvolumen line
            // above.
            var gesamtkostenProMonat = (proCost + item.Manuell_Einkaufsvolumen).Value;

            // Stays 0 and is returned as Implementierung. Only the SECO scenario has an
            // implementation figure.
            var implementierung = 0.0m;

            // The iStorage scenario keeps the invoicing costs, adds the per-period processcost1SUM
            // and the logistiK surcharge.
            var processcostKK = rechnungTOTALSUM + processcost1SUM + logistiK;
            var difProcessCost = proCost - processcostKK;
            // Rounded to 2 places, unlike the other percentages. For example, proCost 1000 and
            // processcostKK 600 give 400 × 100 / 1000 = 40.00. A proCost of 0 throws
            // DivideByZeroException.
            var difProcessCostPercent = Math.Round(difProcessCost * percentFactor / proCost, 2);
            var gesamtkostenKK = processcostKK + einkaufsvolumen;
            var difGesCost = gesamtkostenProMonat - gesamtkostenKK;
            // Not rounded. A gesamtkostenProMonat of 0 throws DivideByZeroException, as in the
            // other total-cost percentages.
            var difGesCostPercent = difGesCost * percentFactor / gesamtkostenProMonat;

            var manBesPer = item.Manuell_PeriodeBestellung;

            // RFID
            var rfidProcessCostSubDif = logistiK + rechnungTOTALSUM + processcost2SUM;
            // The RFID scenario keeps invoicing and logistiK, like iStorage, but adds
            // processcost2SUM instead of processcost1SUM.
            var rfidBereitstellungsgebuhr = processcost2SUM;
            var rfidProcessCost = rechnungTOTALSUM + processcost2SUM + logistiK;
            var rfidGesamtkosten = rfidProcessCost + einkaufsvolumen;
            var rfidDifProcessCost = proCost - rfidProcessCostSubDif;
            // Same formula as the iStorage percentage, without rounding. For example, proCost 1000
            // and a difference of 250 give 25.
            var rfidDifProcessCostPercent = rfidDifProcessCost * percentFactor / proCost;
            var rfidDifGesCost = gesamtkostenProMonat - rfidGesamtkosten;
            var rfidDifGesCostPercent = rfidDifGesCost * percentFactor / gesamtkostenProMonat;

            // iStorage RFID
            var iStorRfidBereitstellungsgebuhr = processcost1SUM + processcost2SUM;
            // The combined scenario adds both per-period sums to the invoicing costs and logistiK.
            var iStorRfidProcessCost = rechnungTOTALSUM + processcost1SUM + processcost2SUM + logistiK;
            var iStorRfidDifProcessCost = proCost - iStorRfidProcessCost;
            var iStorRfidDifProcessCostPercent = iStorRfidDifProcessCost * percentFactor / proCost;
            var iStorRfidGesamtkosten = iStorRfidProcessCost + einkaufsvolumen;
            var iStorRfidDifGesCost = gesamtkostenProMonat - iStorRfidGesamtkosten;
            var iStorRfidDifGesCostPercent = iStorRfidDifGesCost * percentFactor / gesamtkostenProMonat;

            // SECO
            var secoImplementierung = (seideScanner300B60m + seideFormel19) / 3;
            // secoImplementierung on the line above is one third of the scanner tier price plus
            // the component 55 fallback. For example, 300 + 150 gives 150. The SECO total leaves
            // out logistiK.
            var secoProcessCost = rechnungTOTALSUM + seideProcess + secoImplementierung;
            var secoGesamtkosten = secoProcessCost + einkaufsvolumen;
            var secoDifProcessCost = proCost - secoProcessCost;
            var secoDifProcessCostPercent = secoDifProcessCost * percentFactor / proCost;
            var secoDifGesCost = gesamtkostenProMonat - secoGesamtkosten;
            var secoDifGesCostPercent = secoDifGesCost * percentFactor / gesamtkostenProMonat;

            // Kept as decimal. The percentage below uses truncated integers instead, so the two
            // can disagree in their fractions.
            var timeDif = foreignTime - fenlaviaTime;
            // Integer arithmetic truncates at every step. For example, 10.9 and 3.2 become 10 and
            // 3, so 700 / 10 = 70. A foreignTime below 1 truncates to 0 and gives 0 percent.
            var timeDifPercent = (int)foreignTime == 0 ? 0 : ((int)foreignTime - (int)fenlaviaTime) * percentFactor / (int)foreignTime;

            // Each pie lists the scenario cost first and proCost second, matching the label and
            // palette order. The decimals are cast to double for the chart.
            double[] MyProcessCosts = { (double)processcostKK, (double)proCost };
            double[] MyRFIDProcessCosts = { (double)rfidProcessCost, (double)proCost };
            double[] MyRFIDISTORProcessCosts = { (double)iStorRfidProcessCost, (double)proCost };
            double[] MySECOProcessCosts = { (double)secoProcessCost, (double)proCost };

            // Returns every intermediate total together with the four pie arrays.
            // OnInitializedAsync copies only the pie arrays into fields. Ber_Gebuehr is filled
            // from processcost1SUM, and Seco_Bereitstellungsgebuhr from seideProcess.
            return new Details
            {
                Id = item.Id,
                SMBedarfsermittlungSum = bedarfsanforderungTOTALSUM,
                LieferantTOTALSUM = lieferantenTOTALSUM,
                BestellungTOTALSUM = bestellungTOTALSUM,
                WareneingangTOTALSUM = wareneingangTOTALSUM,
                RechnungTOTALSUM = rechnungTOTALSUM,
                Ber_Gebuehr = processcost1SUM,
                Ber_Total_SUM = berTOTALSUM,
                LagerungSumme = lagerungSumme,
                BewirtAufschlag = logistiK,
                ProcesscostTotalSum = processcostTotalSum,
                ProCost = proCost,
                Einkaufsvolumen = einkaufsvolumen,
                GesamtkostenProMonat = gesamtkostenProMonat,
                ProcesscostKK = processcostKK,
                DifProcessCost = difProcessCost,
                DifProcessCostPercent = difProcessCostPercent,
                GesamtkostenKK = gesamtkostenKK,
                DifGesCost = difGesCost,
                DifGesCostPercent = difGesCostPercent,
                LogistikaufschlagPercent = (int)logistiKaufschlag,
                ManBesPer = manBesPer,
                Implementierung = implementierung,
                foreignTime = foreignTime,
                fenlaviaTime = fenlaviaTime,
                timeDif = timeDif,
                timeDifPercent = timeDifPercent,
                SonderBeschaffung = item.Manuell_Sonderbeschaffung.Value,
                RFID_Processcost = rfidProcessCost,
                RFID_Bereitstellungsgebuhr = rfidBereitstellungsgebuhr,
                RFID_ProcessCostSubDif = rfidProcessCostSubDif,
                RFID_Gesamtkosten = rfidGesamtkosten,
                RFID_DifGesCost = rfidDifGesCost,
                RFID_DifProcessCostPercent = rfidDifProcessCostPercent,
                RFID_DifProcessCost = rfidDifProcessCost,
                RFID_DifGesCostPercent = rfidDifGesCostPercent,
                iStorRFID_Bereitstellungsgebuhr = iStorRfidBereitstellungsgebuhr,
                iStorRFID_DifGesCost = iStorRfidDifGesCost,
                iStorRFID_DifGesCostPercent = iStorRfidDifGesCostPercent,
                iStorRFID_DifProcessCost = iStorRfidDifProcessCost,
                iStorRFID_DifProcessCostPercent = iStorRfidDifProcessCostPercent,
                iStorRFID_Gesamtkosten = iStorRfidGesamtkosten,
                iStorRFID_Processcost = iStorRfidProcessCost,
                Seco_Bereitstellungsgebuhr = seideProcess,
                Seco_DifGesCost = secoDifGesCost,
                Seco_DifGesCostPercent = secoDifGesCostPercent,
                Seco_DifProcessCost = secoDifProcessCost,
                Seco_DifProcessCostPercent = secoDifProcessCostPercent,
                Seco_Gesamtkosten = secoGesamtkosten,
                Seco_Implementierung = secoImplementierung,
                Seco_Processcost = secoProcessCost,
                iStoragePie = MyProcessCosts,
                RFIDPie = MyRFIDProcessCosts,
                iStorageRFIDPie = MyRFIDISTORProcessCosts,
                SECOPie = MySECOProcessCosts
            };
        }
    }

}
