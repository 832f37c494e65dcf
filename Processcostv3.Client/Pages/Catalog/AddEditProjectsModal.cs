/*
 * Code-behind for the Blazor dialog that creates or edits a project's process-cost figures. On
 * start it reads the signed-in user, stores the admin flag and sales-organisation id, and loads
 * the lookup tables for branches, sub-branches, product categories, default hourly rates and
 * NE/EM/DI step details. Choosing a classification shows one of three input sections and refills
 * every step duration and hourly rate on the bound command, using the organisation id to pick
 * between plain and RN columns. Editing a sub-process rate copies it into that sub-process's rate
 * fields. Saving sends the command, notifies the hub, closes the dialog and opens the project's
 * overview page.
 */
using Blazored.FluentValidation;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Localization;
using MudBlazor;
using Processcostv3.Application.Features.Branche.Queries.GetALLN1;
using Processcostv3.Application.Features.DetailsNEEMDI.Queries.GetAll;
using Processcostv3.Application.Features.HourlyRate.Queries.GetAll;
using Processcostv3.Application.Features.Produktkategorie.Queries.GetAll;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.SubBranche.Queries.GetAll;
using Processcostv3.Application.Interfaces.Services;
using Processcostv3.Client.Extensions;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Branche;
using Processcostv3.Client.Infrastructure.Managers.Catalog.DetailsNEEMDI;
using Processcostv3.Client.Infrastructure.Managers.Catalog.HourlyRate;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Projects;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Produktkategorie;
using Processcostv3.Client.Infrastructure.Managers.Catalog.SubBranche;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Domain.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Processcostv3.Client.Pages.Catalog
{
    [Authorize]
    public partial class AddEditProjectsModal
    {
        private FluentValidationValidator _fluentValidationValidator;
        /// <summary>
        /// Sales-organisation id from the user's profile; 1 selects the plain columns of the rate
        /// and detail tables, 2 selects the RN columns, and null or any other value falls back to
        /// the plain ones.
        /// </summary>
        public int? _vkOrgId = null;
        /// <summary>
        /// Set from the "Administrator" role claim during loading.
        /// </summary>
        public bool _adminRole;

        private ClaimsPrincipal _currentUser;

        [Inject] private IBrancheManager BrancheManager { get; set; }
        [Inject] private ISubBrancheManager SubBrancheManager { get; set; }
        [Inject] private IProduktkategorieManager ProduktkategorieManager { get; set; }
        [Inject] private IHourlyRateManager HourlyRateManager { get; set; }
        [Inject] private IDetailsNEEMDIManager DetailsNEEMDIManager { get; set; }
        [Inject] private IProjectsManager ProjectsManager { get; set; }

        [Inject] private IUserManager UserService { get; set; }

        [CascadingParameter] private HubConnection HubConnection { get; set; }
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; }

        [Parameter] public AddEditProjectsCommand AddEditProjectModel { get; set; } = new();

        [Inject] private IStringLocalizer<AddEditProjectsModal> _localizer { get; set; }
        [Inject] private ISnackbar _snackBar { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }

        /// <summary>
        /// Only one of these three is false at a time after OnChangeIT runs. The start values are
        /// already the nicht_einheitlich layout, so a new project needs no call.
        /// </summary>
        private bool hideNE;
        private bool hideEM = true;
        private bool hideDI = true;
        /// <summary>
        /// Checked by OnInitFillValuesB and the ChangeDefaultValue methods before they call
        /// StateHasChanged, so callers can clear it to batch updates without extra renders.
        /// </summary>
        private bool shouldRender = true;

        private List<GetAllBrancheN1Response> _branches = new();
        private List<GetAllSubBranchesResponse> _subBranches = new();
        private List<GetAllProduktkategorieResponse> _produktKategorie = new();
        private List<GetAllHourlyRateResponse> _hourlyRateDefault = new();
        private List<GetAllDetailsNEEMDIResponse> _detailsNEEMDI = new();

        /// <summary>
        /// Gives the enum member's name, e.g. Klassifizierung.digital yields "digital", which is
        /// the same text OnChangeIT and GetDetailsNEEMDIValue compare against.
        /// </summary>
        private static string GetDisplayText(Enum value) => value.ToString();

        /// <summary>
        /// Runs every rule set of the validator, not only the default one, each time it is read.
        /// </summary>
        private bool Validated => _fluentValidationValidator.Validate(options => { options.IncludeAllRuleSets(); });

        private string selectedString { get; set; }

        public void Cancel()
        {
            MudDialog.Cancel();
        }

        private async Task SaveAsync()
        {
            // The same command serves both adding and editing; the server decides which by the
            // model's Id.
            var response = await ProjectsManager.SaveAsync(AddEditProjectModel);
            if (response.Succeeded)
            {
                // On success Data carries the project id, which builds the overview route below.
                int id = response.Data;
                _snackBar.Add(response.Messages[0], Severity.Success);
                // Tells other connected clients that dashboard figures changed before this dialog
                // goes away.
                await HubConnection.SendAsync("UpdateDashboardAsync");
                MudDialog.Close();
                _navigationManager.NavigateTo($"/catalog/details/overview/{id}");
            }
            else
            {
                // On failure the dialog stays open, so the user can correct input and save again.
                foreach (var message in response.Messages)
                {
                    _snackBar.Add(message, Severity.Error);
                }
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Must come before LoadDataAsync, because ProcessCurrentUser reads _currentUser for
            // the role check and the profile lookup.
            _currentUser = await _authenticationManager.CurrentUser();

            var projectId = AddEditProjectModel.Id;

            // The lookup tables must be filled before any fill or rate method runs, since those
            // only search the in-memory lists.
            await LoadDataAsync();
            if (AddEditProjectModel.Id == projectId)
            {
                StateHasChanged();  
            }

            // An edited project that already has a classification other than the starting layout
            // needs its section visibility restored; only the hide flags change, so stored values
            // are kept rather than refilled.
            if (AddEditProjectModel.Manuell_Klassifizierung != Klassifizierung.nicht_einheitlich)
            {
                shouldRender = false;
                OnChangeIT(AddEditProjectModel.Manuell_Klassifizierung.ToString());
                shouldRender = true;
            }

            // The connection from the cascading parameter is passed through TryInitialize and
            // replaced by its result; it is only started when disconnected, so an already running
            // connection is reused.
            HubConnection = HubConnection.TryInitialize(_navigationManager);
            if (HubConnection.State == HubConnectionState.Disconnected)
            {
                await HubConnection.StartAsync();
            }
        }

        private async Task LoadDataAsync()
        {
            // Runs first so _vkOrgId is known before the rate and detail tables are used. The
            // loads run one after another, not in parallel.
            await ProcessCurrentUser();
            await LoadSubBranchesAsync();
            await LoadBranchesAsync();
            await LoadProduktKatAsync();
            await LoadHourlyDefaultAsync();
            await LoadDetailsNEEMDIAsync();
        }

        public async Task ProcessCurrentUser()
        {
            // Role check uses the claims already held for the user, with no server call.
            _adminRole = _currentUser.IsInRole("Administrator");

            var userProfileResult = await UserService.GetAsync(_currentUser.GetUserId());
            if (userProfileResult.Succeeded)
            {
                var userProfile = userProfileResult.Data;
                // If the profile call fails or returns no profile, _vkOrgId stays null and later
                // lookups use the plain columns.
                if (userProfile != null) _vkOrgId = userProfile.vkOrgId;
            }
        }

        private async Task LoadSubBranchesAsync()
        {
            // Each loader replaces its list only on success; on failure the list keeps its empty
            // start value, so searches and lookups then find nothing and return 0 or no ids.
            var response = await SubBrancheManager.GetAllAsync();
            if (response.Succeeded)
            {
                _subBranches = response.Data;
            }
        }

        private async Task LoadBranchesAsync()
        {
            var response = await BrancheManager.GetAllAsync();
            if (response.Succeeded)
            {
                _branches = response.Data;
            }
        }

        public async Task LoadProduktKatAsync()
        {
            var response = await ProduktkategorieManager.GetAllAsync();
            if (response.Succeeded)
            {
                _produktKategorie = response.Data;
            }
        }

        public async Task LoadHourlyDefaultAsync()
        {
            var response = await HourlyRateManager.GetAllAsync();
            if (response.Succeeded)
            {
                _hourlyRateDefault = response.Data;
            }
        }

        public async Task LoadDetailsNEEMDIAsync()
        {
            var response = await DetailsNEEMDIManager.GetAllAsync();
            if (response.Succeeded)
            {
                _detailsNEEMDI = response.Data;
            }
        }

        /// <summary>
        /// Autocomplete search that returns branch ids, not names. Null or empty text returns every
        /// id; otherwise a case-insensitive substring match, so "bau" finds a branch named
        /// "Bauwesen". The short delay makes the method truly asynchronous for the component.
        /// </summary>
        private async Task<IEnumerable<int>> SearchBranches(string value)
        {
            await Task.Delay(5);
            if (string.IsNullOrEmpty(value))
                return _branches.Select(x => x.Id);
            return _branches.Where(x => x.BrancheName.Contains(value, StringComparison.InvariantCultureIgnoreCase))
                .Select(x => x.Id);
        }

        /// <summary>
        /// Same search rule as SearchBranches, applied to sub-branch names.
        /// </summary>
        private async Task<IEnumerable<int>> SearchSubBranches(string value)
        {
            await Task.Delay(5);
            if (string.IsNullOrEmpty(value))
                return _subBranches.Select(x => x.Id);
            return _subBranches
            .Where(x => x.SubBrancheName.Contains(value, StringComparison.InvariantCultureIgnoreCase))
            .Select(x => x.Id);
        }

        /// <summary>
        /// Looks up the default rate for a sub-process row. The first row whose Id matches wins;
        /// org 2 reads TeilDefValueRN, any other org value reads TeilDefValue. For example id 3
        /// with _vkOrgId null gives row 3's TeilDefValue, and an id with no row gives 0.
        /// </summary>
        public decimal GetTeilDefValue(int id)
        {
            decimal resultValue = 0;
            foreach (var hourlyRate in _hourlyRateDefault)
            {
                if (hourlyRate.Id == id)
                {
                    switch (_vkOrgId)
                    {
                        case 1:
                            resultValue = hourlyRate.TeilDefValue;
                            break;

                        case 2:
                            resultValue = hourlyRate.TeilDefValueRN;
                            break;

                        default:
                            resultValue = hourlyRate.TeilDefValue;
                            break;
                    }

                    // Stops at the first match, so a duplicate Id in the table is never read.
                    break;
                }
            }
            return resultValue;
        }

        /// <summary>
        /// A non-zero manual value always wins, including a negative one. Only an exact 0 falls
        /// back to the default table, using the same org rule as GetTeilDefValue. For example,
        /// with defVal 0, id 1 and org 2, the result is row 1's TeilDefValueRN. With defVal 85, the
        /// result is 85.
        /// </summary>
        public decimal GetHourlyValue(int id, decimal defVal)
        {
            decimal resultValue = 0;
            // Only the zero case touches the table; the org selection below mirrors
            // GetTeilDefValue.
            if (defVal == 0)
            {
                foreach (var hourlyRate in _hourlyRateDefault)
                {
                    if (hourlyRate.Id == id)
                    {
                        switch (_vkOrgId)
                        {
                            case 1:
                                resultValue = hourlyRate.TeilDefValue;
                                break;

                            case 2:
                                resultValue = hourlyRate.TeilDefValueRN;
                                break;

                            default:
                                resultValue = hourlyRate.TeilDefValue;
                                break;
                        }

                        break;
                    }
                }
            }
            else
            {
                resultValue = defVal;
            }

            return resultValue;
        }

        /// <summary>
        /// Finds the first detail row whose SubProcess and ProcessStep equal the given strings
        /// exactly, including case and umlauts, and returns the column for the classification. A
        /// name with no row gives 0.
        /// </summary>
        public decimal GetDetailsNEEMDIValue(string subProcess, string processStep, string classificationValue)
        {
            decimal resultValue = 0;
            foreach (var detail in _detailsNEEMDI)
            {
                if (detail.SubProcess == subProcess && detail.ProcessStep == processStep)
                {
                    // The classification arrives as the enum name text, so these literals must
                    // match the Klassifizierung member names.
                    if (classificationValue == "nicht_einheitlich")
                    {
                        // Org 1 and unknown orgs read NEValue, org 2 reads NEValueRN; for example
                        // org 2 with a row holding NEValue 12 and NEValueRN 15 returns 15. The EM
                        // and DI branches follow the same pattern.
                        resultValue = (_vkOrgId == 1) ? detail.NEValue : (_vkOrgId == 2) ? detail.NEValueRN : detail.NEValue;
                    }
                    else if (classificationValue == "einheitlich_manuell")
                    {
                        resultValue = _vkOrgId == 1 ? detail.EMValue : _vkOrgId == 2 ? detail.EMValueRN : detail.EMValue;
                    }
                    else if (classificationValue == "digital")
                    {
                        resultValue = _vkOrgId == 1 ? detail.DIValue : _vkOrgId == 2 ? detail.DIValueRN : detail.DIValue;
                    }
                    else
                    {
                        // Reached only for a classification text that matched none of the three
                        // above, so neither test here can be true and the row's NEValue is
                        // returned.
                        resultValue = classificationValue == "digital" ? detail.DIValue : classificationValue == "einheitlich_manuell" ? detail.EMValue : detail.NEValue;
                    }


                    // As in GetTeilDefValue, only the first matching row is used.
                    break;
                }
            }
            return resultValue;
        }

        /// <summary>
        /// Only an exact 0 is replaced by targetOutput; 0.5 and negative inputs pass through
        /// unchanged.
        /// </summary>
        private async Task<decimal> GetSetDefaultHourlyRates(decimal sourceInput, decimal targetOutput)
        {
            await Task.Delay(5);
            return sourceInput == 0 ? targetOutput : sourceInput;
        }

        /// <summary>
        /// Unlike the async variant, anything below 1 is replaced, so 0.5 becomes targetOutput but 1
        /// stays 1.
        /// </summary>
        private decimal GetSetDefaultHourlyRates2(decimal sourceInput, decimal targetOutput)
        {
            return sourceInput < 1 ? targetOutput : sourceInput;
        }

        /// <summary>
        /// Same rule as GetSetDefaultHourlyRates2: inputs below 1 are replaced, so 0 or 0.9 give
        /// targetOutput and 1 stays 1.
        /// </summary>
        private decimal SetTeilmanVal(decimal sourceInput, decimal targetOutput)
        {
            return sourceInput < 1 ? targetOutput : sourceInput;
        }

        /// <summary>
        /// Bindable wrapper for sub-process 1's manual rate. Writing 0 stores the default for rate
        /// row 1 under the org rule instead, so with _vkOrgId 2 the field becomes row 1's
        /// TeilDefValueRN; any other value, negative included, is stored as given.
        /// </summary>
        public decimal PartValueOne
        {
            get => AddEditProjectModel.TeilManValue1;
            set
            {
                if (value == 0)
                    AddEditProjectModel.TeilManValue1 = GetTeilDefValue(1);
                else
                    AddEditProjectModel.TeilManValue1 = value;
            }
        }

        /// <summary>
        /// Shows exactly one input section. An unknown classification text gets the same layout as
        /// nicht_einheitlich.
        /// </summary>
        private void OnChangeIT(string classification)
        {
            if (classification == "nicht_einheitlich")
            {
                hideNE = false;
                hideEM = true;
                hideDI = true;
            }
            else if (classification == "einheitlich_manuell")
            {
                hideNE = true;
                hideEM = false;
                hideDI = true;
            }
            else if (classification == "digital")
            {
                hideNE = true;
                hideEM = true;
                hideDI = false;
            }
            else
            {
                hideNE = false;
                hideEM = true;
                hideDI = true;
            }
        }

        private async Task OnBrancheChange(ChangeEventArgs e)
        {
            await Task.Delay(5);
            // Reads the event value as text, with a null value becoming an empty string.
            string Res = e.Value?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Refills the command for one classification. Each DpB field gets its step duration from
        /// the details table, keyed by sub-process name and step name. Each Sm field of sub-process
        /// N gets GetHourlyValue(N, TeilManValueN), so a non-zero manual rate is copied and 0 pulls
        /// the default from rate row N. Every such field is overwritten, so earlier edits to
        /// individual fields are replaced.
        /// </summary>
        private void OnInitFillValuesB(string value)
        {
            AddEditProjectModel.DpBBedarfsermittlung = GetDetailsNEEMDIValue("Teilprozess 1", "Bedarfsermittlung", value);
            AddEditProjectModel.DpBBestandspruefung = GetDetailsNEEMDIValue("Teilprozess 1", "Bestandsprüfung", value);
            AddEditProjectModel.DpBBedarfsanfrage = GetDetailsNEEMDIValue("Teilprozess 1", "Bedarfsanfrage", value);
            AddEditProjectModel.DpBBedarfspruefung = GetDetailsNEEMDIValue("Teilprozess 1", "Bedarfsprüfung", value);
            AddEditProjectModel.DpBBedarfsfreigabe = GetDetailsNEEMDIValue("Teilprozess 1", "Bedarfsfreigabe", value);

            // All five steps of sub-process 1 share one rate; with TeilManValue1 0 and org 1 each
            // gets row 1's TeilDefValue.
            AddEditProjectModel.SmBedarfsermittlung = GetHourlyValue(1, AddEditProjectModel.TeilManValue1);
            AddEditProjectModel.SmBestandspruefung = GetHourlyValue(1, AddEditProjectModel.TeilManValue1);
            AddEditProjectModel.SmBedarfsanfrage = GetHourlyValue(1, AddEditProjectModel.TeilManValue1);
            AddEditProjectModel.SmBedarfspruefung = GetHourlyValue(1, AddEditProjectModel.TeilManValue1);
            AddEditProjectModel.SmBedarfsfreigabe = GetHourlyValue(1, AddEditProjectModel.TeilManValue1);

            AddEditProjectModel.DpBLieferantenauswahl = GetDetailsNEEMDIValue("Teilprozess 2", "Suche Lieferant", value);
            AddEditProjectModel.DpBAnfrage = GetDetailsNEEMDIValue("Teilprozess 2", "Anfrage erstellen", value);
            AddEditProjectModel.DpBAngebotspruefung = GetDetailsNEEMDIValue("Teilprozess 2", "Angebotsprüfung", value);
            AddEditProjectModel.DpBAngebot = GetDetailsNEEMDIValue("Teilprozess 2", "Angebot verhandeln", value);
            AddEditProjectModel.DpBLieferantenauswahlZwei = GetDetailsNEEMDIValue("Teilprozess 2", "Lieferantenauswahl", value);
            AddEditProjectModel.DpBStammdatenpflege = GetDetailsNEEMDIValue("Teilprozess 2", "Stammdatenpflege", value);

            AddEditProjectModel.SmLieferantenauswahl = GetHourlyValue(2, AddEditProjectModel.TeilManValue2);
            AddEditProjectModel.SmAnfrage = GetHourlyValue(2, AddEditProjectModel.TeilManValue2);
            AddEditProjectModel.SmAngebotspruefung = GetHourlyValue(2, AddEditProjectModel.TeilManValue2);
            AddEditProjectModel.SmAngebot = GetHourlyValue(2, AddEditProjectModel.TeilManValue2);
            AddEditProjectModel.SmLieferantenauswahlZwei = GetHourlyValue(2, AddEditProjectModel.TeilManValue2);
            AddEditProjectModel.SmStammdatenpflege = GetHourlyValue(2, AddEditProjectModel.TeilManValue2);

            AddEditProjectModel.DpBBest = GetDetailsNEEMDIValue("Teilprozess 3", "Best. anlegen", value);
            AddEditProjectModel.DpBBestversenden = GetDetailsNEEMDIValue("Teilprozess 3", "Best. versenden", value);
            AddEditProjectModel.DpBAuftragsbestaetigung = GetDetailsNEEMDIValue("Teilprozess 3", "Auftragsbestätigung", value);
            AddEditProjectModel.DpBBestellueberwachung = GetDetailsNEEMDIValue("Teilprozess 3", "Bestellüberwachung", value);

            AddEditProjectModel.SmBest = GetHourlyValue(3, AddEditProjectModel.TeilManValue3);
            AddEditProjectModel.SmBestversenden = GetHourlyValue(3, AddEditProjectModel.TeilManValue3);
            AddEditProjectModel.SmAuftragsbestaetigung = GetHourlyValue(3, AddEditProjectModel.TeilManValue3);
            AddEditProjectModel.SmBestellueberwachung = GetHourlyValue(3, AddEditProjectModel.TeilManValue3);

            AddEditProjectModel.DpBWarenannahme = GetDetailsNEEMDIValue("Teilprozess 4", "Warenannahme", value);
            AddEditProjectModel.DpBWarepruefen = GetDetailsNEEMDIValue("Teilprozess 4", "Ware prüfen", value);
            AddEditProjectModel.DpBWareverbuchen = GetDetailsNEEMDIValue("Teilprozess 4", "Ware verbuchen", value);
            AddEditProjectModel.DpBWareeinver = GetDetailsNEEMDIValue("Teilprozess 4", "Ware einlagern/verteilen", value);

            AddEditProjectModel.SmWarenannahme = GetHourlyValue(4, AddEditProjectModel.TeilManValue4);
            AddEditProjectModel.SmWarepruefen = GetHourlyValue(4, AddEditProjectModel.TeilManValue4);
            AddEditProjectModel.SmWareverbuchen = GetHourlyValue(4, AddEditProjectModel.TeilManValue4);
            AddEditProjectModel.SmWareeinver = GetHourlyValue(4, AddEditProjectModel.TeilManValue4);

            AddEditProjectModel.DpBRechnungseingang = GetDetailsNEEMDIValue("Teilprozess 5", "Rechnungseingang", value);
            AddEditProjectModel.DpBRechnungserf = GetDetailsNEEMDIValue("Teilprozess 5", "Rechnung erfassen", value);
            AddEditProjectModel.DpBRechnungsprf = GetDetailsNEEMDIValue("Teilprozess 5", "Rechnung prüfen", value);
            AddEditProjectModel.DpBRechnungbuchen = GetDetailsNEEMDIValue("Teilprozess 5", "Rechnung buchen", value);
            AddEditProjectModel.DpBZahlungsfreigabe = GetDetailsNEEMDIValue("Teilprozess 5", "Zahlungsfreigabe", value);
            AddEditProjectModel.DpBZahlung = GetDetailsNEEMDIValue("Teilprozess 5", "Zahlung", value);

            AddEditProjectModel.SmRechnungseingang = GetHourlyValue(5, AddEditProjectModel.TeilManValue5);
            AddEditProjectModel.SmRechnungserf = GetHourlyValue(5, AddEditProjectModel.TeilManValue5);
            AddEditProjectModel.SmRechnungsprf = GetHourlyValue(5, AddEditProjectModel.TeilManValue5);
            AddEditProjectModel.SmRechnungbuchen = GetHourlyValue(5, AddEditProjectModel.TeilManValue5);
            AddEditProjectModel.SmZahlungsfreigabe = GetHourlyValue(5, AddEditProjectModel.TeilManValue5);
            AddEditProjectModel.SmZahlung = GetHourlyValue(5, AddEditProjectModel.TeilManValue5);

            // These four fields also take sub-process 4's rate, matching ChangeDefaultValueFour,
            // which updates them together with the Sm fields of that sub-process.
            AddEditProjectModel.Ber_Std_Man_Auslagern = GetHourlyValue(4, AddEditProjectModel.TeilManValue4);
            AddEditProjectModel.Ber_Std_Man_Kommissionierung = GetHourlyValue(4, AddEditProjectModel.TeilManValue4);
            AddEditProjectModel.Ber_Std_Man_Innerbetrieb = GetHourlyValue(4, AddEditProjectModel.TeilManValue4);
            AddEditProjectModel.Ber_Std_Man_Wareeinlagern = GetHourlyValue(4, AddEditProjectModel.TeilManValue4);
            // Rendering is skipped while shouldRender is false so a caller can batch changes.
            if (shouldRender) { StateHasChanged(); }
        }

        /// <summary>
        /// Pushes a new sub-process 1 rate into TeilManValue1 and every Sm field of that
        /// sub-process. Zero or negative input changes nothing but still re-renders. Exceptions are
        /// written to the console and not rethrown, so the input event never fails.
        /// </summary>
        private void ChangeDefaultValueOne(decimal value)
        {
            try
            {
                if (value > 0)
                {
                    AddEditProjectModel.TeilManValue1 = value;
                    AddEditProjectModel.SmBedarfsermittlung = value;
                    AddEditProjectModel.SmBestandspruefung = value;
                    AddEditProjectModel.SmBedarfsanfrage = value;
                    AddEditProjectModel.SmBedarfspruefung = value;
                    AddEditProjectModel.SmBedarfsfreigabe = value;
                }
                if (shouldRender) { StateHasChanged(); }
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
            }
        }

        /// <summary>
        /// Same pattern as ChangeDefaultValueOne for the six fields of sub-process 2.
        /// </summary>
        private void ChangeDefaultValueTwo(decimal value)
        {
            try
            {
                if (value > 0)
                {
                    AddEditProjectModel.TeilManValue2 = value;
                    AddEditProjectModel.SmLieferantenauswahl = value;
                    AddEditProjectModel.SmAnfrage = value;
                    AddEditProjectModel.SmAngebotspruefung = value;
                    AddEditProjectModel.SmAngebot = value;
                    AddEditProjectModel.SmLieferantenauswahlZwei = value;
                    AddEditProjectModel.SmStammdatenpflege = value;
                }
                if (shouldRender) { StateHasChanged(); }
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
            }
        }

        /// <summary>
        /// Same pattern for the four fields of sub-process 3.
        /// </summary>
        private void ChangeDefaultValueThree(decimal value)
        {
            try
            {
                if (value > 0)
                {
                    AddEditProjectModel.TeilManValue3 = value;
                    AddEditProjectModel.SmBest = value;
                    AddEditProjectModel.SmBestversenden = value;
                    AddEditProjectModel.SmAuftragsbestaetigung = value;
                    AddEditProjectModel.SmBestellueberwachung = value;
                }
                if (shouldRender) { StateHasChanged(); }
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
            }
        }

        /// <summary>
        /// Sub-process 4 also drives the four Ber_Std_Man fields, the same set OnInitFillValuesB
        /// fills from rate row 4.
        /// </summary>
        private void ChangeDefaultValueFour(decimal value)
        {
            try
            {
                if (value > 0)
                {
                    AddEditProjectModel.TeilManValue4 = value;
                    AddEditProjectModel.SmWarenannahme = value;
                    AddEditProjectModel.SmWarepruefen = value;
                    AddEditProjectModel.SmWareverbuchen = value;
                    AddEditProjectModel.SmWareeinver = value;
                    AddEditProjectModel.Ber_Std_Man_Auslagern = value;
                    AddEditProjectModel.Ber_Std_Man_Kommissionierung = value;
                    AddEditProjectModel.Ber_Std_Man_Innerbetrieb = value;
                    AddEditProjectModel.Ber_Std_Man_Wareeinlagern = value;
                }
               if (shouldRender) { StateHasChanged(); }
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
            }
        }

        /// <summary>
        /// Same pattern for the six fields of sub-process 5.
        /// </summary>
        private void ChangeDefaultValueFive(decimal value)
        {
            try
            {
                if (value > 0)
                {
                    AddEditProjectModel.TeilManValue5 = value;
                    AddEditProjectModel.SmRechnungseingang = value;
                    AddEditProjectModel.SmRechnungserf = value;
                    AddEditProjectModel.SmRechnungsprf = value;
                    AddEditProjectModel.SmRechnungbuchen = value;
                    AddEditProjectModel.SmZahlungsfreigabe = value;
                    AddEditProjectModel.SmZahlung = value;
                }
                if (shouldRender) { StateHasChanged(); }
            }
            catch (Exception e)
            {
                Console.Write(e.ToString());
            }
        }

        /// <summary>
        /// Input handlers check for a positive value before delegating, so the ChangeDefaultValue
        /// methods only get positive values by this path, and clearing a field to 0 leaves the
        /// previous rate in place.
        /// </summary>
        private void HandleInputOne(decimal value)
        {
            if (value > 0)
            {
                ChangeDefaultValueOne(value);
            }
        }

        private void HandleInputTwo(decimal value)
        {
            if (value > 0)
            {
                ChangeDefaultValueTwo(value);
            }
        }

        private void HandleInputThree(decimal value)
        {
            if (value > 0)
            {
                ChangeDefaultValueThree(value);
            }
        }

        private void HandleInputFour(decimal value)
        {
            if (value > 0)
            {
                ChangeDefaultValueFour(value);
            }
        }

        private void HandleInputFive(decimal value)
        {
            if (value > 0)
            {
                ChangeDefaultValueFive(value);
            }
        }

        /// <summary>
        /// The order matters: the model is updated first, then visibility, then the refill, so the
        /// refill uses the new classification and section. Passing the enum name lets the
        /// text-based methods match their literals.
        /// </summary>
        private void HandleSelectionChange(Klassifizierung selectedValue)
        {
            AddEditProjectModel.Manuell_Klassifizierung = selectedValue;
            OnChangeIT(selectedValue.ToString());
            OnInitFillValuesB(selectedValue.ToString());
        }

        /// <summary>
        /// Invokes the given getter, discards its value, then forces a re-render so dependent
        /// fields show the current model state.
        /// </summary>
        private void HandleFieldValueChanged<T>(T newValue, Func<T> getProperty)
        {
            getProperty();

            StateHasChanged();
        }
    }
}
