/*
 * Renders a table of yearly procurement process costs for the project whose Id matches the route's
 * prodID. OnInitializedAsync fetches every project into _projects through ProjectsManager, builds
 * two link URLs, sets _loaded so BuildRenderTree stops showing a progress bar, and starts the
 * cascaded hub connection. Each data cell calls GetDetails, which finds the project and has
 * CreateDetailsForItem compute every row as minutes per order times orders per year times a
 * per-minute rate (a stored value divided by 60), plus group and grand totals. The Project button
 * opens AddEditProjectsModal, and a confirmed dialog reruns OnInitializedAsync to reload the data.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Client.Extensions;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Extensions;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Projects;
using Processcostv3.Client.Infrastructure.Managers.Identity.Account;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Client.Infrastructure.Managers.Interceptors;
using Processcostv3.Client.Infrastructure.Managers.Preferences;
using Processcostv3.Domain;
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Numerics;
using System.Runtime.InteropServices.JavaScript;
using System.Threading.Tasks;

namespace Processcostv3.Client.Pages.Catalog.Details
{
    /// <summary>
    /// Both attributes apply, so the user must be signed in and must also pass the Projects view
    /// policy. The int constraint keeps a non-numeric last segment from matching this page.
    /// </summary>
    [Authorize()]
    [Authorize(Policy = "Permissions.Projects.View")]
    [Route("/catalog/details/overview/{prodID:int}")]
    public class Overview : ComponentBase
    {
        /// <summary>
        /// Only source of the project rows. GetAllAsync returns a result whose Succeeded, Data and
        /// Messages drive LoadProjectsAsync.
        /// </summary>
        [Inject]
        private IProjectsManager ProjectsManager { get; set; }

        /// <summary>
        /// The German labels passed to the render helpers are the lookup keys here, so renaming a
        /// label also changes which resource entry is read.
        /// </summary>
        [Inject] private IStringLocalizer<Overview> _localizer { get; set; }
        [Inject] private IJSRuntime _jsRuntime { get; set; }
        [Inject] private ILocalStorageService _localStorage { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private ClientPreferenceManager _clientPreferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        /// <summary>
        /// Opens AddEditProjectsModal in InvokeModal.
        /// </summary>
        [Inject] private IDialogService _dialogService { get; set; }
        /// <summary>
        /// Shows each failure message from the project fetch as an error toast.
        /// </summary>
        [Inject] private ISnackbar _snackBar { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
        /// <summary>
        /// Used to return to this page after a confirmed dialog. It is also handed to the hub
        /// initialization in OnInitializedAsync.
        /// </summary>
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }


        /// <summary>
        /// While false, BuildRenderTree draws only the progress bar and returns. Nothing else is
        /// rendered until OnInitializedAsync sets it to true.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Comes from the route segment. It selects the project in GetDetails, is the id the
        /// Project button passes to InvokeModal, and is part of both link URLs.
        /// </summary>
        [Parameter]
        public int prodID { get; set; }

        /// <summary>
        /// Supplied by a cascading value, then replaced in OnInitializedAsync with whatever the hub
        /// helper returns.
        /// </summary>
        [CascadingParameter] private HubConnection HubConnection { get; set; }


        /// <summary>
        /// Full list from the last successful fetch. It starts empty, so lookups before the first
        /// load find nothing rather than failing on null.
        /// </summary>
        private List<GetAllProjectsN1Response> _projects = new();
        /// <summary>
        /// Href targets for the two link buttons. OnInitializedAsync fills them before _loaded
        /// becomes true, so the buttons are never drawn with these empty defaults.
        /// </summary>
        string SyskompUrl = "";
        string ChartUrl = "";
        /// <summary>
        /// The steps run in a fixed order: load the data, build the URLs, allow the table to
        /// render, then connect the hub. InvokeModal also calls this method directly to reload
        /// after an edit.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The first render happens while this await is pending, and with _loaded false it
            // shows only the progress bar.
            await LoadProjectsAsync();

            SyskompUrl = $"/catalog/sysproj/sysproj/{prodID}";
            ChartUrl = $"/catalog/charts/charts/{prodID}";

            // Set only after the fetch and the URLs, so the first table render already has data to
            // compute from.
            _loaded = true;

            //Methode die in der Datei HubExtensions hinterlegt ist.
            HubConnection = HubConnection.TryInitialize(_navigationManager);

            // The SignalR client rejects StartAsync on a connection that is not in the
            // Disconnected state. This check keeps a rerun from InvokeModal from starting an
            // already running connection.
            if (HubConnection.State == HubConnectionState.Disconnected)
            {
                await HubConnection.StartAsync();
            }
        }


        /// <summary>
        /// If the call does not succeed, its messages show as errors and _projects keeps its
        /// previous contents. On the first load that is the empty list, and GetDetails then
        /// returns an empty Details, so every cell shows zeros.
        /// </summary>
        private async Task LoadProjectsAsync()
        {
           
            // The progress bar shows while the fetch runs. The caller sets the final state.
            _loaded = false;

            // A single call returns every project. The page then picks its own project out of the
            // list by prodID.
            var result = await ProjectsManager.GetAllAsync();

            // The list is replaced only on success. A failed reload leaves the earlier rows in
            // place for GetDetails.
            if (result.Succeeded)
            {
                _projects = result.Data;
            }
            else
            {
                // Each message becomes its own error snackbar, so three messages give three
                // toasts.
                foreach (var message in result.Messages)
                {
                    _snackBar.Add(message, Severity.Error);
                }
            }



            _loaded = false;
            // Requests a render while _loaded is still false. The progress bar therefore stays
            // visible until OnInitializedAsync finishes the remaining steps.
            StateHasChanged();
        }

        /// <summary>
        /// Returns the project whose Id equals prodID, or a newly constructed empty response when
        /// none matches, so the caller never receives null.
        /// </summary>
        public async Task<GetAllProjectsN1Response> GetProject()
        {
            // LoadDataAsync has an empty body, so this await completes at once and _projects is
            // not refreshed by this call.
            StateHasChanged();
            await LoadDataAsync();
            // Suche das Projekt mit der übergebenen prodID
            var selectedProject = new GetAllProjectsN1Response();


            // The filter already keeps only rows with a matching Id. The loop below then keeps the
            // last of them, so with duplicate Ids this returns the last match while GetDetails
            // uses the first.
            List<GetAllProjectsN1Response> matchingProjects = _projects.Where(p => p.Id == prodID).ToList();


            foreach (var item in matchingProjects)
            {
                if (item.Id == prodID)
                {
                    selectedProject = item;
                }
            }




            // Without a match this is the fresh object created above, with default property
            // values.
            return selectedProject;
        }

        /// <summary>
        /// Turns a missing value into zero. A null factor therefore zeroes a product in
        /// CalculateMultiplicationSum and adds nothing in CalculateSum.
        /// </summary>
        private decimal SafeGetValue(decimal? input)
        {
            return input ?? 0.00M;
        }

        /// <summary>
        /// Builds a new Details on every call; no result is cached. Each table cell calls it inside
        /// its own content lambda: 29 detail rows with four cells, six sum rows with two, and the
        /// grand total, 129 calls per table render, each redoing the full calculation.
        /// </summary>
        public Details GetDetails()
        {
            Details details = new Details();
            // Takes the first row whose Id equals prodID. If there is none, the default Details
            // created above is returned.
            var project = _projects.FirstOrDefault(item => item.Id == prodID);
            if (project != null)
            {



                details = CreateDetailsForItem(project);
            }

            return details;
        }

        // Hilfsmethode zur Berechnung der Summe mit Null-Fallbehandlung
        private decimal CalculateSum(params decimal?[] values)
        {
            // Adds with null read as zero and no rounding. An empty call gives 0. Example:
            // CalculateSum(1.5m, null, 2.25m) = 3.75.
            return values.Sum(value => SafeGetValue(value));
        }
        // Hilfsmethode zur Berechnung des Produkts mit Null-Fallbehandlung
        private decimal CalculateMultiplicationSum(params decimal?[] values)
        {
            // Seeded with 1.0m, so an empty call gives 1 and any null factor makes the whole
            // product 0. No rounding is applied, so yearly costs keep full decimal precision until
            // formatted. Example: 10 × 1200 × 0.8333 = 9999.6.
            return values.Aggregate(1.0m, (current, value) => current * SafeGetValue(value));
        }

        /// <summary>
        /// Each process row is minutes per order (DpB field) × orders per year (Manuell_Bestellung)
        /// × the per-minute rate from GetDataTeil2 (the Sm field divided by 60, rounded to four
        /// places). Each group then gets a minutes total and a cost total, and a grand total
        /// follows. The plain casts of nullable fields need values: casting a null nullable throws
        /// InvalidOperationException.
        /// </summary>
        private Details CreateDetailsForItem(GetAllProjectsN1Response item)
        {
			// Example for one row: DpB 10 minutes, 1200 orders, Sm 45 gives 45 / 60 = 0.75 per
			// minute, so the yearly cost is 10 × 1200 × 0.75 = 9000.
			decimal bedarfsermittlungSum = CalculateMultiplicationSum(SafeGetValue(item.DpBBedarfsermittlung), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmBedarfsermittlung));
			decimal bestandspruefungSum = CalculateMultiplicationSum(SafeGetValue(item.DpBBestandspruefung), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmBestandspruefung));
			decimal bedarfsanfrageSum = CalculateMultiplicationSum(SafeGetValue(item.DpBBedarfsanfrage), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmBedarfsanfrage));
			decimal bedarfspruefungSum = CalculateMultiplicationSum(SafeGetValue(item.DpBBedarfspruefung), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmBedarfspruefung));
			decimal bedarfsfreigabeSum = CalculateMultiplicationSum(SafeGetValue(item.DpBBedarfsfreigabe), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmBedarfsfreigabe));

			// Plain sum of the five durations in minutes per order, not weighted by order count.
			// For 10, 5, 3, 2 and 5 it is 25, the figure shown in the group's sum row.
			decimal bedarfDpBSum = CalculateSum((decimal)item.DpBBedarfsermittlung, (decimal)item.DpBBestandspruefung, (decimal)item.DpBBedarfsanfrage, (decimal)item.DpBBedarfspruefung, (decimal)item.DpBBedarfsfreigabe);
			// Yearly cost of the Bedarf group: the sum of the five row products above.
			decimal bedarfTotalSum = CalculateSum(bedarfsermittlungSum, bestandspruefungSum, bedarfsanfrageSum, bedarfspruefungSum, bedarfsfreigabeSum);

			// Same three-factor formula for the six supplier-selection steps.
			decimal lieferantenauswahlSum = CalculateMultiplicationSum(SafeGetValue(item.DpBLieferantenauswahl), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmLieferantenauswahl));
			decimal anfrageSum = CalculateMultiplicationSum(SafeGetValue(item.DpBAnfrage), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmAnfrage));
			decimal angebotSum = CalculateMultiplicationSum(SafeGetValue(item.DpBAngebot), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmAngebot));
			decimal angebotspruefungSum = CalculateMultiplicationSum(SafeGetValue(item.DpBAngebotspruefung), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmAngebotspruefung));
			decimal lieferantenauswahlZweiSum = CalculateMultiplicationSum(SafeGetValue(item.DpBLieferantenauswahlZwei), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmLieferantenauswahlZwei));
			decimal stammdatenpflegeSum = CalculateMultiplicationSum(SafeGetValue(item.DpBStammdatenpflege), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmStammdatenpflege));

			// Six durations in minutes per order for the supplier group, summed without rounding.
			decimal lieferantDpBSum = CalculateSum((decimal)item.DpBLieferantenauswahl, (decimal)item.DpBAnfrage, (decimal)item.DpBAngebot, (decimal)item.DpBAngebotspruefung, (decimal)item.DpBLieferantenauswahlZwei, (decimal)item.DpBStammdatenpflege);
			 
			decimal lieferantTotalSum = CalculateSum(lieferantenauswahlSum, anfrageSum, angebotSum, angebotspruefungSum, lieferantenauswahlZweiSum, stammdatenpflegeSum);

			// Same formula for the four ordering steps.
			decimal bestSum = CalculateMultiplicationSum(SafeGetValue(item.DpBBest), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmBest));
			decimal bestversendenSum = CalculateMultiplicationSum(SafeGetValue(item.DpBBestversenden), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmBestversenden));
			decimal auftragsbestaetigungSum = CalculateMultiplicationSum(SafeGetValue(item.DpBAuftragsbestaetigung), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmAuftragsbestaetigung));
			decimal bestellueberwachungSum = CalculateMultiplicationSum(SafeGetValue(item.DpBBestellueberwachung), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmBestellueberwachung));

			decimal bestellungDpBSum = CalculateSum((decimal)item.DpBBest, (decimal)item.DpBBestversenden, (decimal)item.DpBAuftragsbestaetigung, (decimal)item.DpBBestellueberwachung);
			decimal bestellungTotalSum = CalculateSum(bestSum, bestversendenSum, auftragsbestaetigungSum, bestellueberwachungSum);

			// Same formula for the four goods-receipt steps.
			decimal warenannahmeSum = CalculateMultiplicationSum(SafeGetValue(item.DpBWarenannahme), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmWarenannahme));
			decimal warepruefenSum = CalculateMultiplicationSum(SafeGetValue(item.DpBWarepruefen), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmWarepruefen));
			decimal wareverbuchenSum = CalculateMultiplicationSum(SafeGetValue(item.DpBWareverbuchen), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmWareverbuchen));
			decimal wareeinverSum = CalculateMultiplicationSum(SafeGetValue(item.DpBWareeinver), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmWareeinver));

			decimal wareneingangDpBSum = CalculateSum((decimal)item.DpBWarenannahme, (decimal)item.DpBWarepruefen, (decimal)item.DpBWareverbuchen, (decimal)item.DpBWareeinver);
			decimal wareneingangTotalSum = CalculateSum(warenannahmeSum, warepruefenSum, wareverbuchenSum, wareeinverSum);

			// Same formula for the six invoice and payment steps.
			decimal rechnungseingangSum = CalculateMultiplicationSum(SafeGetValue(item.DpBRechnungseingang), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmRechnungseingang));
			decimal rechnungserfSum = CalculateMultiplicationSum(SafeGetValue(item.DpBRechnungserf), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmRechnungserf));
			decimal rechnungsprfSum = CalculateMultiplicationSum(SafeGetValue(item.DpBRechnungsprf), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmRechnungsprf));
			decimal rechnungbuchenSum = CalculateMultiplicationSum(SafeGetValue(item.DpBRechnungbuchen), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmRechnungbuchen));
			decimal zahlungsfreigabeSum = CalculateMultiplicationSum(SafeGetValue(item.DpBZahlungsfreigabe), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmZahlungsfreigabe));
			decimal zahlungSum = CalculateMultiplicationSum(SafeGetValue(item.DpBZahlung), (decimal)item.Manuell_Bestellung, GetDataTeil2((decimal)item.SmZahlung));

			decimal rechnungDpBSum = CalculateSum((decimal)item.DpBRechnungseingang, (decimal)item.DpBRechnungserf, (decimal)item.DpBRechnungsprf, (decimal)item.DpBRechnungbuchen, (decimal)item.DpBZahlungsfreigabe, (decimal)item.DpBZahlung);
			decimal rechnungTotalSum = CalculateSum(rechnungseingangSum, rechnungserfSum, rechnungsprfSum, rechnungbuchenSum, zahlungsfreigabeSum, zahlungSum);

            // Provisioning rows use four factors: the Man value, the Proz value, the order count
            // and Std / 60. Example: 10 × 0.5 × 1200 × (30 / 60 = 0.5) = 3000. Only this row reads
            // the order count through GetValueOrDefault, so a missing count yields zero cost here.
            decimal auslagernSum = CalculateMultiplicationSum(SafeGetValue(item.Ber_DpB_Man_Auslagern),
                             SafeGetValue(item.Ber_DpB_Proz_Auslagern),
                             (decimal)item.Manuell_Bestellung.GetValueOrDefault(),
                             GetDataTeil2(SafeGetValue((decimal)item.Ber_Std_Man_Auslagern)));


            // Same four-factor formula for picking.
            decimal kommissionierungSum = CalculateMultiplicationSum(SafeGetValue(item.Ber_DpB_Man_Kommissionierung), SafeGetValue(item.Ber_DpB_Proz_Kommissionierung), (decimal)item.Manuell_Bestellung, GetDataTeil2(SafeGetValue((decimal)item.Ber_Std_Man_Kommissionierung)));
			// GetDataTeil and GetDataTeil2 both divide by 60 and round to four places. For a
			// non-null value they give the same rate, which is also what Ber_Inner_SM displays.
			decimal innerbetriebSum = CalculateMultiplicationSum(SafeGetValue(item.Ber_DpB_Man_Innerbetrieb), 
                             SafeGetValue(item.Ber_DpB_Proz_Innerbetrieb),
                             (decimal)item.Manuell_Bestellung, 
                             GetDataTeil(SafeGetValue((decimal)item.Ber_Std_Man_Innerbetrieb)));
            decimal wareeinlagernSum = CalculateMultiplicationSum(SafeGetValue(item.Ber_DpB_Man_Wareeinlagern), 
                             SafeGetValue(item.Ber_DpB_Proz_Wareeinlagern),
                             (decimal)item.Manuell_Bestellung, 
                             GetDataTeil(SafeGetValue((decimal)item.Ber_Std_Man_Wareeinlagern)));

            // The duration column for provisioning is the sum of the Man × Proz products. A
            // product of two nullable values is null when either is null, and the decimal cast
            // needs a value.
            decimal bereitstellungDpBSum = CalculateSum((decimal)(item.Ber_DpB_Man_Auslagern * item.Ber_DpB_Proz_Auslagern),
							   (decimal)(item.Ber_DpB_Man_Kommissionierung * item.Ber_DpB_Proz_Kommissionierung),
							   (decimal)(item.Ber_DpB_Man_Innerbetrieb * item.Ber_DpB_Proz_Innerbetrieb), 
                               (decimal)(item.Ber_DpB_Man_Wareeinlagern * item.Ber_DpB_Proz_Wareeinlagern));


            // Yearly provisioning cost: the sum of the four four-factor products.
            decimal bereitstellungTotalSum = CalculateSum(auslagernSum, kommissionierungSum, innerbetriebSum, wareeinlagernSum);

			
            // Grand total over the six group totals. Example: group costs of 9000, 4000, 2500,
            // 3000, 6000 and 3000 give 27500, shown in the last table row.
            decimal processcostTotalSum = CalculateSum(bedarfTotalSum, lieferantTotalSum, bestellungTotalSum, wareneingangTotalSum, rechnungTotalSum, bereitstellungTotalSum);

			// The per-minute fields call GetDataTeil2 again on the same inputs, so each displayed
			// rate is exactly the rounded factor used in that row's cost.
			return new Details
            {
                Id = item.Id,
                Manuell_Bestellung = (int)item.Manuell_Bestellung,

                BedErDpB = (decimal)item.DpBBedarfsermittlung,
                BedErCostPerMin = GetDataTeil2((decimal)item.SmBedarfsermittlung),
                BedarfsermittlungSum = bedarfsermittlungSum,

                BestandDpB = (decimal)item.DpBBestandspruefung,
                BestandCostPerMinute = GetDataTeil2((decimal)item.SmBestandspruefung),
                BestandspruefungSum = bestandspruefungSum,

                BedarfsanfrageDpB = (decimal)item.DpBBedarfsanfrage,
                BedarfsanfrageCostPerMinute = GetDataTeil2((decimal)item.SmBedarfsanfrage),
                BedarfsanfrageSum = bedarfsanfrageSum,

                BedarfspruefungDpB = (decimal)item.DpBBedarfspruefung,
                BedarfspruefungCostPerMinute = GetDataTeil2((decimal)item.SmBedarfspruefung),
                BedarfspruefungSum = bedarfspruefungSum,

                BedarfsfreigabeDpB = (decimal)item.DpBBedarfsfreigabe,
                BedarfsfreigabeCostPerMinute = GetDataTeil2((decimal)item.SmBedarfsfreigabe),
                BedarfsfreigabeSum = bedarfsfreigabeSum,

                DPBBedarfsermittlungSum = bedarfDpBSum,
                SMBedarfsermittlungSum = bedarfTotalSum,

                SLDpB = (decimal)item.DpBLieferantenauswahl,
                SLCostPerMinute = GetDataTeil2((decimal)item.SmLieferantenauswahl),
                SLSUM = lieferantenauswahlSum,

                AnEDpB = (decimal)item.DpBAnfrage,
                AnECostPerMinute = GetDataTeil2((decimal)item.SmAnfrage),
                AnESUM = anfrageSum,

                AngPrDpB = (decimal)item.DpBAngebot,
                AngPrCostPerMinute = GetDataTeil2((decimal)item.SmAngebot),
                AngPrSUM = angebotSum,

                AngVDpB = (decimal)item.DpBAngebotspruefung,
                AngVCostPerMinute = GetDataTeil2((decimal)item.SmAngebotspruefung),
                AngVSUM = angebotspruefungSum,

                LiefADpB = (decimal)item.DpBLieferantenauswahlZwei,
                LiefACostPerMinute = GetDataTeil2((decimal)item.SmLieferantenauswahlZwei),
                LiefASUM = lieferantenauswahlZweiSum,

                StammDatDpB = (decimal)item.DpBStammdatenpflege,
                StammDatCostPerMinute = GetDataTeil2((decimal)item.SmStammdatenpflege),
                StammDatSUM = stammdatenpflegeSum,

                LiefDpBSum = lieferantDpBSum,
                LieferantTOTALSUM = lieferantTotalSum,

                BestAnDpB = (decimal)item.DpBBest,
                BestAnPerMinute = GetDataTeil2((decimal)item.SmBest),
                BestAnSUM = bestSum,

                BestVerDpB = (decimal)item.DpBBestversenden,
                BestVerCostPerMinute = GetDataTeil2((decimal)item.SmBestversenden),
                BestVerSUM = bestversendenSum,

                AufBeDpB = (decimal)item.DpBAuftragsbestaetigung,
                AufBeCostPerMinute = GetDataTeil2((decimal)item.SmAuftragsbestaetigung),
                AufBeSUM = auftragsbestaetigungSum,

                BestUeDpB = (decimal)item.DpBBestellueberwachung,
                BestUeCostPerMinute = GetDataTeil2((decimal)item.SmBestellueberwachung),
                BestUeSUM = bestellueberwachungSum,

                BesDpBSum = bestellungDpBSum,
                BestellungTOTALSUM = bestellungTotalSum,

                WAnDpB = (decimal)item.DpBWarenannahme,
                WAnCostPerMinute = GetDataTeil2((decimal)item.SmWarenannahme),
                WAnSUM = warenannahmeSum,

                WPrDpB = (decimal)item.DpBWarepruefen,
                WPrCostPerMinute = GetDataTeil2((decimal)item.SmWarepruefen),
                WPrSUM = warepruefenSum,

                WVbDpB = (decimal)item.DpBWareverbuchen,
                WVbCostPerMinute = GetDataTeil2((decimal)item.SmWareverbuchen),
                WVbSUM = wareverbuchenSum,

                WevDpB = (decimal)item.DpBWareeinver,
                WevCostPerMinute = GetDataTeil2((decimal)item.SmWareeinver),
                WevSUM = wareeinverSum,

                WarenDpBSum = wareneingangDpBSum,
                WareneingangTOTALSUM = wareneingangTotalSum,

                REinDpB = (decimal)item.DpBRechnungseingang,
                REinCostPerMinute = GetDataTeil2((decimal)item.SmRechnungseingang),
                REinSUM = rechnungseingangSum,

                RErfDpB = (decimal)item.DpBRechnungserf,
                RErfCostPerMinute = GetDataTeil2((decimal)item.SmRechnungserf),
                RErfSUM = rechnungserfSum,

                RPrfDpB = (decimal)item.DpBRechnungsprf,
                RPrfCostPerMinute = GetDataTeil2((decimal)item.SmRechnungsprf),
                RPrfSUM = rechnungsprfSum,

                RBucDpB = (decimal)item.DpBRechnungbuchen,
                RBucCostPerMinute = GetDataTeil2((decimal)item.SmRechnungbuchen),
                RBucSUM = rechnungbuchenSum,

                ZfreDpB = (decimal)item.DpBZahlungsfreigabe,
                ZfreCostPerMinute = GetDataTeil2((decimal)item.SmZahlungsfreigabe),
                ZfreSUM = zahlungsfreigabeSum,

                ZahDpB = (decimal)item.DpBZahlung,
                ZahCostPerMinute = GetDataTeil2((decimal)item.SmZahlung),
                ZahSUM = zahlungSum,

                RecDpbSum = rechnungDpBSum,
                RechnungTOTALSUM = rechnungTotalSum,

                Ber_Aus_DPB = (decimal)(item.Ber_DpB_Man_Auslagern * item.Ber_DpB_Proz_Auslagern),
                Ber_Aus_SM = GetDataTeil2((decimal)item.Ber_Std_Man_Auslagern),
                Ber_Aus_SUM = auslagernSum,

                Ber_Kom_DPB = (decimal)(item.Ber_DpB_Man_Kommissionierung * item.Ber_DpB_Proz_Kommissionierung),
                Ber_Kom_SM = GetDataTeil2((decimal)item.Ber_Std_Man_Kommissionierung),
                Ber_Kom_SUM = kommissionierungSum,

                Ber_Inner_DPB = (decimal)(item.Ber_DpB_Man_Innerbetrieb * item.Ber_DpB_Proz_Innerbetrieb),
                Ber_Inner_SM = GetDataTeil2((decimal)item.Ber_Std_Man_Innerbetrieb),
                Ber_Inner_SUM = innerbetriebSum,

                Ber_Ware_DPB = (decimal)(item.Ber_DpB_Man_Wareeinlagern * item.Ber_DpB_Proz_Wareeinlagern),
                Ber_Ware_SM = GetDataTeil2((decimal)item.Ber_Std_Man_Wareeinlagern),
                Ber_Ware_SUM = wareeinlagernSum,

                Ber_DpB_SUM = bereitstellungDpBSum,
                Ber_Total_SUM = bereitstellungTotalSum,

                ProcesscostTotalSum = processcostTotalSum
            };
        }


        /// <summary>
        /// Null gives 0. Otherwise the value is divided by 60 and rounded to four places with
        /// Math.Round's default to-even rule. Example: 50 gives 0.8333 and 45 gives 0.75.
        /// </summary>
        public decimal GetDataTeil2(decimal? input)
        {
            if (input != null)
            {
                return Math.Round(((decimal)input / 60), 4);
            }
            else
            {
                return 0.00M;
            }
        }
        /// <summary>
        /// Math.Round without a mode rounds midpoints to the even digit: 2.345 becomes 2.34, while
        /// 2.355 becomes 2.36.
        /// </summary>
        public decimal Round(decimal value, int decimalPlaces)
        {
            return Math.Round(value, decimalPlaces);
        }
        /// <summary>
        /// Adds all values and then rounds to two places. An empty call gives 0. Example: 1.005 + 2
        /// = 3.005, which rounds to even as 3.00.
        /// </summary>
        public decimal Sum(params decimal[] values)
        {
            return Round(values.Sum(), 2);
        }

        /// <summary>
        /// Multiplies from a start of 1, so an empty call returns 1, then rounds to two places.
        /// Example: 2.5 × 0.333 = 0.8325, which becomes 0.83.
        /// </summary>
        public decimal Multiply(params decimal[] values)
        {
            decimal result = 1;
            foreach (var value in values)
            {
                result *= value;
            }
            return Round(result, 2);
        }

        /// <summary>
        /// Non-nullable form of the divide-by-60 rate, rounded to four places. Example: 50 / 60 =
        /// 0.8333.
        /// </summary>
        public decimal GetDataTeil(decimal input)
        {
            decimal value = input / 60;
            return Math.Round(value, 4);
        }
       
        /// <summary>
        /// Example: 10 × 1200 × 0.8333 = 9999.6, returned as 9999.60 after rounding to two places.
        /// </summary>
        public decimal GetMultiplicationSum(decimal value1, decimal value2, decimal value3)
        {
            return Math.Round(value1 * value2 * value3, 2);
        }

        /// <summary>
        /// Fixed-arity sum rounded to two places, with the same to-even midpoint rule as Round.
        /// </summary>
        public decimal GetSum4(decimal value1, decimal value2, decimal value3, decimal value4)
        {
            return Math.Round(value1 + value2 + value3 + value4, 2);
        }

        /// <summary>
        /// Five-value form of the same rounded sum.
        /// </summary>
        public decimal GetSum5(decimal value1, decimal value2, decimal value3, decimal value4, decimal value5)
        {
            return Math.Round(value1 + value2 + value3 + value4 + value5, 2);
        }

        /// <summary>
        /// Six-value form of the same rounded sum.
        /// </summary>
        public decimal GetSum6(decimal value1, decimal value2, decimal value3, decimal value4, decimal value5, decimal value6)
        {
            return Math.Round(value1 + value2 + value3 + value4 + value5 + value6, 2);
        }

        /// <summary>
        /// The body is empty, so awaiting it completes synchronously and changes no state.
        /// </summary>
        private async Task LoadDataAsync()
        {
        }

        /// <summary>
        /// An id of 0 opens the dialog with no model and the Create title. Any other id opens it
        /// with the Edit title, prefilled from the matching row when one exists.
        /// </summary>
        private async Task InvokeModal(int id = 0)
        {
            var parameters = new DialogParameters();
            // When no row has this id, the parameters stay empty and the dialog still opens under
            // the Edit title.
            if (id != 0)
            {
                var project = _projects.FirstOrDefault(c => c.Id == id);
                if (project != null)
                {
                    // The dialog receives a new AddEditProjectsCommand filled from the row's
                    // properties, not the list entry itself. The row in _projects changes only
                    // after the next reload.
                    parameters.Add(nameof(AddEditProjectsModal.AddEditProjectModel), new AddEditProjectsCommand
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
						//Prozessschritt Bedarfsermittlung------------------------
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



						//Prozessschritt Lieferantenauswahl------------------------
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

						//Prozessschritt Bestellung------------------------
						DpBBest = project.DpBBest,
						DpBBestversenden = project.DpBBestversenden,
						DpBAuftragsbestaetigung = project.DpBAuftragsbestaetigung,
						DpBBestellueberwachung = project.DpBBestellueberwachung,

						SmBest = project.SmBest,
						SmBestversenden = project.SmBestversenden,
						SmAuftragsbestaetigung = project.SmAuftragsbestaetigung,
						SmBestellueberwachung = project.SmBestellueberwachung,

						//Prozessschritt Wareneingang------------------------
						DpBWarenannahme = project.DpBWarenannahme,
						DpBWarepruefen = project.DpBWarepruefen,
						DpBWareverbuchen = project.DpBWareverbuchen,
						DpBWareeinver = project.DpBWareeinver,
	

						SmWarenannahme = project.SmWarenannahme,
						SmWarepruefen = project.SmWarepruefen,
						SmWareverbuchen = project.SmWareverbuchen,
						SmWareeinver = project.SmWareeinver,

						//Prozessschritt Rechnungsbearbeitung----------------------------------------------------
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

                        //Vorbereitung Lager-------------------------------------------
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
            // BackdropClick false keeps a click outside the dialog from closing it. CloseButton
            // adds a close control to the dialog.
            var options = new DialogOptions { CloseButton = true, FullWidth = true, BackdropClick = false, BackgroundClass = "blurdialog" };
            // Awaiting Result waits until the dialog closes and yields its outcome.
            var dialog = await _dialogService.Show<AddEditProjectsModal>(id == 0 ? _localizer["Create"] : _localizer["Edit"], parameters, options).Result;
            // Only a dialog closed without cancelling leads to the reload below.
            if (!dialog.Canceled)
            {
                // Navigating to a URL served by the same page keeps this component instance, and
                // Blazor does not run OnInitializedAsync again for it. The explicit call on the
                // next line does the reload.
                _navigationManager.NavigateTo($"/catalog/details/overview/{id}", forceLoad: false);
                // Reruns the whole load sequence: the list is fetched again, the progress bar
                // shows, and then the table renders again with the edited values.
                await OnInitializedAsync();
            }
        }

        /// <summary>
        /// The render tree is built by hand. The sequence numbers must stay fixed literals so the
        /// diff can match frames between renders. Deriving them at runtime or reusing them within
        /// one scope would break the diffing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The CSS lets the table container scroll when the table is wider or taller than its
            // space.
            builder.AddMarkupContent(0, "<style>\r\n    .mud-table-container {\r\n        overflow: auto;\r\n    }\r\n</style>");
            // The early return means the grid and table are built only once data and URLs are
            // ready.
            if (!_loaded)
            {
                builder.OpenComponent<MudProgressLinear>(1);
                builder.AddAttribute(2, "Color", Color.Primary);
                builder.AddAttribute(3, "Indeterminate", true);
                builder.AddAttribute(4, "Class", "my-7");
                builder.AddAttribute(5, "Rounded", true);
                builder.AddAttribute(6, "Size", Size.Large);
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudGrid>(7);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudContainer>(9);
                grid.AddAttribute(10, "Class", "pb-5");
                grid.AddAttribute(11, "ChildContent", (RenderFragment)(container =>
                {
                    container.OpenComponent<MudButtonGroup>(12);
                    container.AddAttribute(13, "Color", Color.Primary);
                    container.AddAttribute(14, "Variant", Variant.Outlined);
                    container.AddAttribute(15, "OverrideStyles", false);
                    container.AddAttribute(16, "Style", "float:right");
                    container.AddAttribute(17, "ChildContent", (RenderFragment)(buttons =>
                    {
                        buttons.OpenComponent<MudButton>(18);
                        buttons.AddAttribute(19, "Variant", Variant.Outlined);
                        buttons.AddAttribute(20, "Color", Color.Error);
                        buttons.AddAttribute(21, "DropShadow", false);
                        // EventCallback.Factory.Create with this as receiver makes the component
                        // re-render after InvokeModal completes. The button passes the page's own
                        // prodID.
                        buttons.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => InvokeModal(prodID)));
                        // MudBlazor takes the start icon as SVG path markup in a string.
                        buttons.AddAttribute(23, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10 20v-6h4v6h5v-8h3L12 3 2 12h3v8z\"/>");
                        buttons.AddAttribute(24, "IconColor", Color.Surface);
                        buttons.AddAttribute(25, "ChildContent", (RenderFragment)(button => button.AddContent(26, (string)_localizer["Project"])));
                        buttons.CloseComponent();

                        buttons.OpenComponent<MudButton>(27);
                        buttons.AddAttribute(28, "Variant", Variant.Outlined);
                        buttons.AddAttribute(29, "Color", Color.Success);
                        buttons.AddAttribute(30, "DropShadow", false);
                        // A plain link built from prodID in OnInitializedAsync.
                        buttons.AddAttribute(31, "Href", SyskompUrl);
                        buttons.AddAttribute(32, "ChildContent", (RenderFragment)(button => button.AddContent(33, (string)_localizer["Systemcomponents"])));
                        buttons.CloseComponent();

                        buttons.OpenComponent<MudButton>(34);
                        buttons.AddAttribute(35, "Variant", Variant.Outlined);
                        buttons.AddAttribute(36, "Color", Color.Info);
                        buttons.AddAttribute(37, "DropShadow", false);
                        // A plain link to the charts page, built in OnInitializedAsync.
                        buttons.AddAttribute(38, "Href", ChartUrl);
                        buttons.AddAttribute(39, "ChildContent", (RenderFragment)(button => button.AddContent(40, (string)_localizer["Charts"])));
                        buttons.CloseComponent();
                    }));
                    container.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(41);
                // xs 12 makes the table item span the full grid width on every screen size.
                grid.AddAttribute(42, "xs", 12);
                grid.AddAttribute(43, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudSimpleTable>(44);
                    // The method group converts to a RenderFragment, so BuildCostTable runs
                    // whenever the table's content renders.
                    item.AddAttribute(45, "ChildContent", (RenderFragment)BuildCostTable);
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The table has six columns: a first column for images or group names, then step name,
        /// minutes per order, orders per year, cost per minute and cost per year. Each group row's
        /// rowspan must equal its number of detail rows plus one so that the sum row starts again
        /// in the first column.
        /// </summary>
        private void BuildCostTable(RenderTreeBuilder table)
        {
            // The header takes two rows.
            table.OpenElement(0, "thead");
            table.OpenComponent<MudTr>(1);
            table.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                // The image cell spans both header rows in the first column, so the second header
                // row needs only five cells.
                row.OpenComponent<MudTh>(3);
                row.AddAttribute(4, "colspan", "1");
                row.AddAttribute(5, "rowspan", "2");
                row.AddAttribute(6, "Style", "text-align: center;");
                row.AddAttribute(7, "ChildContent", (RenderFragment)(cell =>
                {
                    cell.OpenComponent<MudImage>(8);
                    cell.AddAttribute(9, "Fluid", true);
                    cell.AddAttribute(10, "Src", "media/kk_400.jpg");
                    cell.CloseComponent();
                }));
                row.CloseComponent();

                // The title spans the five remaining columns, making six in total.
                row.OpenComponent<MudTh>(11);
                row.AddAttribute(12, "colspan", "5");
                row.AddAttribute(13, "rowspan", "1");
                row.AddAttribute(14, "Class", "detailsBackgroundOne center");
                row.AddAttribute(15, "ChildContent", (RenderFragment)(cell => cell.AddContent(16, (string)_localizer["Kosten ohne Fremdbewirtschaftung"])));
                row.CloseComponent();
            }));
            table.CloseComponent();

            // These five labels fill columns two to six beneath the title.
            table.OpenComponent<MudTr>(17);
            table.AddAttribute(18, "ChildContent", (RenderFragment)(row =>
            {
                AddHeaderCell(row, 19, "Prozessschritt");
                AddHeaderCell(row, 20, "Dauer pro Bestellung[min]");
                AddHeaderCell(row, 21, "Bestellungen pro Jahr");
                AddHeaderCell(row, 22, "Kosten [€/min]");
                AddHeaderCell(row, 23, "Kosten pro Jahr");
            }));
            table.CloseComponent();
            table.CloseElement();

            // The body repeats one block per group: a group row, its detail rows, then a sum row.
            table.OpenElement(24, "tbody");

            // Rowspan 6 covers this row plus the five detail rows that follow.
            AddGroupRow(table, 25, "Bedarfsanforderung und - freigabe", "6");
            AddDetailRow(table, 26, "Bedarfsermittlung", d => d.BedErDpB, d => d.BedErCostPerMin, d => d.BedarfsermittlungSum);
            AddDetailRow(table, 27, "Bestandsprüfung", d => d.BestandDpB, d => d.BestandCostPerMinute, d => d.BestandspruefungSum);
            AddDetailRow(table, 28, "Bedarfsanfrage", d => d.BedarfsanfrageDpB, d => d.BedarfsanfrageCostPerMinute, d => d.BedarfsanfrageSum);
            AddDetailRow(table, 29, "Bedarfsprüfung", d => d.BedarfspruefungDpB, d => d.BedarfspruefungCostPerMinute, d => d.BedarfspruefungSum);
            AddDetailRow(table, 30, "Bedarfsfreigabe", d => d.BedarfsfreigabeDpB, d => d.BedarfsfreigabeCostPerMinute, d => d.BedarfsfreigabeSum);
            AddSumRow(table, 31, "Summe Bedarfsanforderung/-freigabe", d => d.DPBBedarfsermittlungSum, d => d.SMBedarfsermittlungSum);

            // Rowspan 7 covers this row plus six detail rows.
            AddGroupRow(table, 32, "Lieferantenauswahl", "7");
            AddDetailRow(table, 33, "Suche Lieferant", d => d.SLDpB, d => d.SLCostPerMinute, d => d.SLSUM);
            AddDetailRow(table, 34, "Anfrage erstellen", d => d.AnEDpB, d => d.AnECostPerMinute, d => d.AnESUM);
            AddDetailRow(table, 35, "Angebotsprüfung", d => d.AngPrDpB, d => d.AngPrCostPerMinute, d => d.AngPrSUM);
            AddDetailRow(table, 36, "Angebot verhandeln", d => d.AngVDpB, d => d.AngVCostPerMinute, d => d.AngVSUM);
            AddDetailRow(table, 37, "Lieferantenauswahl", d => d.LiefADpB, d => d.LiefACostPerMinute, d => d.LiefASUM);
            AddDetailRow(table, 38, "Stammdatenpflege", d => d.StammDatDpB, d => d.StammDatCostPerMinute, d => d.StammDatSUM);
            AddSumRow(table, 39, "Summe Lieferantenauswahl", d => d.LiefDpBSum, d => d.LieferantTOTALSUM);

            // Rowspan 5 covers this row plus four detail rows.
            AddGroupRow(table, 40, "Bestellung", "5");
            AddDetailRow(table, 41, "Best. anlegen", d => d.BestAnDpB, d => d.BestAnPerMinute, d => d.BestAnSUM);
            AddDetailRow(table, 42, "Best. versenden", d => d.BestVerDpB, d => d.BestVerCostPerMinute, d => d.BestVerSUM);
            AddDetailRow(table, 43, "Auftragsbestätigung", d => d.AufBeDpB, d => d.AufBeCostPerMinute, d => d.AufBeSUM);
            AddDetailRow(table, 44, "Bestellüberwachung", d => d.BestUeDpB, d => d.BestUeCostPerMinute, d => d.BestUeSUM);
            AddSumRow(table, 45, "Summe Bestellung", d => d.BesDpBSum, d => d.BestellungTOTALSUM);

            // Rowspan 5 covers this row plus four detail rows.
            AddGroupRow(table, 46, "Wareneingang", "5");
            AddDetailRow(table, 47, "Warenannahme", d => d.WAnDpB, d => d.WAnCostPerMinute, d => d.WAnSUM);
            AddDetailRow(table, 48, "Ware prüfen", d => d.WPrDpB, d => d.WPrCostPerMinute, d => d.WPrSUM);
            AddDetailRow(table, 49, "Ware verbuchen", d => d.WVbDpB, d => d.WVbCostPerMinute, d => d.WVbSUM);
            AddDetailRow(table, 50, "Ware einlagern/verteilen", d => d.WevDpB, d => d.WevCostPerMinute, d => d.WevSUM);
            AddSumRow(table, 51, "Summe Wareneingang", d => d.WarenDpBSum, d => d.WareneingangTOTALSUM);

            // Rowspan 7 covers this row plus six detail rows.
            AddGroupRow(table, 52, "Rechnung", "7");
            AddDetailRow(table, 53, "Rechnungseingang", d => d.REinDpB, d => d.REinCostPerMinute, d => d.REinSUM);
            AddDetailRow(table, 54, "Rechnung erfassen", d => d.RErfDpB, d => d.RErfCostPerMinute, d => d.RErfSUM);
            AddDetailRow(table, 55, "Rechnung prüfen", d => d.RPrfDpB, d => d.RPrfCostPerMinute, d => d.RPrfSUM);
            AddDetailRow(table, 56, "Rechnung buchen", d => d.RBucDpB, d => d.RBucCostPerMinute, d => d.RBucSUM);
            AddDetailRow(table, 57, "Zahlungsfreigabe", d => d.ZfreDpB, d => d.ZfreCostPerMinute, d => d.ZfreSUM);
            AddDetailRow(table, 58, "Zahlung", d => d.ZahDpB, d => d.ZahCostPerMinute, d => d.ZahSUM);
            AddSumRow(table, 59, "Summe Rechnung", d => d.RecDpbSum, d => d.RechnungTOTALSUM);

            // Rowspan 5 covers this row plus four detail rows.
            AddGroupRow(table, 60, "Bereitstellung", "5");
            // The provisioning durations are Man × Proz products that can have decimals. F0 shows
            // them as whole numbers, which is why the duration selector returns object rather than
            // decimal.
            AddDetailRow(table, 61, "Auslagern", d => d.Ber_Aus_DPB.ToString("F0"), d => d.Ber_Aus_SM, d => d.Ber_Aus_SUM);
            AddDetailRow(table, 62, "Kommissionierung", d => d.Ber_Kom_DPB.ToString("F0"), d => d.Ber_Kom_SM, d => d.Ber_Kom_SUM);
            AddDetailRow(table, 63, "Innerbetriebl. Transport", d => d.Ber_Inner_DPB.ToString("F0"), d => d.Ber_Inner_SM, d => d.Ber_Inner_SUM);
            AddDetailRow(table, 64, "Ware einlagern/verteilen", d => d.Ber_Ware_DPB.ToString("F0"), d => d.Ber_Ware_SM, d => d.Ber_Ware_SUM);
            // The sum's duration is also shown as a whole number, while the total cost keeps
            // currency formatting.
            AddSumRow(table, 65, "Summe Bereitstellung", d => d.Ber_DpB_SUM.ToString("F0"), d => d.Ber_Total_SUM);

            // The closing row has one empty cell, a label spanning four columns and the grand
            // total, so it also fills the six columns.
            table.OpenComponent<MudTr>(66);
            table.AddAttribute(67, "Class", "detailsBackgroundOne");
            table.AddAttribute(68, "Style", "background-color: rgba(127,255,212,0.42);");
            table.AddAttribute(69, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudTh>(70);
                row.CloseComponent();

                row.OpenComponent<MudTh>(71);
                row.AddAttribute(72, "colspan", "4");
                row.AddAttribute(73, "Style", "font-weight: bolder;");
                row.AddAttribute(74, "ChildContent", (RenderFragment)(cell => cell.AddContent(75, (string)_localizer["Prozesskosten der Beschaffung"])));
                row.CloseComponent();

                row.OpenComponent<MudTh>(76);
                row.AddAttribute(77, "Style", "font-weight: bolder;");
                // C formats the total as currency using the current culture.
                row.AddAttribute(78, "ChildContent", (RenderFragment)(cell => cell.AddContent(79, GetDetails().ProcesscostTotalSum.ToString("C"))));
                row.CloseComponent();
            }));
            table.CloseComponent();

            table.CloseElement();
        }

        /// <summary>
        /// The region gives the helper its own sequence scope, so its inner numbers 0 to 3 can
        /// repeat on each call. The caller must pass a sequence that is unique in its own scope.
        /// </summary>
        private void AddHeaderCell(RenderTreeBuilder row, int sequence, string label)
        {
            row.OpenRegion(sequence);
            row.OpenComponent<MudTh>(0);
            row.AddAttribute(1, "Class", "detailsBackgroundTwo");
            row.AddAttribute(2, "ChildContent", (RenderFragment)(cell => cell.AddContent(3, (string)_localizer[label])));
            row.CloseComponent();
            row.CloseRegion();
        }

        /// <summary>
        /// One header cell whose rowspan is passed as text and must match the group's detail row
        /// count plus one.
        /// </summary>
        private void AddGroupRow(RenderTreeBuilder table, int sequence, string label, string rowspan)
        {
            table.OpenRegion(sequence);
            table.OpenComponent<MudTr>(0);
            table.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudTh>(2);
                row.AddAttribute(3, "rowspan", rowspan);
                row.AddAttribute(4, "ChildContent", (RenderFragment)(cell => cell.AddContent(5, (string)_localizer[label])));
                row.CloseComponent();
            }));
            table.CloseComponent();
            table.CloseRegion();
        }

        /// <summary>
        /// The selectors run only when the row's content renders, each against a freshly computed
        /// Details. Cost per minute uses C4 to show the four places that GetDataTeil2 keeps, and
        /// cost per year uses plain C.
        /// </summary>
        private void AddDetailRow(RenderTreeBuilder table, int sequence, string label, Func<Details, object> durationPerOrder, Func<Details, decimal> costPerMinute, Func<Details, decimal> costPerYear)
        {
            table.OpenRegion(sequence);
            table.OpenComponent<MudTr>(0);
            table.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
            {
                AddCell(row, 2, () => (string)_localizer[label]);
                AddCell(row, 3, () => durationPerOrder(GetDetails()));
                // The orders-per-year column repeats the project's single order count in every
                // row.
                AddCell(row, 4, () => GetDetails().Manuell_Bestellung);
                AddCell(row, 5, () => costPerMinute(GetDetails()).ToString("C4"));
                AddCell(row, 6, () => costPerYear(GetDetails()).ToString("C"));
            }));
            table.CloseComponent();
            table.CloseRegion();
        }

        /// <summary>
        /// The label spans two columns because the group cell above spans only its group row and
        /// detail rows. The duration total, two empty cells and the cost total then fill the
        /// remaining four columns.
        /// </summary>
        private void AddSumRow(RenderTreeBuilder table, int sequence, string label, Func<Details, object> durationSum, Func<Details, decimal> totalSum)
        {
            table.OpenRegion(sequence);
            table.OpenComponent<MudTr>(0);
            table.AddAttribute(1, "Class", "detailsBackgroundOne");
            table.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudTh>(3);
                row.AddAttribute(4, "colspan", "2");
                row.AddAttribute(5, "ChildContent", (RenderFragment)(cell => cell.AddContent(6, (string)_localizer[label])));
                row.CloseComponent();
                AddCell(row, 7, () => durationSum(GetDetails()));
                AddEmptyCell(row, 8);
                AddEmptyCell(row, 9);
                AddCell(row, 10, () => totalSum(GetDetails()).ToString("C"));
            }));
            table.CloseComponent();
            table.CloseRegion();
        }

        /// <summary>
        /// The content delegate is invoked only when the cell renders, and AddContent renders the
        /// returned object's text.
        /// </summary>
        private static void AddCell(RenderTreeBuilder row, int sequence, Func<object> content)
        {
            row.OpenRegion(sequence);
            row.OpenComponent<MudTh>(0);
            row.AddAttribute(1, "ChildContent", (RenderFragment)(cell => cell.AddContent(2, content())));
            row.CloseComponent();
            row.CloseRegion();
        }

        /// <summary>
        /// An empty cell keeps the following cells in their columns in sum rows.
        /// </summary>
        private static void AddEmptyCell(RenderTreeBuilder row, int sequence)
        {
            row.OpenRegion(sequence);
            row.OpenComponent<MudTh>(0);
            row.CloseComponent();
            row.CloseRegion();
        }
    }
}
