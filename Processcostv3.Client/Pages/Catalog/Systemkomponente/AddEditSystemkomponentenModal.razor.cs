/*
 * Renders a MudBlazor dialog, built by hand with a RenderTreeBuilder instead of Razor markup, that
 * edits one AddEditSystemkomponenteCommand and saves it through ISystemkomponenteManager. On
 * initialization it loads the two lookup lists that fill the select boxes, then prepares and
 * starts the cascaded hub connection. BuildRenderTree wraps everything in an EditForm. It captures
 * the FluentValidationValidator reference for the Validated property and hands the title, fields
 * and buttons to separate fragment methods. An Id of 0 marks a new record and switches the title,
 * icon, Id field and submit button; a successful save notifies the hub with UpdateDashboardAsync
 * and closes the dialog.
 */
using Blazored.FluentValidation;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Processcostv3.Application.Features.AutomatenArt.Queries.GetAll;
using Processcostv3.Application.Features.Systemkomponente.Commands.AddEdit;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll;
using Processcostv3.Client.Extensions;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Catalog.AutomatenArten;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Systemkomponente;
using Processcostv3.Client.Infrastructure.Managers.Catalog.SystemkomponentenArt;
using Processcostv3.Client.Infrastructure.Managers.Identity.Account;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Client.Infrastructure.Managers.Interceptors;
using Processcostv3.Client.Infrastructure.Managers.Preferences;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading.Tasks;

namespace Processcostv3.Client.Pages.Catalog.Systemkomponente
{
    [Authorize]
    public class AddEditSystemkomponentenModal : ComponentBase
    {
        /// <summary>
        /// SVG inner markup handed to MudIcon as the Icon value in the title; AddIcon is used for
        /// new records, UpdateIcon for existing ones.
        /// </summary>
        private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
        private const string UpdateIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\" x=\"0\"/></g><g><g><g><path d=\"M21,10.12h-6.78l2.74-2.82c-2.73-2.7-7.15-2.8-9.88-0.1c-2.73,2.71-2.73,7.08,0,9.79s7.15,2.71,9.88,0 C18.32,15.65,19,14.08,19,12.1h2c0,1.98-0.88,4.55-2.64,6.29c-3.51,3.48-9.21,3.48-12.72,0c-3.5-3.47-3.53-9.11-0.02-12.58 s9.14-3.47,12.65,0L21,3V10.12z M12.5,8v4.25l3.5,2.08l-0.72,1.21L11,13V8H12.5z\"/></g></g></g>";

        /// <summary>
        /// Supplied by the dialog's caller and edited in place, so every field change writes
        /// straight into the command that SaveAsync sends. The default empty command has Id 0 and
        /// so opens the dialog in add mode.
        /// </summary>
        [Parameter]
        public AddEditSystemkomponenteCommand AddEditSystemkomponentenModel { get; set; } = new();
        /// <summary>
        /// Lookup rows for the two select boxes; they start empty so BuildFields can iterate them
        /// before loading finishes or after a load fails.
        /// </summary>
        private List<GetAllAutomatenArtenResponse> _automatenArten = new();
        private List<GetAllSystemkomponentenArtenResponse> _systemkomponentenArten = new();
        /// <summary>
        /// Assigned through the component reference captured in BuildRenderTree; it holds null
        /// until that capture callback has run.
        /// </summary>
        private FluentValidationValidator _fluentValidationValidator;

        /// <summary>
        /// Runs the validator over every rule set, not only the default one, each time it is read.
        /// BuildDialogActions reads it on each render to enable or disable the submit button, so
        /// the button follows the model's current state.
        /// </summary>
        private bool Validated =>    _fluentValidationValidator.Validate(options => { options.IncludeAllRuleSets(); });

        [Inject] private ISystemkomponenteManager SystemkomponenteManager { get; set; }
        [Inject] private IAutomatenArtenManager AutomatenArtenManager { get; set; }
        [Inject] private ISystemkomponentenArtManager SystemkomponentenArtManager { get; set; }

        [Inject] private IStringLocalizer<AddEditSystemkomponentenModal> _localizer { get; set; }
        [Inject] private IJSRuntime _jsRuntime { get; set; }
        [Inject] private ILocalStorageService _localStorage { get; set; }
        [Inject] private IUserManager _userManager { get; set; }
        [Inject] private ClientPreferenceManager _clientPreferenceManager { get; set; }
        [Inject] private IHttpInterceptorManager _interceptor { get; set; }
        [Inject] private HttpClient _httpClient { get; set; }
        [Inject] private IDialogService _dialogService { get; set; }
        [Inject] private ISnackbar _snackBar { get; set; }
        [Inject] private IAuthorizationService _authorizationService { get; set; }
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }
        [Inject] private NavigationManager _navigationManager { get; set; }
        [Inject] private IAccountManager _accountManager { get; set; }
        [Inject] private IAuthenticationManager _authenticationManager { get; set; }

        /// <summary>
        /// Cascaded by an ancestor; OnInitializedAsync overwrites it with the result of
        /// TryInitialize.
        /// </summary>
        [CascadingParameter] private HubConnection HubConnection { get; set; }

        /// <summary>
        /// The surrounding dialog instance; Cancel and a successful SaveAsync both end the dialog
        /// through it.
        /// </summary>
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; }

        /// <summary>
        /// Bound to the Cancel button; ends the dialog as cancelled without saving, and any edits
        /// remain only in the parameter object.
        /// </summary>
        public void Cancel()
        {
            MudDialog.Cancel();
        }

        /// <summary>
        /// Runs as the EditForm's OnValidSubmit handler, so only after the form's validation
        /// passes. On success it shows the first response message, tells the hub to refresh the
        /// dashboard and then closes the dialog; the close waits for the hub send, so an exception
        /// there leaves the dialog open. On failure every message is shown as an error and the
        /// dialog stays open for correction.
        /// </summary>
        private async Task SaveAsync()
        {
            var response = await SystemkomponenteManager.SaveAsync(AddEditSystemkomponentenModel);

            if (response.Succeeded)
            {
                _snackBar.Add(response.Messages[0], Severity.Success);
                await HubConnection.SendAsync("UpdateDashboardAsync");
                MudDialog.Close();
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
        /// Loads the lookup lists first; Blazor renders once at the first await with empty lists
        /// and again when this method completes. The result of TryInitialize replaces the cascaded
        /// connection. StartAsync runs only when that connection is Disconnected, so a hub that is
        /// already connected or connecting is not started again.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await LoadDataAsync();
            HubConnection = HubConnection.TryInitialize(_navigationManager);

            if (HubConnection.State == HubConnectionState.Disconnected)
                await HubConnection.StartAsync();
        }
        /// <summary>
        /// Loads the two lists one after the other, not in parallel.
        /// </summary>
        private async Task LoadDataAsync()
        {
            await LoadAutomatenArtenAsync();
            await LoadSystemkomponentenArtAsync();
        }
        /// <summary>
        /// A failed response leaves the current list unchanged, so after a first-time failure the
        /// AutomatenArten select has no items.
        /// </summary>
        private async Task LoadAutomatenArtenAsync()
        {
            var response = await AutomatenArtenManager.GetAllAsync();
            if (response.Succeeded)
            {
                _automatenArten = response.Data;
            }
        }

        /// <summary>
        /// Same rule as LoadAutomatenArtenAsync: only a successful response replaces
        /// _systemkomponentenArten.
        /// </summary>
        private async Task LoadSystemkomponentenArtAsync()
        {
            var response = await SystemkomponentenArtManager.GetAllAsync();
            if (response.Succeeded)
            {
                _systemkomponentenArten = response.Data;
            }
        }

        /// <summary>
        /// Builds the tree that Razor markup would otherwise produce: an EditForm bound to the
        /// model, holding the FluentValidationValidator and the MudDialog. The numbers passed to
        /// each builder call are sequence numbers that Blazor's diff uses to match frames between
        /// renders. They must stay fixed for a given call site, so new frames need fresh numbers
        /// instead of renumbering existing ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(0);
            builder.AddAttribute(1, "Model", AddEditSystemkomponentenModel);
            // SaveAsync is invoked only when the EditContext validates; the validator placed
            // inside the form supplies those rules.
            builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveAsync));
            builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<FluentValidationValidator>(4);
                // Captures the rendered validator instance so Validated can call Validate on it
                // directly.
                formBuilder.AddComponentReferenceCapture(5, value => _fluentValidationValidator = (FluentValidationValidator)value);
                formBuilder.CloseComponent();

                // Fully qualified because inside this class the name MudDialog refers to the
                // MudDialogInstance property.
                formBuilder.OpenComponent<MudBlazor.MudDialog>(6);
                formBuilder.AddAttribute(7, "TitleContent", (RenderFragment)BuildTitleContent);
                formBuilder.AddAttribute(8, "DialogContent", (RenderFragment)BuildDialogContent);
                formBuilder.AddAttribute(9, "DialogActions", (RenderFragment)BuildDialogActions);
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Chooses icon and localized title by the Id. For example, Id 0 gives AddIcon with "Add
        /// Systemkomponenten", while Id 7 gives UpdateIcon with "Update Systemkomponenten". Both
        /// are read once into locals that the child fragment closes over.
        /// </summary>
        private void BuildTitleContent(RenderTreeBuilder builder)
        {
            var isNew = AddEditSystemkomponentenModel.Id == 0;
            var icon = isNew ? AddIcon : UpdateIcon;
            var title = isNew ? _localizer["Add Systemkomponenten"].Value : _localizer["Update Systemkomponenten"].Value;

            builder.OpenComponent<MudText>(0);
            builder.AddAttribute(1, "Typo", Typo.h6);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(textBuilder =>
            {
                textBuilder.OpenComponent<MudIcon>(3);
                textBuilder.AddAttribute(4, "Icon", icon);
                textBuilder.AddAttribute(5, "Class", "mr-3 mb-nl");
                textBuilder.CloseComponent();
                textBuilder.AddContent(6, title);
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Nests a full-width MudGrid item, a flat MudCard (Elevation 0) and its content area
        /// around the fields produced by BuildFields.
        /// </summary>
        private void BuildDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(gridBuilder =>
            {
                gridBuilder.OpenComponent<MudItem>(2);
                // 12 of 12 columns at both the xs and sm breakpoints, so the card spans the whole
                // dialog width.
                gridBuilder.AddAttribute(3, "xs", 12);
                gridBuilder.AddAttribute(4, "sm", 12);
                gridBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(itemBuilder =>
                {
                    itemBuilder.OpenComponent<MudCard>(6);
                    itemBuilder.AddAttribute(7, "Elevation", 0);
                    itemBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(cardBuilder =>
                    {
                        cardBuilder.OpenComponent<MudCardContent>(9);
                        cardBuilder.AddAttribute(10, "ChildContent", (RenderFragment)BuildFields);
                        cardBuilder.CloseComponent();
                    }));
                    itemBuilder.CloseComponent();
                }));
                gridBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Emits one input per editable command property. Each gets a For expression that ties
        /// validation messages to the property, the current value, and a ValueChanged callback that
        /// writes back into AddEditSystemkomponentenModel. Sequence numbers jump by tens per field,
        /// so each block keeps stable numbers whether or not the conditional Id field is present.
        /// </summary>
        private void BuildFields(RenderTreeBuilder builder)
        {
            var model = AddEditSystemkomponentenModel;

            // The Id field appears only when editing an existing record, and it is disabled so the
            // key cannot be changed from the form.
            if (model.Id != 0)
            {
                builder.OpenComponent<MudTextField<int>>(0);
                builder.AddAttribute(1, "Disabled", true);
                builder.AddAttribute(2, "For", (Expression<Func<int>>)(() => AddEditSystemkomponentenModel.Id));
                builder.AddAttribute(3, "Label", _localizer["Id"].Value);
                builder.AddAttribute(4, "Value", model.Id);
                builder.AddAttribute(5, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { AddEditSystemkomponentenModel.Id = value; }));
                builder.CloseComponent();
            }

            builder.OpenComponent<MudNumericField<int>>(10);
            builder.AddAttribute(11, "HideSpinButtons", true);
            builder.AddAttribute(12, "For", (Expression<Func<int>>)(() => AddEditSystemkomponentenModel.Version));
            // Sets 1 as the lowest value the version field allows; with the spin buttons hidden,
            // the value is entered by typing.
            builder.AddAttribute(13, "Min", 1);
            builder.AddAttribute(14, "Label", _localizer["version"].Value);
            builder.AddAttribute(15, "Value", model.Version);
            builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { AddEditSystemkomponentenModel.Version = value; }));
            builder.CloseComponent();

            builder.OpenComponent<MudTextField<string>>(20);
            builder.AddAttribute(21, "For", (Expression<Func<string>>)(() => AddEditSystemkomponentenModel.Name));
            builder.AddAttribute(22, "Label", _localizer["Name"].Value);
            builder.AddAttribute(23, "Value", model.Name);
            builder.AddAttribute(24, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { AddEditSystemkomponentenModel.Name = value; }));
            builder.CloseComponent();

            builder.OpenComponent<MudSelect<int>>(30);
            builder.AddAttribute(31, "Margin", Margin.Dense);
            builder.AddAttribute(32, "Variant", Variant.Outlined);
            builder.AddAttribute(33, "Label", _localizer["AutomatenArten"].Value);
            builder.AddAttribute(34, "Placeholder", _localizer["AutomatenArten"].Value);
            builder.AddAttribute(35, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(36, "Value", model.AutomatenArtenId);
            builder.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { AddEditSystemkomponentenModel.AutomatenArtenId = value; }));
            // Adds one MudSelectItem per loaded AutomatenArt, valued by Id and labelled by Name.
            // The foreach variable is fresh on each iteration, so each item's fragment shows its
            // own Name. Every item reuses sequence number 39, as loops do in a render tree, and
            // items are matched by position on re-render.
            builder.AddAttribute(38, "ChildContent", (RenderFragment)(selectBuilder =>
            {
                foreach (var part in _automatenArten)
                {
                    selectBuilder.OpenComponent<MudSelectItem<int>>(39);
                    selectBuilder.AddAttribute(40, "Value", part.Id);
                    selectBuilder.AddAttribute(41, "ChildContent", (RenderFragment)(itemBuilder => itemBuilder.AddContent(42, part.Name)));
                    selectBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudTextField<string>>(50);
            builder.AddAttribute(51, "For", (Expression<Func<string>>)(() => AddEditSystemkomponentenModel.WISArtikel));
            builder.AddAttribute(52, "Label", _localizer["WISArtikel"].Value);
            builder.AddAttribute(53, "Value", model.WISArtikel);
            builder.AddAttribute(54, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { AddEditSystemkomponentenModel.WISArtikel = value; }));
            builder.CloseComponent();

            builder.OpenComponent<MudTextField<string>>(60);
            builder.AddAttribute(61, "For", (Expression<Func<string>>)(() => AddEditSystemkomponentenModel.Bezeichnung));
            builder.AddAttribute(62, "Label", _localizer["Bezeichnung"].Value);
            builder.AddAttribute(63, "Value", model.Bezeichnung);
            builder.AddAttribute(64, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { AddEditSystemkomponentenModel.Bezeichnung = value; }));
            builder.CloseComponent();

            builder.OpenComponent<MudNumericField<decimal>>(70);
            // N2 shows two decimal places, so 1234.5 appears as 1,234.50 under an English culture.
            builder.AddAttribute(71, "Format", "N2");
            builder.AddAttribute(72, "For", (Expression<Func<decimal>>)(() => AddEditSystemkomponentenModel.WISPFEP));
            builder.AddAttribute(73, "Label", _localizer["WISPFEP"].Value);
            builder.AddAttribute(74, "Value", model.WISPFEP);
            builder.AddAttribute(75, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => { AddEditSystemkomponentenModel.WISPFEP = value; }));
            builder.CloseComponent();

            builder.OpenComponent<MudNumericField<decimal>>(80);
            builder.AddAttribute(81, "Format", "N2");
            builder.AddAttribute(82, "For", (Expression<Func<decimal>>)(() => AddEditSystemkomponentenModel.DefaultPrice));
            builder.AddAttribute(83, "Label", _localizer["DefaultPrice"].Value);
            builder.AddAttribute(84, "Value", model.DefaultPrice);
            builder.AddAttribute(85, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => { AddEditSystemkomponentenModel.DefaultPrice = value; }));
            builder.CloseComponent();

            builder.OpenComponent<MudNumericField<decimal>>(90);
            builder.AddAttribute(91, "Format", "N2");
            builder.AddAttribute(92, "For", (Expression<Func<decimal>>)(() => AddEditSystemkomponentenModel.RNDefaultPrice));
            builder.AddAttribute(93, "Label", _localizer["RNDefaultPrice"].Value);
            builder.AddAttribute(94, "Value", model.RNDefaultPrice);
            builder.AddAttribute(95, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => { AddEditSystemkomponentenModel.RNDefaultPrice = value; }));
            builder.CloseComponent();

            // Same pattern as the AutomatenArten select, filled from _systemkomponentenArten; this
            // one sets no Placeholder.
            builder.OpenComponent<MudSelect<int>>(100);
            builder.AddAttribute(101, "Margin", Margin.Dense);
            builder.AddAttribute(102, "Variant", Variant.Outlined);
            builder.AddAttribute(103, "Label", _localizer["SystemkomponentenArten"].Value);
            builder.AddAttribute(104, "AnchorOrigin", Origin.BottomCenter);
            builder.AddAttribute(105, "Value", model.SystemkomponentenArtenId);
            builder.AddAttribute(106, "ValueChanged", EventCallback.Factory.Create<int>(this, value => { AddEditSystemkomponentenModel.SystemkomponentenArtenId = value; }));
            builder.AddAttribute(107, "ChildContent", (RenderFragment)(selectBuilder =>
            {
                foreach (var part in _systemkomponentenArten)
                {
                    selectBuilder.OpenComponent<MudSelectItem<int>>(108);
                    selectBuilder.AddAttribute(109, "Value", part.Id);
                    selectBuilder.AddAttribute(110, "ChildContent", (RenderFragment)(itemBuilder => itemBuilder.AddContent(111, part.Name)));
                    selectBuilder.CloseComponent();
                }
            }));
            builder.CloseComponent();

            // Bound to ItemReadOnly; drawn in the Success color when checked and in the default
            // color when not.
            builder.OpenComponent<MudCheckBox<bool>>(120);
            builder.AddAttribute(121, "Label", _localizer["itemReadOnly"].Value);
            builder.AddAttribute(122, "Color", Color.Success);
            builder.AddAttribute(123, "UncheckedColor", (Color?)Color.Default);
            builder.AddAttribute(124, "Value", model.ItemReadOnly);
            builder.AddAttribute(125, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => { AddEditSystemkomponentenModel.ItemReadOnly = value; }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Always renders Cancel, then one submit button whose label and color follow the Id:
        /// Update in Secondary for an existing record, Save in Success for a new one. Both are
        /// disabled while Validated is false. As submit buttons they trigger the EditForm's
        /// OnValidSubmit instead of calling SaveAsync themselves.
        /// </summary>
        private void BuildDialogActions(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudButton>(0);
            builder.AddAttribute(1, "DropShadow", false);
            builder.AddAttribute(2, "Variant", Variant.Filled);
            builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(5, _localizer["Cancel"].Value)));
            builder.CloseComponent();

            if (AddEditSystemkomponentenModel.Id != 0)
            {
                // The two branches use separate sequence ranges, the tens and the twenties, so the
                // diff treats the Update and Save buttons as different frames when the Id changes.
                builder.OpenComponent<MudButton>(10);
                builder.AddAttribute(11, "DropShadow", false);
                builder.AddAttribute(12, "Variant", Variant.Filled);
                builder.AddAttribute(13, "ButtonType", ButtonType.Submit);
                builder.AddAttribute(14, "Disabled", !Validated);
                builder.AddAttribute(15, "Color", Color.Secondary);
                builder.AddAttribute(16, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(17, _localizer["Update"].Value)));
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<MudButton>(20);
                builder.AddAttribute(21, "DropShadow", false);
                builder.AddAttribute(22, "Variant", Variant.Filled);
                builder.AddAttribute(23, "ButtonType", ButtonType.Submit);
                builder.AddAttribute(24, "Disabled", !Validated);
                builder.AddAttribute(25, "Color", Color.Success);
                builder.AddAttribute(26, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(27, _localizer["Save"].Value)));
                builder.CloseComponent();
            }
        }
    }
}
