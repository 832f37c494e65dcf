/*
 * Code-behind for the page of one project, whose id comes from the route as prodID. It loads the
 * project list, the Systemkomponente catalog, the SystemkomponentenArt and AutomatenArt lists, and
 * the stored PSKomp rows that link the project to components. From these it builds maps, keyed by
 * project id and then component id, that record which components are checked and what each one
 * costs. OnInitializedAsync runs the loads first, then RECAIStorageAsync and DeviceValueAsync,
 * which seed the checkboxes and prices from the stored rows, and then it starts the SignalR hub
 * connection. SaveAsync compares the edited maps with the stored rows, sends deletes and creates
 * one at a time, and then runs the whole initialization again so the page shows what the server
 * now holds. InvokeModal opens the project edit dialog, filled from the loaded project list.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Processcostv3.Application.Features.AutomatenArt.Queries.GetAll;
using Processcostv3.Application.Features.Produktkategorie.Queries.GetAll;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Application.Features.Project.Queries.GetById;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.AddEdit;
using Processcostv3.Application.Features.PSKomp.Commands;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Application.Features.Systemkomponente.Commands.AddEdit;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Application.Interfaces.Services;
using Processcostv3.Client.Extensions;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Catalog.AutomatenArten;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Branche;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Produktkategorie;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Projects;
using Processcostv3.Client.Infrastructure.Managers.Catalog.ProjectSyskomp;
using Processcostv3.Client.Infrastructure.Managers.Catalog.PSKomp;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Systemkomponente;
using Processcostv3.Client.Infrastructure.Managers.Catalog.SystemkomponentenArt;
using Processcostv3.Client.Infrastructure.Managers.Identity.Account;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Client.Infrastructure.Managers.Interceptors;
using Processcostv3.Client.Infrastructure.Managers.Preferences;
using Processcostv3.Domain.Entities.Catalog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Processcostv3.Client.Pages.Catalog.SysProj
{

    [Authorize]
    [Authorize(Policy = "Permissions.Projects.View")]
    [Route("/catalog/sysproj/sysproj/{prodID:int}")]
    public partial class SysProj
    {

        [Inject] private IStringLocalizer<SysProj> _localizer { get; set; }
        [Inject] private IJSRuntime _jsRuntime { get; set; }
        [Inject] private ILocalStorageService _localStorage { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private ClientPreferenceManager _clientPreferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IDialogService _dialogService { get; set; }
        /// <summary>
        /// Shows every success, info and error message produced by SaveAsync, SaveAsync2 and their
        /// per-item requests.
        /// </summary>
        [Inject] private ISnackbar _snackBar { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }


        [Parameter]
        public AddEditSystemkomponenteCommand AddEditSystemkomponentenModel { get; set; } = new();

        /// <summary>
        /// Its ProjectId is set to prodID at initialization. SaveAsync2 sends it together with
        /// prodID to the ProjectSyskomp manager.
        /// </summary>
        [Parameter]
        public AddEditProjectSyskompCommand AddEditProjectSystemkompModel { get; set; } = new();
        /// <summary>
        /// Bound from the {prodID:int} route segment. Every load filter, map and save on this page
        /// is scoped to this id.
        /// </summary>
        [Parameter]
        public int prodID { get; set; }

        [Parameter]
        public decimal PSKompValue { get; set; }

        /// <summary>
        /// The component catalog. Each map below gets one entry per item here, keyed by that item's
        /// Id.
        /// </summary>
        private List<GetAllSystemkomponenteN1Response> _systemkomponenten = new();
        private List<GetAllProjectsN1Response> _projects = new();
        public IList<ProjectSyskomps> SysKompList = new List<ProjectSyskomps>();
        public IList<PSkomp> pSkompsCl;

        /// <summary>
        /// Stored project-component rows. The checkboxes and prices start from these rows, and
        /// SaveAsync compares its edits with them to decide what to delete and add.
        /// </summary>
        private List<GetAllPSKompResponse> _psKompResponse = new();
        private List<GetAllSystemkomponentenArtenResponse> _syskompArtenList = new();
        private List<GetAllAutomatenArtenResponse> _automatenArten = new();

        /// <summary>
        /// Checked state, keyed by project id and then component id. RECAIStorageAsync fills it for
        /// prodID only, and SaveAsync walks it to decide deletes and adds.
        /// </summary>
        private Dictionary<int, Dictionary<int, bool>> itemPSKomp3 = new();
        /// <summary>
        /// Prices with the same keys as itemPSKomp3. LoadValueDictionary and LoadValueList create
        /// the per-project maps. DeviceValueAsync then fills prodID's map, and SaveAsync reads it
        /// for the Value to store.
        /// </summary>
        private Dictionary<int, Dictionary<int, decimal>> itemPSKompValue = new();




        /// <summary>
        /// Set only after the loads, the maps and the price fill are done. It stays true when
        /// SaveAsync runs initialization again.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Both URLs are rebuilt from prodID each time initialization runs.
        /// </summary>
        private string ChartUrl = "";
        private string OverviewUrl = "";

        /// <summary>
        /// Received from a parent component, then replaced in OnInitializedAsync by the connection
        /// that TryInitialize returns.
        /// </summary>
        [CascadingParameter] private HubConnection HubConnection { get; set; }


        [Inject] private ISystemkomponenteManager SystemkomponenteManager { get; set; }
        [Inject] private ISystemkomponentenArtManager SystemkomponenteArtenManager { get; set; }
        [Inject] private IAutomatenArtenManager AutomatenArtenManager { get; set; }
        [Inject] private IProjectSyskompManager ProjectSyskompManager { get; set; }
        [Inject] private IPSKompManager PSKompManager { get; set; }
        [Inject] private IProjectsManager ProjectsManager { get; set; }
        private ISysProjRepository SysProjRepository { get; set; }
        [Inject] private IServiceProvider ServiceProvider { get; set; }

        public List<List<decimal>> itemPSKompValueList { get; set; }

        private IPSKompService _PSKompService { get; set; }

        /// <summary>
        /// The order matters. LoadDataAsync must fill _projects, _systemkomponenten and
        /// _psKompResponse before RECAIStorageAsync reads them, and DeviceValueAsync returns early
        /// unless LoadDataAsync created a price map for prodID. SaveAsync calls this method again
        /// to reload after writing.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {


            AddEditProjectSystemkompModel.ProjectId = prodID;
            await LoadDataAsync();
            await RECAIStorageAsync(prodID);
            await DeviceValueAsync(prodID);
            ChartUrl = $"/catalog/charts/charts/{prodID}";
            OverviewUrl = $"/catalog/details/overview/{prodID}";
            _loaded = true;
            HubConnection = HubConnection.TryInitialize(_navigationManager);
            // StartAsync is called only while the connection is Disconnected, because starting a
            // connection that is already running throws. This matters when SaveAsync runs this
            // method a second time.
            if (HubConnection.State == HubConnectionState.Disconnected)
            {
                await HubConnection.StartAsync();
            }
        }

        /// <summary>
        /// Runs the five loads one after another, then builds the maps from their results. A failed
        /// response leaves the earlier list in place. Only LoadPSKompValues catches exceptions, so
        /// an exception in any other load stops the remaining steps and the whole initialization.
        /// </summary>
        private async Task LoadDataAsync()
        {

            await LoadProjectsAsync();
            await LoadSystemkomponentenAsync();
            await LoadSysKompArtenList();
            await LoadPSKompValues();
            await LoadAutomatenArtenAsync();
            // Both maps are keyed project id, then component id. They get an entry only if prodID
            // appears in _projects. If it does not, DeviceValueAsync sets nothing and the page shows
            // no component cards.
            LoadCheckedDictionary();
            LoadValueDictionary();
            LoadValueList();
        }

        private async Task LoadSystemkomponentenAsync()
        {
            var response = await SystemkomponenteManager.GetAllAsync();
            // On a failed response the list stays as it was: empty on the first load, or the
            // previous data on a reload after a save.
            if (response.Succeeded)
            {
                _systemkomponenten = response.Data;
            }
        }

        private async Task LoadSysKompArtenList()
        {
            var response = await SystemkomponenteArtenManager.GetAllAsync();
            if (response.Succeeded)
            {
                _syskompArtenList = response.Data;
            }
        }

        private async Task LoadProjectsAsync()
        {
            var response = await ProjectsManager.GetAllAsync();
            if (response.Succeeded)
            {
                _projects = response.Data;
            }
        }



        private async Task LoadAutomatenArtenAsync()
        {
            var response = await AutomatenArtenManager.GetAllAsync();
            if (response.Succeeded)
            {
                _automatenArten = response.Data;
            }
        }

        /// <summary>
        /// Checked map that LoadCheckedDictionary fills with false for every component of prodID.
        /// SaveAsync reads itemPSKomp3, not this map.
        /// </summary>
        private Dictionary<int, Dictionary<int, bool>> itemPSKomp = new();


        /// <summary>
        /// Creates a fresh price map for prodID, so entries from an earlier load are dropped, and
        /// seeds each component with its DefaultPrice. DeviceValueAsync later writes a price for
        /// every one of these entries.
        /// </summary>
        private void LoadValueDictionary()
        {
            foreach (var project in _projects.Where(p => p.Id == prodID))
            {
                itemPSKompValue[project.Id] = new Dictionary<int, decimal>();

                foreach (var syskomp in _systemkomponenten)
                {
                    itemPSKompValue[project.Id][syskomp.Id] = syskomp.DefaultPrice;
                }
            }
        }
        /// <summary>
        /// Works like LoadValueDictionary but for the itemPSKomp map. If no project matches prodID,
        /// nothing is created.
        /// </summary>
        private void LoadCheckedDictionary()
        {
            foreach (var project in _projects.Where(p => p.Id == prodID))
            {
                itemPSKomp[project.Id] = new Dictionary<int, bool>();

                foreach (var syskomp in _systemkomponenten)
                {
                    itemPSKomp[project.Id][syskomp.Id] = false;
                }
            }
        }


        /// <summary>
        /// This builds value maps for projects whose ids fall in the fixed id list, using the same
        /// numbers that identify device components. It runs after LoadValueDictionary, so when prodID is
        /// in that list, that project's map is replaced by one that only contains those component
        /// ids.
        /// </summary>
        private void LoadValueList()
        {



            // Only this list filters the projects. Component entries are written for ids in this
            // list or in ZalrotoID.
            List<int> specificItemIDs = new List<int>() { 47, 48, 49, 50, 51, 52, 53, 54, 55, 56 };
            List<int> ZalrotoID = new List<int>() { 99 };


            // Loop through each project only once
            foreach (var project in _projects.Where(p => specificItemIDs.Contains(p.Id)))
            {
                // DeviceValueAsync later writes every catalog component into prodID's map. So the
                // carried prices set here remain only in the maps of listed projects other than
                // prodID.
                itemPSKompValue[project.Id] = new Dictionary<int, decimal>();

                // lastValue carries over from one component to the next in catalog order. A
                // component whose DefaultPrice is 0 takes the last non-zero price seen before it,
                // or 0.1 if there was none. For example, with 47 at 5, 48 at 0 and 49 at 8 in that
                // order, the entries become 5, 5 and 8. If 47 came first at 0, it would get 0.1.
                decimal lastValue = 0.1m;

                // Loop through system components once for each project
                foreach (var syskomp in _systemkomponenten)
                {
                    if (specificItemIDs.Contains(syskomp.Id))
                    {
                        if (syskomp.DefaultPrice != 0)
                        {
                            // Update lastValue if this syskomp's DefaultPrice is not 0
                            lastValue = syskomp.DefaultPrice;
                        }
                        // Use lastValue for the current project and syskomp
                        itemPSKompValue[project.Id][syskomp.Id] = lastValue;
                    }

                    // This branch does the same work as the one above and shares lastValue with
                    // it. So the 99 entry takes the last non-zero price from either list, in
                    // catalog order.
                    if (ZalrotoID.Contains(syskomp.Id))
                    {
                        if (syskomp.DefaultPrice != 0)
                        {
                            // Update lastValue if this syskomp's DefaultPrice is not 0
                            lastValue = syskomp.DefaultPrice;
                        }
                        // Use lastValue for the current project and syskomp
                        itemPSKompValue[project.Id][syskomp.Id] = lastValue;
                    }
                }
            }
        }

        /// <summary>
        /// Exceptions here are written to the console and swallowed. Initialization then goes on
        /// with the previous rows, which are empty on the first load.
        /// </summary>
        private async Task LoadPSKompValues()
        {
            try
            {
                var response = await PSKompManager.GetAllAsync();
                if (response.Succeeded)
                {
                    _psKompResponse = response.Data;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Saves AddEditProjectSystemkompModel for prodID. On success it shows only the first
        /// message, so a successful response must carry at least one message, and it asks the hub
        /// to run UpdateDashboardAsync. On failure every message is shown as an error and no hub
        /// call is made.
        /// </summary>
        private async Task SaveAsync2()
        {
            var response = await ProjectSyskompManager.SaveAsync(AddEditProjectSystemkompModel, prodID);
            if (response.Succeeded)
            {
                _snackBar.Add(response.Messages[0], Severity.Success);
                await HubConnection.SendAsync("UpdateDashboardAsync");
            }
            else
            {
                foreach (var message in response.Messages)
                {
                    _snackBar.Add(message, Severity.Error);
                }

            }
        }

        /// <summary>
        /// Writes the edits as single requests. For a checked component: with no stored row, it is
        /// added; with a stored row holding a different Value, it is deleted and then added at the
        /// new price; with an equal Value, nothing is sent. An unchecked component with a stored
        /// row is deleted. For example, component 12 stored at 3 and now priced at 4 is deleted and
        /// then created again at 4.
        /// </summary>
        private async Task SaveAsync()
        {
            var projectSyskompService = ServiceProvider.GetService<IPSKompService>();
            var projectSyskompRepo = ServiceProvider.GetService<IPSKompRepository>();

            IList<PSkomp> SysToRemove = new List<PSkomp>();
            IList<PSkomp> SysToAdd = new List<PSkomp>();
            List<PSkomp> uncheckedItems = new List<PSkomp>();

            // Only checked entries are examined in this pass. Unchecked ones are collected by the
            // next loop.
            foreach (var projectId in itemPSKomp3.Keys)
            {
                foreach (var itemSys in itemPSKomp3[projectId].Keys)
                {
                    if (itemPSKomp3[projectId][itemSys])
                    {
                        var psKompItem = new PSkomp();
                        // The row always uses prodID. itemPSKomp3 holds only prodID's map, so
                        // projectId always equals prodID here.
                        psKompItem.ProjectId = prodID;
                        psKompItem.SystemkomponentenId = itemSys;
                        bool checkboxValue = itemPSKomp3[projectId][itemSys];
                        bool psKompResponseExist = _psKompResponse.Any(p => p.ProjectId == prodID && p.SystemkomponentenId == itemSys);
                        // This lookup needs a price for every key in itemPSKomp3. DeviceValueAsync
                        // writes one for each catalog component, and those are the same keys
                        // RECAIStorageAsync uses.
                        decimal kompvalue = itemPSKompValue[projectId][itemSys];
                        if (checkboxValue == false && psKompResponseExist == true) { SysToRemove.Add(new PSkomp { ProjectId = prodID, SystemkomponentenId = itemSys, Value = kompvalue }); }
                        // A stored component whose price has changed is removed and then added
                        // again with the new Value.
                        bool valueChanged = psKompResponseExist && _psKompResponse.First(p => p.ProjectId == prodID && p.SystemkomponentenId == itemSys).Value != kompvalue;
                        if (valueChanged) { SysToRemove.Add(new PSkomp { ProjectId = prodID, SystemkomponentenId = itemSys, Value = kompvalue }); }
                        // Components that are newly checked, or whose price has changed, get added.
                        if (checkboxValue == true && (psKompResponseExist == false || valueChanged)) { SysToAdd.Add(new PSkomp { ProjectId = prodID, SystemkomponentenId = itemSys, Value = kompvalue }); }

                    }


                }

            }

            // Collects every unchecked component, whether or not it was ever stored. The next loop
            // filters this list down to the ones that have a stored row.
            foreach (var projectId in itemPSKomp3.Keys)
            {
                foreach (var itemSys in itemPSKomp3[projectId].Keys)
                {
                    if (!itemPSKomp3[projectId][itemSys])
                    {
                        uncheckedItems.Add(new PSkomp { ProjectId = projectId, SystemkomponentenId = itemSys });
                    }
                }
            }

            var count = 0;
            var deleteCount = 0;
            // Every unchecked component is visited, but a delete is sent only for components that
            // already had a stored row. The info message counts the deletes that succeeded. For
            // example, 30 unchecked components with 2 stored rows send 2 deletes and report
            // "2 Items updated!".
            foreach (var data in uncheckedItems)
            {
                var exists = _psKompResponse.Any(p => p.ProjectId == data.ProjectId && p.SystemkomponentenId == data.SystemkomponentenId);
                if (exists)
                {
                    var deleteCommand = new RemovePSKompCommands(data.ProjectId, data.SystemkomponentenId);
                    var deleteResponse = await PSKompManager.DeleteAsync(deleteCommand);
                    if (deleteResponse.Succeeded)
                    {
                        deleteCount++;
                    }
                    else
                    {
                        foreach (var message in deleteResponse.Messages)
                        {
                            _snackBar.Add(message, Severity.Error);
                        }
                    }
                }
                count++;
                if (count == uncheckedItems.Count)
                {
                    _snackBar.Add($"{deleteCount} Items updated!", Severity.Info);
                }
            }

            // These deletes run after the unchecked deletes and before the adds, so a changed
            // component's old row is removed before its new Value is created. Their responses are
            // not read, and they are not counted in the info message.
            foreach (var data in SysToRemove)
            {
                await PSKompManager.DeleteAsync(new RemovePSKompCommands(data.ProjectId, data.SystemkomponentenId));
            }

            int AddCount = 0;
            int AddTotal = SysToAdd.Count;
            // Adds are sent one at a time after all deletes. A failed add shows its messages as
            // errors and is not counted.
            foreach (var data in SysToAdd)
            {

                var addCommand = new CreatePSKompCommands(data.ProjectId, data.SystemkomponentenId, data.Value);
                var addResponse = await PSKompManager.SaveAsync(addCommand);
                if (addResponse.Succeeded)
                {
                    AddCount++;
                }
                else
                {
                    foreach (var message in addResponse.Messages)
                    {
                        _snackBar.Add(message, Severity.Error);
                    }
                }
                // The success message appears once, after every add has succeeded. If nothing was
                // added, or an add failed, it does not appear.
                if (AddCount == AddTotal)
                {
                    _snackBar.Add("System component updated!", Severity.Success);
                }
            }



            // Running initialization again reloads every list from the server and rebuilds all
            // maps. Afterwards the checkboxes and prices show the stored state that results from
            // these writes.
            StateHasChanged();

            await OnInitializedAsync();
        }


        /// <summary>
        /// Marks each catalog component true when a stored row exists for projectId, so the
        /// checkboxes open at the saved state. The map is created anew on each call. Nothing is set
        /// if projectId is not in _projects.
        /// </summary>
        public async Task RECAIStorageAsync(int projectId)
        {
            foreach (var project in _projects.Where(p => p.Id == projectId))
            {
                itemPSKomp3[project.Id] = new Dictionary<int, bool>();
                {
                    foreach (var syskomp in _systemkomponenten)

                    {
                        {
                            // One lookup per component, awaited one after another. The work grows
                            // with the number of components times the number of stored rows.
                            bool exists = await Task.Run(() => _psKompResponse.Any(p => p.ProjectId == projectId && p.SystemkomponentenId == syskomp.Id));
                            itemPSKomp3[project.Id][syskomp.Id] = exists;

                        }

                    }
                }

            }
        }


        /// <summary>
        /// This sets the price for every catalog component. A stored row's Value comes first. Next,
        /// a non-zero DefaultPrice is used. Otherwise the price is 0.1. Without a map for
        /// projectId, because the project was not loaded, nothing is set.
        /// </summary>
        public async Task DeviceValueAsync(int projectId)
        {
            if (!itemPSKompValue.ContainsKey(projectId))
            {
                return;
            }

            foreach (var syskomp in _systemkomponenten)
            {
                // For example, a stored row with Value 7 gives 7. With no stored row, a
                // DefaultPrice of 12 gives 12, and a DefaultPrice of 0 gives 0.1.
                decimal kompvalue = 0.1M;
                // Find the PSkomp object in _psKompResponse with matching ProjectId and SystemkomponentenId

                if (_psKompResponse.Any(p => p.ProjectId == projectId && p.SystemkomponentenId == syskomp.Id))
                {
                    var psKomp = _psKompResponse.FirstOrDefault(p => p.ProjectId == projectId && p.SystemkomponentenId == syskomp.Id);

                    if (psKomp != null)
                    {
                        // Override kompvalue with the Value from the retrieved PSkomp object
                        kompvalue = psKomp.Value;
                    }
                }
                else if (syskomp.DefaultPrice != 0)
                {
                    // Use the component's DefaultPrice if it is not 0
                    kompvalue = syskomp.DefaultPrice;
                }
                // This requires itemPSKompValue to already hold a map for projectId, which is
                // created by LoadValueDictionary or LoadValueList.
                itemPSKompValue[projectId][syskomp.Id] = kompvalue;
            }
        }


        /// <summary>
        /// Opens AddEditProjectsModal. With id 0 the dialog opens empty under the "Create" title.
        /// Any other id copies the listed fields of the matching loaded project into the command.
        /// If no project matches that id, the dialog opens under "Edit" with no model parameter.
        /// </summary>
        private async Task InvokeModal(int id = 0)
        {
            var parameters = new DialogParameters();
            if (id != 0)
            {
                var project = _projects.FirstOrDefault(c => c.Id == id);
                if (project != null)
                {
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
                        Ber_Std_Man_Wareeinlagern = project.Ber_Std_Man_Wareeinlagern,


                    });
                }
            }
            // With BackdropClick set to false, a click outside the dialog does not close it.
            var options = new DialogOptions { CloseButton = true, FullWidth = true, BackdropClick = false, BackgroundClass = "blurdialog" };
            var dialog = _dialogService.Show<AddEditProjectsModal>(id == 0 ? _localizer["Create"] : _localizer["Edit"], parameters, options);
            var result = await dialog.Result;
            // When the dialog is not canceled, the page navigates to this route with the same id,
            // without a full reload. With id 0 the target is /catalog/sysproj/sysproj/0.
            if (!result.Canceled)
            {

                _navigationManager.NavigateTo($"/catalog/sysproj/sysproj/{id}", false);


            }
        }




        /// <summary>
        /// Does no cleanup, so the hub connection started in OnInitializedAsync is not stopped
        /// here.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
