/*
 * Renders a grid of cards, one per device, each listing the system components whose
 * SystemkomponentenArtenId equals that device's Id, grouped by AutomatenArtenId. The device whose
 * Id equals SpecificDeviceId, if present, comes first as a full-width card with star checkboxes
 * and flat lists. Every other device gets a smaller card with one expansion panel per group,
 * titled from AutomatenArten. Each row binds a checkbox to itemPSKomp3[prodId][componentId] and a
 * value control to itemPSKompValue[prodId][componentId], writing edits straight into those
 * parent-supplied dictionaries. Rendering therefore needs both nested dictionaries to hold prodId
 * and every displayed component id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using MudBlazor;
using Processcostv3.Application.Features.AutomatenArt.Queries.GetAll;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Account;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Client.Infrastructure.Managers.Interceptors;
using Processcostv3.Client.Infrastructure.Managers.Preferences;
using Color = MudBlazor.Color;
using Size = MudBlazor.Size;



namespace Processcostv3.Client.Shared.Components
{
    /// <summary>
    /// The markup is produced entirely in BuildRenderTree, and every child element is a MudBlazor
    /// component.
    /// </summary>
    [Authorize]
    public class DeviceFirstCard : MudComponentBase
    {
        /// <summary>
        /// Inline CSS shared by the headers of both card kinds, so the highlighted and regular
        /// cards share one header look.
        /// </summary>
        private const string HeaderStyle = "background-color:rgba(115,178,49,1);color:#ffffff";

        /// <summary>
        /// SVG path markup passed as the unchecked icon of the highlighted card's checkboxes,
        /// paired with StarIcon as the checked icon.
        /// </summary>
        private const string StarOutlineIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M22 9.24l-7.19-.62L12 2 9.19 8.63 2 9.24l5.46 4.73L5.82 21 12 17.27 18.18 21l-1.63-7.03L22 9.24zM12 15.4l-3.76 2.27 1-4.28-3.32-2.88 4.38-.38L12 6.1l1.71 4.04 4.38.38-3.32 2.88 1 4.28L12 15.4z\"/>";

        private const string StarIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 17.27 18.18 21l-1.64-7.03L22 9.24l-7.19-.61L12 2 9.19 8.63 2 9.24l5.46 4.73L5.82 21z\"/>";

        /// <summary>
        /// Used as both the checked and unchecked icon of read-only checkboxes in regular cards, so
        /// only the colour tells the two states apart.
        /// </summary>
        private const string CheckIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>";

        /// <summary>
        /// Outer key into itemPSKomp3 and itemPSKompValue; every read and write in this component
        /// goes through [prodId].
        /// </summary>
        [Parameter] public int prodId { get; set; }
        /// <summary>
        /// Id of the device drawn as the full-width card; any device with this id is left out of
        /// the regular grid.
        /// </summary>
        [Parameter] public int SpecificDeviceId { get; set; }

        /// <summary>
        /// Devices to render, one card each; BuildRenderTree enumerates it directly, so it must be
        /// set before the first render.
        /// </summary>
        [Parameter] public List<GetAllSystemkomponentenArtenResponse> Devices { get; set; }
        /// <summary>
        /// Components of all devices; each card filters this list by SystemkomponentenArtenId and
        /// groups the matches by AutomatenArtenId.
        /// </summary>
        [Parameter] public List<GetAllSystemkomponenteN1Response> Systemkomponenten { get; set; }
        /// <summary>
        /// Supplies the panel titles of regular cards; every group key must match an entry with a
        /// non-null Name, because the title trims that name.
        /// </summary>
        [Parameter] public List<GetAllAutomatenArtenResponse> AutomatenArten { get; set; }
        /// <summary>
        /// Maps prodId, then component id, to the ticked state. The dictionaries are changed in
        /// place, so a parent holding the same instances sees each edit.
        /// </summary>
        [Parameter] public Dictionary<int, Dictionary<int, bool>> itemPSKomp3 { get; set; }
        /// <summary>
        /// Maps prodId, then component id, to a quantity, which the numeric fields and the Ja/Nein
        /// select write.
        /// </summary>
        [Parameter] public Dictionary<int, Dictionary<int, decimal>> itemPSKompValue { get; set; }

        /// <summary>
        /// Every visible text goes through this localizer: device, component and group names are
        /// used as resource keys alongside fixed keys.
        /// </summary>
        [Inject] private IStringLocalizer<DeviceFirstCard> _localizer { get; set; }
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
        /// Matches by Id only; used both to pick the highlighted card and to exclude it from the
        /// regular grid.
        /// </summary>
        bool IsSpecificDevice(GetAllSystemkomponentenArtenResponse device) => device.Id == SpecificDeviceId;

        /// <summary>
        /// Handles quantity input from every editable field on the highlighted card. The value is
        /// stored under the id of the component row that raised it. A value above zero leaves that
        /// entry ticked. Zero leaves the tick as it was, so clearing the quantity does not untick
        /// it. Both dictionaries must already hold prodId and the row's id, or the indexers throw
        /// KeyNotFoundException.
        /// </summary>
        void HandleQuantityInput(int syskompId, decimal value)
        {
            if (value > 0)
            {
                itemPSKomp3[prodId][syskompId] = true;
            }
            itemPSKompValue[prodId][syskompId] = value;
            // Re-renders so the checkbox bound to the same entry shows a tick that was just set.
            StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Any followed by First walks Devices twice; if several devices carry
            // SpecificDeviceId, only the first is drawn, and the loop below drops the rest.
            if (Devices.Any(IsSpecificDevice))
            {
                var specificDevice = Devices.First(IsSpecificDevice);
                // The query is deferred, so it reads Systemkomponenten's contents when the card's
                // content fragment enumerates it, not at this point.
                var groupedByAutomatenArtId = Systemkomponenten
                    .Where(s => s.SystemkomponentenArtenId == specificDevice.Id)
                    .GroupBy(c => c.AutomatenArtenId);

                // Sequence numbers are fixed literals per source position so Blazor's diff can
                // match frames between renders; the highlighted card uses 0 to 60 and the regular
                // cards 61 onward.
                builder.OpenComponent<MudItem>(0);
                // 12 columns at every breakpoint make the highlighted card span the full row.
                builder.AddAttribute(1, "xs", 12);
                builder.AddAttribute(2, "sm", 12);
                builder.AddAttribute(3, "md", 12);
                builder.AddAttribute(4, "ChildContent", (RenderFragment)(item => BuildSpecificDeviceCard(item, specificDevice, groupedByAutomatenArtId)));
                builder.CloseComponent();
            }

            // Reusing the same sequence numbers on each pass is expected, since each pass emits
            // the same source positions.
            foreach (var device in Devices.Where(d => !IsSpecificDevice(d)))
            {
                var groupedByAutomatenArtId = Systemkomponenten
                    .Where(s => s.SystemkomponentenArtenId == device.Id)
                    .GroupBy(c => c.AutomatenArtenId);

                builder.OpenComponent<MudItem>(61);
                // Widths of 12, 6 and 4 in the 12-column grid give one, two or three regular cards
                // per row on xs, sm and md screens.
                builder.AddAttribute(62, "xs", 12);
                builder.AddAttribute(63, "sm", 6);
                builder.AddAttribute(64, "md", 4);
                builder.AddAttribute(65, "ChildContent", (RenderFragment)(item => BuildDeviceCard(item, device, groupedByAutomatenArtId)));
                builder.CloseComponent();
            }
        }

        /// <summary>
        /// Card for the highlighted device: the header shows the device name plus a fixed suffix,
        /// and the body holds one flat MudList per AutomatenArtenId group, without group titles.
        /// </summary>
        private void BuildSpecificDeviceCard(RenderTreeBuilder builder, GetAllSystemkomponentenArtenResponse specificDevice, IEnumerable<IGrouping<int, GetAllSystemkomponenteN1Response>> groupedByAutomatenArtId)
        {
            builder.OpenComponent<MudCard>(5);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudCardHeader>(7);
                card.AddAttribute(8, "Style", HeaderStyle);
                card.AddAttribute(9, "CardHeaderContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudText>(10);
                    header.AddAttribute(11, "Typo", Typo.h5);
                    header.AddAttribute(12, "Align", Align.Center);
                    header.AddAttribute(13, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(14, (string)_localizer[specificDevice.Name]);
                        text.AddContent(15, " - ");
                        text.AddContent(16, (string)_localizer["Systemkomponenten"]);
                    }));
                    header.CloseComponent();
                }));
                card.CloseComponent();

                card.OpenComponent<MudCardContent>(18);
                card.AddAttribute(19, "ChildContent", (RenderFragment)(content =>
                {
                    foreach (var group in groupedByAutomatenArtId)
                    {
                        // Materialised once per group, so the list fragment, which runs later,
                        // enumerates a fixed list.
                        var itemsWithSameAutomatenArtId = group.ToList();

                        content.OpenComponent<MudList<int>>(20);
                        content.AddAttribute(21, "Class", "mx-auto mt-4");
                        content.AddAttribute(22, "ChildContent", (RenderFragment)(list =>
                        {
                            foreach (var syskomp in itemsWithSameAutomatenArtId)
                            {
                                list.OpenComponent<MudStack>(23);
                                list.AddAttribute(24, "Row", true);
                                list.AddAttribute(25, "ChildContent", (RenderFragment)(row => BuildSpecificComponentRow(row, syskomp)));
                                list.CloseComponent();
                            }
                        }));
                        content.CloseComponent();
                    }
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// One row of the highlighted card: a star checkbox at 80% width, followed by a quantity
        /// field at 15%.
        /// </summary>
        private void BuildSpecificComponentRow(RenderTreeBuilder builder, GetAllSystemkomponenteN1Response syskomp)
        {
            builder.OpenComponent<MudPaper>(26);
            builder.AddAttribute(27, "Class", "d-inline-flex");
            builder.AddAttribute(28, "Elevation", 0);
            builder.AddAttribute(29, "Width", "80%");
            builder.AddAttribute(30, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudCheckBox<bool>>(31);
                paper.AddAttribute(32, "Color", Color.Warning);
                paper.AddAttribute(33, "UncheckedIcon", StarOutlineIcon);
                paper.AddAttribute(34, "CheckedIcon", StarIcon);
                paper.AddAttribute(35, "Size", Size.Small);
                paper.AddAttribute(36, "Class", "custom-checkbox-label");
                paper.AddAttribute(37, "LabelClass", "mud-typography-subtitle2 custom-checkbox-label");
                paper.AddAttribute(38, "LabelPosition", LabelPosition.End);
                // The component name is used untrimmed as the resource key, while
                // BuildComponentRow trims it, so surrounding spaces give different keys in the two
                // card kinds.
                paper.AddAttribute(39, "Label", (string)_localizer[syskomp.Name]);
                // The indexer throws KeyNotFoundException if prodId or the component id is
                // missing, which aborts the render.
                paper.AddAttribute(40, "Value", itemPSKomp3[prodId][syskomp.Id]);
                // Writes the new tick directly; because the callback's receiver is this component,
                // Blazor re-renders it after the handler runs.
                paper.AddAttribute(41, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => itemPSKomp3[prodId][syskomp.Id] = value));
                paper.CloseComponent();

                paper.OpenComponent<MudPaper>(43);
                paper.AddAttribute(44, "Class", "d-inline-flex");
                paper.AddAttribute(45, "Elevation", 0);
                paper.AddAttribute(46, "Width", "15%");
                paper.AddAttribute(47, "ChildContent", (RenderFragment)(valuePaper =>
                {
                    // Read-only rows get a field marked ReadOnly that shows the stored quantity,
                    // so the user cannot type into it.
                    if (syskomp.ItemReadOnly)
                    {
                        valuePaper.OpenComponent<MudNumericField<decimal>>(48);
                        valuePaper.AddAttribute(49, "Class", "mudtextfieldnolabel right");
                        valuePaper.AddAttribute(50, "HideSpinButtons", true);
                        // Min of zero keeps entered quantities from going negative.
                        valuePaper.AddAttribute(51, "Min", 0m);
                        valuePaper.AddAttribute(52, "ReadOnly", syskomp.ItemReadOnly);
                        valuePaper.AddAttribute(53, "Value", itemPSKompValue[prodId][syskomp.Id]);
                        valuePaper.AddAttribute(54, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => itemPSKompValue[prodId][syskomp.Id] = value));
                        valuePaper.CloseComponent();
                        // Returns from this fragment only, leaving the editable field below
                        // unrendered for read-only rows.
                        return;
                    }

                    // The editable field sends its input to HandleQuantityInput with the row's id, so
                    // the value is written under syskomp.Id.
                    valuePaper.OpenComponent<MudNumericField<decimal>>(55);
                    valuePaper.AddAttribute(56, "Value", itemPSKompValue[prodId][syskomp.Id]);
                    valuePaper.AddAttribute(57, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => HandleQuantityInput(syskomp.Id, value)));
                    valuePaper.AddAttribute(58, "Class", "mudtextfieldnolabel right");
                    valuePaper.AddAttribute(59, "HideSpinButtons", true);
                    valuePaper.AddAttribute(60, "Min", 0m);
                    valuePaper.CloseComponent();
                }));
                paper.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Card for every other device: the header shows only the device name, and each
        /// AutomatenArtenId group becomes a collapsible panel titled by its localized
        /// AutomatenArten name.
        /// </summary>
        private void BuildDeviceCard(RenderTreeBuilder builder, GetAllSystemkomponentenArtenResponse device, IEnumerable<IGrouping<int, GetAllSystemkomponenteN1Response>> groupedByAutomatenArtId)
        {
            builder.OpenComponent<MudCard>(66);
            builder.AddAttribute(67, "ChildContent", (RenderFragment)(card =>
            {
                card.OpenComponent<MudCardHeader>(68);
                card.AddAttribute(69, "Style", HeaderStyle);
                card.AddAttribute(70, "CardHeaderContent", (RenderFragment)(header =>
                {
                    header.OpenComponent<MudText>(71);
                    header.AddAttribute(72, "Typo", Typo.h5);
                    header.AddAttribute(73, "Align", Align.Center);
                    header.AddAttribute(74, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(75, (string)_localizer[device.Name]);
                    }));
                    header.CloseComponent();
                }));
                card.CloseComponent();

                card.OpenComponent<MudCardContent>(77);
                card.AddAttribute(78, "ChildContent", (RenderFragment)(content =>
                {
                    foreach (var group in groupedByAutomatenArtId)
                    {
                        var automatenArtId = group.Key;
                        // FirstOrDefault yields null when no AutomatenArten entry has the group's
                        // key, and the title fragment then calls Trim on it, so every key needs a
                        // match.
                        var automatenArtenName = AutomatenArten.FirstOrDefault(a => a.Id == automatenArtId)?.Name;
                        var itemsWithSameAutomatenArtId = group.ToList();

                        content.OpenComponent<MudList<int>>(79);
                        content.AddAttribute(80, "Class", "mx-auto mt-4");
                        content.AddAttribute(81, "ChildContent", (RenderFragment)(list =>
                        {
                            // Each group gets its own MudExpansionPanels container holding a
                            // single panel, so groups expand and collapse independently.
                            list.OpenComponent<MudExpansionPanels>(82);
                            list.AddAttribute(83, "ChildContent", (RenderFragment)(panels =>
                            {
                                panels.OpenComponent<MudExpansionPanel>(84);
                                panels.AddAttribute(85, "Class", "mudexpansionsSystem");
                                panels.AddAttribute(86, "TitleContent", (RenderFragment)(title =>
                                {
                                    title.OpenComponent<MudText>(87);
                                    title.AddAttribute(88, "Typo", Typo.body1);
                                    title.AddAttribute(89, "ChildContent", (RenderFragment)(text =>
                                    {
                                        // The name is trimmed before lookup, so surrounding
                                        // whitespace in the stored name does not change the
                                        // resource key.
                                        text.AddContent(90, (string)_localizer[automatenArtenName.Trim()]);
                                    }));
                                    title.CloseComponent();
                                }));
                                panels.AddAttribute(91, "ChildContent", (RenderFragment)(panel =>
                                {
                                    foreach (var syskomp in itemsWithSameAutomatenArtId)
                                    {
                                        panel.OpenComponent<MudStack>(92);
                                        panel.AddAttribute(93, "Row", true);
                                        panel.AddAttribute(94, "ChildContent", (RenderFragment)(row => BuildComponentRow(row, device, syskomp)));
                                        panel.CloseComponent();
                                    }
                                }));
                                panels.CloseComponent();
                            }));
                            list.CloseComponent();
                        }));
                        content.CloseComponent();
                    }
                }));
                card.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// One row of a regular card: a checkbox at 80% width, then either a Ja/Nein select or a
        /// numeric quantity field at 15%.
        /// </summary>
        private void BuildComponentRow(RenderTreeBuilder builder, GetAllSystemkomponentenArtenResponse device, GetAllSystemkomponenteN1Response syskomp)
        {
            builder.OpenComponent<MudPaper>(95);
            builder.AddAttribute(96, "Class", "d-inline-flex");
            builder.AddAttribute(97, "Elevation", 0);
            builder.AddAttribute(98, "Width", "80%");
            builder.AddAttribute(99, "ChildContent", (RenderFragment)(paper =>
            {
                // Read-only components get a checkbox the user cannot toggle; with CheckIcon for
                // both states, Success versus Default colour is the only visible difference.
                if (syskomp.ItemReadOnly)
                {
                    paper.OpenComponent<MudCheckBox<bool>>(100);
                    paper.AddAttribute(101, "CheckedIcon", CheckIcon);
                    paper.AddAttribute(102, "UncheckedIcon", CheckIcon);
                    paper.AddAttribute(103, "ReadOnly", syskomp.ItemReadOnly);
                    paper.AddAttribute(104, "Size", Size.Small);
                    paper.AddAttribute(105, "Class", "custom-checkbox-label");
                    paper.AddAttribute(106, "LabelClass", "mud-typography-subtitle2 custom-checkbox-label");
                    paper.AddAttribute(107, "LabelPosition", LabelPosition.End);
                    // Trimming keeps surrounding whitespace in the stored name from changing the
                    // resource key.
                    paper.AddAttribute(108, "Label", (string)_localizer[syskomp.Name.Trim()]);
                    paper.AddAttribute(109, "Color", Color.Success);
                    paper.AddAttribute(110, "UncheckedColor", (Color?)Color.Default);
                    paper.AddAttribute(111, "Value", itemPSKomp3[prodId][syskomp.Id]);
                    paper.AddAttribute(112, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => itemPSKomp3[prodId][syskomp.Id] = value));
                    paper.CloseComponent();
                    // Returns from the checkbox fragment only; BuildComponentRow still goes on to
                    // add the value control below.
                    return;
                }

                // Reached only when ItemReadOnly is false, so ReadOnly is false here and
                // MudCheckBox's default icons are used.
                paper.OpenComponent<MudCheckBox<bool>>(113);
                paper.AddAttribute(114, "ReadOnly", syskomp.ItemReadOnly);
                paper.AddAttribute(115, "Size", Size.Small);
                paper.AddAttribute(116, "Class", "custom-checkbox-label");
                paper.AddAttribute(117, "LabelClass", "mud-typography-subtitle2 custom-checkbox-label");
                paper.AddAttribute(118, "LabelPosition", LabelPosition.End);
                paper.AddAttribute(119, "Label", (string)_localizer[syskomp.Name.Trim()]);
                paper.AddAttribute(120, "Color", Color.Success);
                paper.AddAttribute(121, "UncheckedColor", (Color?)Color.Default);
                paper.AddAttribute(122, "Value", itemPSKomp3[prodId][syskomp.Id]);
                paper.AddAttribute(123, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => itemPSKomp3[prodId][syskomp.Id] = value));
                paper.CloseComponent();
            }));
            builder.CloseComponent();

            // Exact, case-sensitive match on the untrimmed name for the device whose Id is 3; only
            // that combination gets a select instead of a numeric field.
            if (device.Id == 3 && syskomp.Name == "Direct Scan")
            {
                builder.OpenComponent<MudPaper>(124);
                builder.AddAttribute(125, "Class", "d-inline-flex");
                builder.AddAttribute(126, "Elevation", 0);
                builder.AddAttribute(127, "Width", "15%");
                builder.AddAttribute(128, "ChildContent", (RenderFragment)(valuePaper =>
                {
                    // Stores 1.0 for Ja and 0.0 for Nein in itemPSKompValue, so this entry holds a
                    // yes/no flag as a decimal; choosing Ja writes directly and does not tick the
                    // checkbox.
                    valuePaper.OpenComponent<MudSelect<decimal>>(129);
                    valuePaper.AddAttribute(130, "Value", itemPSKompValue[prodId][syskomp.Id]);
                    valuePaper.AddAttribute(131, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => itemPSKompValue[prodId][syskomp.Id] = value));
                    valuePaper.AddAttribute(132, "ChildContent", (RenderFragment)(select =>
                    {
                        select.OpenComponent<MudSelectItem<decimal>>(133);
                        select.AddAttribute(134, "Value", 1.0m);
                        select.AddAttribute(135, "ChildContent", (RenderFragment)(option =>
                        {
                            option.AddContent(136, (string)_localizer["Ja"]);
                        }));
                        select.CloseComponent();

                        select.OpenComponent<MudSelectItem<decimal>>(138);
                        select.AddAttribute(139, "Value", 0.0m);
                        select.AddAttribute(140, "ChildContent", (RenderFragment)(option =>
                        {
                            option.AddContent(141, (string)_localizer["Nein"]);
                        }));
                        select.CloseComponent();
                    }));
                    valuePaper.CloseComponent();
                }));
                builder.CloseComponent();
                // Skips the numeric field, so the row has exactly one value control.
                return;
            }

            // Every other component gets a numeric field whose ReadOnly follows ItemReadOnly;
            // edits write the quantity directly without touching the tick, unlike the editable
            // field on the highlighted card, which goes through HandleQuantityInput.
            builder.OpenComponent<MudPaper>(142);
            builder.AddAttribute(143, "Class", "d-inline-flex");
            builder.AddAttribute(144, "Elevation", 0);
            builder.AddAttribute(145, "Width", "15%");
            builder.AddAttribute(146, "ChildContent", (RenderFragment)(valuePaper =>
            {
                valuePaper.OpenComponent<MudNumericField<decimal>>(147);
                valuePaper.AddAttribute(148, "ReadOnly", syskomp.ItemReadOnly);
                valuePaper.AddAttribute(149, "Class", "mudtextfieldnolabel");
                valuePaper.AddAttribute(150, "HideSpinButtons", true);
                // Min of zero keeps quantities entered here from going negative, as on the
                // highlighted card.
                valuePaper.AddAttribute(151, "Min", 0m);
                valuePaper.AddAttribute(152, "Value", itemPSKompValue[prodId][syskomp.Id]);
                valuePaper.AddAttribute(153, "ValueChanged", EventCallback.Factory.Create<decimal>(this, value => itemPSKompValue[prodId][syskomp.Id] = value));
                valuePaper.CloseComponent();
            }));
            builder.CloseComponent();
        }

    }
}
