/*
 * Builds the role-dependent navigation menu as a MudBlazor nav tree, written directly in C# rather
 * than markup. OnParametersSetAsync gets the current user from the state provider and runs one
 * policy check per permission string. Each result is stored in a boolean field. BuildRenderTree
 * and BuildMenuContent then read those fields to decide which subheaders, links and dividers to
 * emit, using AddNavLink, AddSubheader and AddDivider to wrap each element in its own render-tree
 * region. Only the flags and the user principal are shared state, and each pass of
 * OnParametersSetAsync overwrites them.
 */
using System.Security.Claims;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Account;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Client.Infrastructure.Managers.Interceptors;
using Processcostv3.Client.Infrastructure.Managers.Preferences;
using System.Net.Http;
using System.Threading.Tasks;
using MudBlazor;

namespace Processcostv3.Client.Shared
{
    [Authorize]
    public partial class NavMenu : ComponentBase
    {
        /// <summary>
        /// Supplies the display text for menu labels. Indexing it yields a LocalizedString, which
        /// converts implicitly to the string parameter of the helper methods.
        /// </summary>
        [Inject] private IStringLocalizer<NavMenu> _localizer { get; set; }

        [Inject] private IJSRuntime _jsRuntime { get; set; }

        [Inject] private ILocalStorageService _localStorage { get; set; }

        [Inject] private IUserManager _userManager { get; set; }

        [Inject] private ClientPreferenceManager _clientPreferenceManager { get; set; }

        [Inject] private IHttpInterceptorManager _interceptor { get; set; }

        [Inject] private HttpClient _httpClient { get; set; }

        [Inject] private IDialogService _dialogService { get; set; }

        [Inject] private ISnackbar _snackBar { get; set; }

        /// <summary>
        /// Runs each named policy against the current principal in OnParametersSetAsync. Only the
        /// Succeeded flag of each result is kept.
        /// </summary>
        [Inject] private IAuthorizationService _authorizationService { get; set; }

        /// <summary>
        /// Source of the ClaimsPrincipal that every permission check in OnParametersSetAsync is
        /// evaluated against.
        /// </summary>
        [Inject] private BlazorHeroStateProvider _stateProvider { get; set; }

        [Inject] private NavigationManager _navigationManager { get; set; }

        [Inject] private IAccountManager _accountManager { get; set; }

        [Inject] private IAuthenticationManager _authenticationManager { get; set; }

        #region Icons

        /// <summary>
        /// Unfilled path prefixed to every icon constant below, so each icon string starts with the
        /// same frame before its visible path.
        /// </summary>
        private const string EmptyFrame = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/>";

        /// <summary>
        /// Each icon is a compile-time concatenation of SVG path markup, passed unchanged as the
        /// MudNavLink Icon parameter by AddNavLink.
        /// </summary>
        private const string HomeIcon = EmptyFrame + "<path d=\"M12 5.69l5 4.5V18h-2v-6H9v6H7v-7.81l5-4.5M12 3L2 12h3v8h6v-6h2v6h6v-8h3L12 3z\"/>";

        private const string FolderIcon = EmptyFrame + "<path d=\"M20 6h-8l-2-2H4c-1.11 0-1.99.89-1.99 2L2 18c0 1.11.89 2 2 2h16c1.11 0 2-.89 2-2V8c0-1.11-.89-2-2-2zm0 12H4V6h5.17l2 2H20v10zm-8-4h2v2h2v-2h2v-2h-2v-2h-2v2h-2z\"/>";

        private const string PeopleIcon = EmptyFrame + "<path d=\"M9 12c1.93 0 3.5-1.57 3.5-3.5S10.93 5 9 5 5.5 6.57 5.5 8.5 7.07 12 9 12zm0-5c.83 0 1.5.67 1.5 1.5S9.83 10 9 10s-1.5-.67-1.5-1.5S8.17 7 9 7zm.05 10H4.77c.99-.5 2.7-1 4.23-1 .11 0 .23.01.34.01.34-.73.93-1.33 1.64-1.81-.73-.13-1.42-.2-1.98-.2-2.34 0-7 1.17-7 3.5V19h7v-1.5c0-.17.02-.34.05-.5zm7.45-2.5c-1.84 0-5.5 1.01-5.5 3V19h11v-1.5c0-1.99-3.66-3-5.5-3zm1.21-1.82c.76-.43 1.29-1.24 1.29-2.18C19 9.12 17.88 8 16.5 8S14 9.12 14 10.5c0 .94.53 1.75 1.29 2.18.36.2.77.32 1.21.32s.85-.12 1.21-.32z\"/>";

        private const string PersonIcon = EmptyFrame + "<path d=\"M12 6c1.1 0 2 .9 2 2s-.9 2-2 2-2-.9-2-2 .9-2 2-2m0 10c2.7 0 5.8 1.29 6 2H6c.23-.72 3.31-2 6-2m0-12C9.79 4 8 5.79 8 8s1.79 4 4 4 4-1.79 4-4-1.79-4-4-4zm0 10c-2.67 0-8 1.34-8 4v2h16v-2c0-2.66-5.33-4-8-4z\"/>";

        private const string HelpIcon = EmptyFrame + "<path d=\"M19 2H5c-1.11 0-2 .9-2 2v14c0 1.1.89 2 2 2h4l3 3 3-3h4c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2zm0 16h-4.83l-.59.59L12 20.17l-1.59-1.59-.58-.58H5V4h14v14zm-8-3h2v2h-2zm1-8c1.1 0 2 .9 2 2 0 2-3 1.75-3 5h2c0-2.25 3-2.5 3-5 0-2.21-1.79-4-4-4S8 6.79 8 9h2c0-1.1.9-2 2-2z\"/>";

        private const string SettingsIcon = EmptyFrame + "<path d=\"M19.43 12.98c.04-.32.07-.64.07-.98 0-.34-.03-.66-.07-.98l2.11-1.65c.19-.15.24-.42.12-.64l-2-3.46c-.09-.16-.26-.25-.44-.25-.06 0-.12.01-.17.03l-2.49 1c-.52-.4-1.08-.73-1.69-.98l-.38-2.65C14.46 2.18 14.25 2 14 2h-4c-.25 0-.46.18-.49.42l-.38 2.65c-.61.25-1.17.59-1.69.98l-2.49-1c-.06-.02-.12-.03-.18-.03-.17 0-.34.09-.43.25l-2 3.46c-.13.22-.07.49.12.64l2.11 1.65c-.04.32-.07.65-.07.98 0 .33.03.66.07.98l-2.11 1.65c-.19.15-.24.42-.12.64l2 3.46c.09.16.26.25.44.25.06 0 .12-.01.17-.03l2.49-1c.52.4 1.08.73 1.69.98l.38 2.65c.03.24.24.42.49.42h4c.25 0 .46-.18.49-.42l.38-2.65c.61-.25 1.17-.59 1.69-.98l2.49 1c.06.02.12.03.18.03.17 0 .34-.09.43-.25l2-3.46c.12-.22.07-.49-.12-.64l-2.11-1.65zm-1.98-1.71c.04.31.05.52.05.73 0 .21-.02.43-.05.73l-.14 1.13.89.7 1.08.84-.7 1.21-1.27-.51-1.04-.42-.9.68c-.43.32-.84.56-1.25.73l-1.06.43-.16 1.13-.2 1.35h-1.4l-.19-1.35-.16-1.13-1.06-.43c-.43-.18-.83-.41-1.23-.71l-.91-.7-1.06.43-1.27.51-.7-1.21 1.08-.84.89-.7-.14-1.13c-.03-.31-.05-.54-.05-.74s.02-.43.05-.73l.14-1.13-.89-.7-1.08-.84.7-1.21 1.27.51 1.04.42.9-.68c.43-.32.84-.56 1.25-.73l1.06-.43.16-1.13.2-1.35h1.39l.19 1.35.16 1.13 1.06.43c.43.18.83.41 1.23.71l.91.7 1.06-.43 1.27-.51.7 1.21-1.07.85-.89.7.14 1.13zM12 8c-2.21 0-4 1.79-4 4s1.79 4 4 4 4-1.79 4-4-1.79-4-4-4zm0 6c-1.1 0-2-.9-2-2s.9-2 2-2 2 .9 2 2-.9 2-2 2z\"/>";

        private const string WorkIcon = EmptyFrame + "<path d=\"M20 6h-4V4c0-1.11-.89-2-2-2h-4c-1.11 0-2 .89-2 2v2H4c-1.11 0-1.99.89-1.99 2L2 19c0 1.11.89 2 2 2h16c1.11 0 2-.89 2-2V8c0-1.11-.89-2-2-2zm-6 0h-4V4h4v2z\"/>";

        private const string DashboardIcon = EmptyFrame + "<path d=\"M19 5v2h-4V5h4M9 5v6H5V5h4m10 8v6h-4v-6h4M9 17v2H5v-2h4M21 3h-8v6h8V3zM11 3H3v10h8V3zm10 8h-8v10h8V11zm-10 4H3v6h8v-6z\"/>";

        private const string ShieldIcon = EmptyFrame + "<path d=\"M12 1L3 5v6c0 5.55 3.84 10.74 9 12 5.16-1.26 9-6.45 9-12V5l-9-4zm0 10.99h7c-.53 4.12-3.28 7.79-7 8.94V12H5V6.3l7-3.11v8.8z\"/>";

        private const string AttachIcon = EmptyFrame + "<path d=\"M16.5 6v11.5c0 2.21-1.79 4-4 4s-4-1.79-4-4V5c0-1.38 1.12-2.5 2.5-2.5s2.5 1.12 2.5 2.5v10.5c0 .55-.45 1-1 1s-1-.45-1-1V6H10v9.5c0 1.38 1.12 2.5 2.5 2.5s2.5-1.12 2.5-2.5V5c0-2.21-1.79-4-4-4S7 2.79 7 5v12.5c0 3.04 2.46 5.5 5.5 5.5s5.5-2.46 5.5-5.5V6h-1.5z\"/>";

        private const string FileCopyIcon = EmptyFrame + "<path d=\"M16 1H4c-1.1 0-2 .9-2 2v14h2V3h12V1zm-1 4H8c-1.1 0-1.99.9-1.99 2L6 21c0 1.1.89 2 1.99 2H19c1.1 0 2-.9 2-2V11l-6-6zM8 21V7h6v5h5v9H8z\"/>";

        private const string ChatIcon = EmptyFrame + "<path d=\"M4 4h16v12H5.17L4 17.17V4m0-2c-1.1 0-1.99.9-1.99 2L2 22l4-4h14c1.1 0 2-.9 2-2V4c0-1.1-.9-2-2-2H4zm2 10h8v2H6v-2zm0-3h12v2H6V9zm0-3h12v2H6V6z\"/>";

        #endregion

        #region Initialization

        /// <summary>
        /// Set at the start of each OnParametersSetAsync and reused for every AuthorizeAsync call
        /// in that pass.
        /// </summary>
        private ClaimsPrincipal _authenticationStateProviderUser;

        /// <summary>
        /// View flags decide whether an individual link is rendered. They all start false, so until
        /// the checks complete, only the links with no permission condition are shown.
        /// </summary>
        private bool _canViewHangfire;
        private bool _canViewDashboards;
        private bool _canViewDocuments;
        private bool _canViewDocumentTypes;
        private bool _canViewAuditTrails;
        private bool _canViewChat;
        private bool _canViewRoles;
        private bool _canViewUsers;
        private bool _canViewSubBranches;
        private bool _canViewProjects;
        private bool _canViewProduktkategorie;
        private bool _canViewBranches;
        private bool _canViewHourlyRates;
        private bool _canViewDetailsNEEMDI;
        private bool _canViewAutomatenArten;
        private bool _canViewSystemkomponentenArten;
        private bool _canViewSystemkomponenten;
        private bool _canViewVkorg;

        /// <summary>
        /// Admin flags serve two purposes: they open a menu section, together with the matching
        /// manager flag, and a few of them also gate extra links such as the project test pages and
        /// Swagger.
        /// </summary>
        private bool _canAdminRoles;
        private bool _canAdminUsers;
        private bool _canAdminSubBranches;
        private bool _canAdminProjects;
        private bool _canAdminProduktkategorie;
        private bool _canAdminBranches;
        private bool _canAdminHourlyRates;
        private bool _canAdminDetailsNEEMDI;
        private bool _canAdminAutomatenArten;
        private bool _canAdminSystemkomponentenArten;
        private bool _canAdminSystemkomponenten;
        private bool _canAdminVkorg;

        /// <summary>
        /// Manager flags are only ever ORed with the matching admin flag, so within a section a
        /// manager permission opens exactly the same section gate as an admin permission.
        /// </summary>
        private bool _canManagerRoles;
        private bool _canManagerUsers;
        private bool _canManagerSubBranches;
        private bool _canManagerProjects;
        private bool _canManagerProduktkategorie;
        private bool _canManagerBranches;
        private bool _canManagerHourlyRates;
        private bool _canManagerDetailsNEEMDI;
        private bool _canManagerAutomatenArten;
        private bool _canManagerSystemkomponentenArten;
        private bool _canManagerSystemkomponenten;
        private bool _canManagerVkorg;


        #endregion

        /// <summary>
        /// Overrides the component's rendering so the whole menu comes from code. A single
        /// MudNavMenu is opened, and its content is produced by BuildMenuContent on each render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudNavMenu>(0);
            // The method group is cast to RenderFragment so MudNavMenu receives it as its
            // ChildContent parameter. It then runs on each render with the current flag values.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)BuildMenuContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Sequence numbers 0 to 32 are fixed literals, one per call site, so Blazor's diff can
        /// match each item across renders even when permission changes add or remove items in
        /// between.
        /// </summary>
        private void BuildMenuContent(RenderTreeBuilder builder)
        {
            // NavLinkMatch.All marks Home active only on an exact "/" match. Otherwise the root
            // prefix would match every page.
            AddNavLink(builder, 0, "/", HomeIcon, _localizer["Home"], match: NavLinkMatch.All);

            // The section header needs an admin or manager permission for projects, but the
            // Projects link also needs view. A manager with Projects.View sees the header and the
            // Projects link. A user with only Projects.View sees neither.
            if (_canAdminProjects || _canManagerProjects)
            {
                AddSubheader(builder, 1, _localizer["Projects"]);
                if (_canViewProjects)
                {
                    AddNavLink(builder, 2, "/catalog/projects", FolderIcon, _localizer["Projects"]);
                    if (_canAdminProjects)
                    {
                        // These four links are shown only to project admins, not managers. Their
                        // labels are literal text rather than localizer keys, and three of the
                        // routes carry a fixed trailing id.
                        AddNavLink(builder, 3, "/catalog/details/overview/24", FolderIcon, "Details-Testzwecke");
                        AddNavLink(builder, 4, "/catalog/charts/charts/24", FolderIcon, "Chart-Testzwecke");
                        AddNavLink(builder, 5, "/catalog/sysproj/sysproj/24", FolderIcon, "SYSPROJ-Testzwecke");
                        AddNavLink(builder, 6, "/catalog/projectsyskomp/projectsyskomp", FolderIcon, "ProjSys-Testzwecke");
                    }
                }
            }

            // Personal and Account are rendered unconditionally, so every user who sees the menu
            // gets them alongside Home.
            AddSubheader(builder, 7, _localizer["Personal"]);
            AddNavLink(builder, 8, "/account", PeopleIcon, _localizer["Account"]);

            // The Administrator header is opened by user admin or manager permission. The Users
            // and Roles links inside then depend only on their own view flags.
            if (_canAdminUsers || _canManagerUsers)
            {
                AddSubheader(builder, 9, _localizer["Administrator"]);
                if (_canViewUsers)
                {
                    AddNavLink(builder, 10, "/identity/users", PersonIcon, _localizer["Users"]);
                }
                if (_canViewRoles)
                {
                    AddNavLink(builder, 11, "/identity/roles", PersonIcon, _localizer["Roles"]);
                }
                if (_canAdminUsers)
                {
                    // Target "_blank" makes the link open in a new browser tab. Only the user
                    // admin flag controls it, not the manager flag.
                    AddNavLink(builder, 12, "/swagger/index.html", HelpIcon, _localizer["Swagger"], target: "_blank");
                }
            }

            // This gate lists admin and manager flags for five areas only. Holding a permission
            // for hourly rates or the three nested areas further down does not by itself open this
            // section.
            if (_canAdminSubBranches || _canManagerSubBranches || _canAdminProduktkategorie || _canManagerProduktkategorie || _canAdminBranches || _canManagerBranches || _canAdminDetailsNEEMDI || _canManagerDetailsNEEMDI || _canAdminVkorg || _canManagerVkorg)
            {
                // The dividers at 13 and 24 frame the Configuration block, so both appear only
                // when the block is rendered.
                AddDivider(builder, 13);
                AddSubheader(builder, 14, _localizer["Configuration"]);
                if (_canViewSubBranches)
                {
                    AddNavLink(builder, 15, "/catalog/subbranches", SettingsIcon, _localizer["SubBranches"]);
                }
                if (_canViewBranches)
                {
                    AddNavLink(builder, 16, "/catalog/branches", SettingsIcon, _localizer["Branches"]);
                }
                if (_canViewProduktkategorie)
                {
                    AddNavLink(builder, 17, "/catalog/produktkategorie", SettingsIcon, _localizer["Produktkategorie"]);
                }
                // The hourly-rates link needs its view flag plus the outer gate. Its own admin and
                // manager flags play no part in rendering.
                if (_canViewHourlyRates)
                {
                    AddNavLink(builder, 18, "/catalog/hourlyrates", SettingsIcon, _localizer["HourlyRates"]);
                }
                if (_canViewDetailsNEEMDI)
                {
                    AddNavLink(builder, 19, "/catalog/detailsneemdi", SettingsIcon, _localizer["DetailsNEEMDI"]);
                }
                if (_canViewVkorg)
                {
                    AddNavLink(builder, 20, "/catalog/vkorg/vkorg", SettingsIcon, _localizer["Vkorg"]);
                }
                // The three links below need the outer gate, this inner gate and their own view
                // flag. For example, a user holding only AutomatenArten.Admin and
                // AutomatenArten.View sees none of them, because the outer condition is false.
                if (_canAdminAutomatenArten || _canManagerAutomatenArten || _canAdminSystemkomponentenArten || _canManagerSystemkomponentenArten || _canAdminSystemkomponenten || _canManagerSystemkomponenten)
                {
                    if (_canViewAutomatenArten)
                    {
                        AddNavLink(builder, 21, "/catalog/automatenarten/automatenarten", SettingsIcon, _localizer["AutomatenArten"]);
                    }
                    if (_canViewSystemkomponentenArten)
                    {
                        AddNavLink(builder, 22, "/catalog/systemkomponentenarten/systemkomponentenarten", SettingsIcon, _localizer["SystemkomponentenArt"]);
                    }
                    if (_canViewSystemkomponenten)
                    {
                        AddNavLink(builder, 23, "/catalog/systemkomponente/systemkomponenten", SettingsIcon, _localizer["Systemkomponenten"]);
                    }
                }
                // Closes the Configuration block, separating it from the view-only links that
                // follow.
                AddDivider(builder, 24);
            }

            // Hangfire, Dashboard and Audit Trails depend only on their view flags and appear
            // without a subheader. Hangfire opens in a new tab.
            if (_canViewHangfire)
            {
                AddNavLink(builder, 25, "/jobs", WorkIcon, _localizer["Hangfire"], target: "_blank");
            }
            if (_canViewDashboards)
            {
                AddNavLink(builder, 26, "/dashboard", DashboardIcon, _localizer["Dashboard"]);
            }
            if (_canViewAuditTrails)
            {
                AddNavLink(builder, 27, "/audit-trails", ShieldIcon, _localizer["Audit Trails"]);
            }

            // The subheader appears when at least one of the two document links will be rendered,
            // so it is never shown above an empty group.
            if (_canViewDocuments || _canViewDocumentTypes)
            {
                AddSubheader(builder, 28, _localizer["Document Management"]);
                if (_canViewDocuments)
                {
                    AddNavLink(builder, 29, "/document-store", AttachIcon, _localizer["Document Store"]);
                }
                if (_canViewDocumentTypes)
                {
                    AddNavLink(builder, 30, "/document-types", FileCopyIcon, _localizer["Document Types"]);
                }
            }

            // A single flag controls both the Communication subheader and the Chat link.
            if (_canViewChat)
            {
                AddSubheader(builder, 31, _localizer["Communication"]);
                AddNavLink(builder, 32, "/chat", ChatIcon, _localizer["Chat"]);
            }
        }

        /// <summary>
        /// Emits one MudNavLink. Match and Target are optional: null leaves the attribute out so
        /// the component keeps its own default, while Href, Icon and text are always set.
        /// </summary>
        private static void AddNavLink(RenderTreeBuilder builder, int sequence, string href, string icon, string text, NavLinkMatch? match = null, string target = null)
        {
            // Opening a region under the caller's sequence lets the inner sequence numbers restart
            // at 0 for each helper call without clashing with other items in the same parent.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudNavLink>(0);
            builder.AddAttribute(1, "Href", href);
            // The skipped attributes keep their fixed numbers 2 and 3. Leaving one out only omits
            // a frame, so the numbering of Icon and ChildContent stays stable.
            if (match.HasValue)
            {
                builder.AddAttribute(2, "Match", match.Value);
            }
            if (target != null)
            {
                builder.AddAttribute(3, "Target", target);
            }
            builder.AddAttribute(4, "Icon", icon);
            // The lambda captures the label text and renders it as the link's child content each
            // time the fragment runs.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits a MudListSubheader section heading using the same region scheme as AddNavLink, so
        /// its inner numbering starts at 0.
        /// </summary>
        private static void AddSubheader(RenderTreeBuilder builder, int sequence, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudListSubheader>(0);
            // Utility classes add top margin and a negative bottom margin, pulling the following
            // links up toward the heading.
            builder.AddAttribute(1, "Class", "mt-2 mb-n2");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Emits an empty MudDivider inside its own region. It takes no parameters, so only the
        /// sequence varies between calls.
        /// </summary>
        private static void AddDivider(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudDivider>(0);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Runs whenever the component receives parameters, rechecking all permissions each time.
        /// Because the checks are awaited, ComponentBase renders once before they finish, with the
        /// previous or default false flags, and again after this task completes with the new flags.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            // Fetching the principal first is required, because every check that follows is
            // evaluated against it.
            _authenticationStateProviderUser = await _stateProvider.GetAuthenticationStateProviderUserAsync();

            // Each call evaluates one named policy, and the checks run sequentially, one awaited
            // call after another. A failed check leaves its flag false, which hides the matching
            // link.
            _canViewHangfire = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Hangfire.View")).Succeeded;
            _canViewDashboards = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Dashboards.View")).Succeeded;
            _canViewDocuments = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Documents.View")).Succeeded;
            _canViewDocumentTypes = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.DocumentTypes.View")).Succeeded;
            _canViewAuditTrails = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.AuditTrails.View")).Succeeded;
            _canViewRoles = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Roles.View")).Succeeded;
            _canViewUsers = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Users.View")).Succeeded;
            _canViewChat = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Communication.Chat")).Succeeded;
            _canViewSubBranches = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.SubBranches.View")).Succeeded;
            _canViewProjects = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Projects.View")).Succeeded;
            _canViewProduktkategorie = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Produktkategorie.View")).Succeeded;
            _canViewBranches = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Branches.View")).Succeeded;
            _canViewHourlyRates = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.HourlyRate.View")).Succeeded;
            _canViewDetailsNEEMDI = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.DetailsNEEMDI.View")).Succeeded;
            _canViewAutomatenArten = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.AutomatenArten.View")).Succeeded;
            _canViewSystemkomponentenArten = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.SystemkomponentenArt.View")).Succeeded;
            _canViewSystemkomponenten = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Systemkomponente.View")).Succeeded;
            _canViewVkorg = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.VkOrg.View")).Succeeded;

            // Admin und Manager ist gleichgestellt
            _canAdminRoles = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Roles.Admin")).Succeeded;
            // The admin-level checks follow the same pattern, using the ".Admin" policy name for
            // each area. Their results feed the section gates in BuildMenuContent.
            _canAdminUsers = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Users.Admin")).Succeeded;
            _canAdminSubBranches = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.SubBranches.Admin")).Succeeded;
            _canAdminProjects = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Projects.Admin")).Succeeded;
            _canAdminProduktkategorie = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Produktkategorie.Admin")).Succeeded;
            _canAdminBranches = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Branches.Admin")).Succeeded;
            _canAdminHourlyRates = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.HourlyRate.Admin")).Succeeded;
            _canAdminDetailsNEEMDI = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.DetailsNEEMDI.Admin")).Succeeded;
            _canAdminAutomatenArten = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.AutomatenArten.Admin")).Succeeded;
            _canAdminSystemkomponentenArten = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.SystemkomponentenArt.Admin")).Succeeded;
            _canAdminSystemkomponenten = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Systemkomponente.Admin")).Succeeded;
            _canAdminVkorg = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.VkOrg.Admin")).Succeeded;

            // Admin und Manager ist gleichgestellt
            _canManagerRoles = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Roles.Manager")).Succeeded;
            // The manager-level checks mirror the admin block area by area with ".Manager" policy
            // names. Each result is ORed with its admin counterpart in the section gates.
            _canManagerUsers = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Users.Manager")).Succeeded;
            _canManagerSubBranches = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.SubBranches.Manager")).Succeeded;
            _canManagerProjects = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Projects.Manager")).Succeeded;
            _canManagerProduktkategorie = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Produktkategorie.Manager")).Succeeded;
            _canManagerBranches = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Branches.Manager")).Succeeded;
            _canManagerHourlyRates = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.HourlyRate.Manager")).Succeeded;
            _canManagerDetailsNEEMDI = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.DetailsNEEMDI.Manager")).Succeeded;
            _canManagerAutomatenArten = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.AutomatenArten.Manager")).Succeeded;
            _canManagerSystemkomponentenArten = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.SystemkomponentenArt.Manager")).Succeeded;
            _canManagerSystemkomponenten = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.Systemkomponente.Manager")).Succeeded;
            _canManagerVkorg = (await _authorizationService.AuthorizeAsync(_authenticationStateProviderUser, "Permissions.VkOrg.Manager")).Succeeded;

        }
    }
}
