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
using Processcostv3.Infrastructure.Services.Identity;
using System.Threading.Tasks;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Projects;
using Processcostv3.Application.Features.Project.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Shared.Wrapper;
using Processcostv3.Application.Responses.Identity;

namespace Processcostv3.Client.Pages.Catalog.Charts
{
    [Authorize]
    [Authorize(Policy = "Permissions.Projects.View")]
    /// <summary>
    /// Charts.
    /// Partial class of the code behind in Charts.razor
    /// </summary>
    [Route("/catalog/charts/charts/{prodID:int}")]
    public partial class Charts

    {
        // LOADED
        private bool _loaded;

        /// <summary>
        /// Sales organisation of the project's creator. It stays 0 when the project has no creator.
        /// It becomes 1 when the creator has no sales organisation set.
        /// </summary>
        public int vkOrg;

        private Details Chartsdata;
        public string[] labels;
        public string[] labelsRFID;
        public string[] labelsiStorageRFID;
        public string[] labelsSECO;

        public double[] iStoragePie;
        public double[] RFIDPie;
        public double[] iStorageRFIDPie;
        public double[] SECOPie;

        [Inject] private IProjectsManager ProjectsManager { get; set; }
        [Inject] private Processcostv3.Client.Infrastructure.Managers.Catalog.Systemkomponente.ISystemkomponenteManager SystemkomponenteManager { get; set; }
        [Inject] private Processcostv3.Client.Infrastructure.Managers.Catalog.PSKomp.IPSKompManager PSKompManager { get; set; }

        [Parameter]
        public int prodID { get; set; }

        [CascadingParameter] private HubConnection HubConnection { get; set; }

        [CascadingParameter] private UserService userService { get; set; }

        [Parameter]
        public string Id { get; set; }

        /// <summary>
        /// Order matters: labels and pie values read the lists filled by LoadDataAsync, so they
        /// must be built after it completes.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            
            await LoadDataAsync();

            //Displays
            labels = LabelOne();
            labelsRFID = LabelRFID();
            labelsiStorageRFID = LabeliStorageRFID();
            labelsSECO = LabelSeco();
            // Pie arrays are copied out of one Details instance. If the project is not found, they
            // come from an empty Details.
            Chartsdata = GetDetails2();
            iStoragePie = Chartsdata.iStoragePie;
            RFIDPie = Chartsdata.RFIDPie;
            SECOPie = Chartsdata.SECOPie;
            iStorageRFIDPie = Chartsdata.iStorageRFIDPie;

            // URLS
            SyskompUrl = $"/catalog/sysproj/sysproj/{prodID}";
            OverviewUrl = $"/catalog/details/overview/{prodID}";
            _loaded = true;

            //SIGNALR
            HubConnection = HubConnection.TryInitialize(_navigationManager);
            if (HubConnection.State == HubConnectionState.Disconnected)
            {
                await HubConnection.StartAsync();
            }
            
       
        }

        /// <summary>
        /// Loads run one after another. GetVkOrgIdAsync needs _projects from LoadProjectsAsync, and
        /// the PSKomp values need every list loaded first.
        /// </summary>
        private async Task LoadDataAsync()
        {
            await LoadProjectsIDAsync(prodID);
            await LoadProjectsAsync();
            await GetVkOrgIdAsync();
            await LoadSysAsync();
            await LoadPSKompAsync();

            GetPSKompValues(prodID);

        }


        private async Task LoadProjectsAsync()
        {
            var response = await ProjectsManager.GetAllAsync();
            if (response.Succeeded)
            {
                _projects = response.Data;
            }
        }


        private async Task GetVkOrgIdAsync()
        {
            try
            {
                // If no project matches prodID, or _projects was never set because the load
                // failed, this throws. The catch below then rethrows it as
                // InvalidOperationException.
                string createdBy = _projects.FirstOrDefault(item => item.Id == prodID).CreatedBy;
                if (createdBy != null && createdBy.Any())
                {
                    IResult<UserResponse> response = await _userManager.GetAsync(createdBy);
                    if (response != null && response.Data != null)
                    {
                        // The fallback below runs only when the creator is set and the user lookup
                        // returns no sales organisation. A null or empty creator leaves vkOrg
                        // unchanged.
                        if (response.Data.vkOrgId.HasValue)
                        {
                            vkOrg = response.Data.vkOrgId.Value;
                            return;
                        }
                    }
                    vkOrg = 1;
                }
            }
            catch (Exception ex)
            {
                // Every failure here, including a failed user lookup, surfaces as one exception
                // type. Only the original message is kept.
                throw new InvalidOperationException($"VkOrgId is null | {ex.Message}");
            }
        }



        private async Task LoadProjectsIDAsync(int id)
        {
            string[] orderby = null;

            // The project id is sent as a search string, so the result is whatever the paged
            // search returns for that text.
            var request = new GetAllPagedProductsRequest()
            {
                PageSize = 1,
                PageNumber = 2,
                SearchString = id.ToString(),
                Orderby = orderby
            };

            var response = await ProjectsManager.GetProductsAsync(request);
            if (response.Succeeded)
            {
                _projectsID = response.Data;
            }
        }


        private async Task LoadSysAsync()
        {
            var response = await SystemkomponenteManager.GetAllAsync();
            if (response.Succeeded)
            {
                _systemkomponents = response.Data;
            }
        }

        private async Task LoadPSKompAsync()
        {
            var response = await PSKompManager.GetAllAsync();
            if (response.Succeeded)
            {
                _pskomponents = response.Data;
            }
        }


        public Details GetDetails2()
        {
            // get the item from the list you want
            Details details = new Details();

            // Finds the project by id among all loaded projects, not in the single-project search
            // result.
            var item = _projects.FirstOrDefault(item => item.Id == prodID);
            if (item != null)
            {
                details = CreateDetailsForItem(item);
            }

            return details;
        }
    }

}
