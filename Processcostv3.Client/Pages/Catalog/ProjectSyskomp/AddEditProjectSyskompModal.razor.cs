/*
 * Code-behind for a dialog that saves a link between a project, identified by prodID, and a system
 * component. On initialisation it loads the system-component list into _systemkomponenten, then
 * sets up the SignalR hub connection and starts it if it is disconnected. SaveAsync sends the
 * bound command through the manager. On success it reports the first message, tells the hub to
 * refresh dashboards and closes the dialog; on failure it lists every message as an error.
 */
using Blazored.FluentValidation;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Localization;
using MudBlazor;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.AddEdit;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Client.Extensions;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Systemkomponente;
using Processcostv3.Client.Infrastructure.Managers.Identity.Account;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Client.Infrastructure.Managers.Interceptors;
using Processcostv3.Client.Infrastructure.Managers.Preferences;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;
using System.Net.Http;
using System.Threading.Tasks;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Projects;
using Processcostv3.Client.Infrastructure.Managers.Catalog.ProjectSyskomp;
using System.Collections.Generic;

namespace Processcostv3.Client.Pages.Catalog.ProjectSyskomp
{
    [Authorize]
    public partial class AddEditProjectSyskompModal
    {
        private FluentValidationValidator _fluentValidationValidator;

        /// <summary>
        /// Computed on each read, so every access re-runs validation across all rule sets, not only
        /// the default one.
        /// </summary>
        private bool Validated => _fluentValidationValidator.Validate(options => options.IncludeAllRuleSets());

        [Inject] private ISystemkomponenteManager SystemkomponenteManager { get; set; }
        [Inject] private IProjectsManager ProjectsManager { get; set; }
        [Inject] private IProjectSyskompManager ProjectSyskompManager { get; set; }
        [CascadingParameter] private HubConnection HubConnection { get; set; }

        [Parameter] public AddEditProjectSyskompCommand AddEditProjectSyskompModel { get; set; } = new AddEditProjectSyskompCommand();

        /// <summary>
        /// Defaults to 24 when the parent supplies no value; it is sent with the command on save.
        /// </summary>
        [Parameter] public int prodID { get; set; } = 24;

        [CascadingParameter] private MudDialogInstance MudDialog { get; set; }

        public IList<ProjectSyskomps> SysKompList { get; set; }

        /// <summary>
        /// Starts empty so the markup can bind before loading finishes; it also stays empty if the
        /// load fails.
        /// </summary>
        private List<GetAllSystemkomponenteN1Response> _systemkomponenten = new();

        public void Cancel()
        {
            MudDialog.Cancel();
        }

        private async Task SaveAsync()
        {
            var result = await ProjectSyskompManager.SaveAsync(AddEditProjectSyskompModel, prodID);

            if (result.Succeeded)
            {
                // Only the first message is shown on success.
                _snackBar.Add(result.Messages[0], Severity.Success);
                // The hub is notified before the dialog closes; the method name must match one the
                // hub server exposes.
                await HubConnection.SendAsync("UpdateDashboardAsync");
                MudDialog.Close();
            }
            else
            {
                foreach (var message in result.Messages)
                {
                    _snackBar.Add(message, Severity.Error);
                }
            }
        }

        protected override async Task OnInitializedAsync()
        {
            await LoadDataAsync();
            // The connection returned here replaces the cascaded value for this component.
            HubConnection = HubConnection.TryInitialize(_navigationManager);
            // Starts only from Disconnected, so a connection that is already connecting or
            // connected is left alone.
            if (HubConnection.State == HubConnectionState.Disconnected)
            {
                await HubConnection.StartAsync();
            }
        }

        private async Task LoadDataAsync()
        {
            await LoadSystemkomponentenAsync();
        }

        private async Task LoadSystemkomponentenAsync()
        {
            var response = await SystemkomponenteManager.GetAllAsync();
            // On failure the previous list is kept and no error is shown.
            if (response.Succeeded)
            {
                _systemkomponenten = response.Data;
            }
        }
    }
}
