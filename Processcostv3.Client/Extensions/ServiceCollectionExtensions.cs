/*
 * Registers the Blazor client's services in one call. These are the UI components, local storage,
 * localization, permission-based authorization, the authentication state provider, one HttpClient
 * that carries the stored token, the HTTP managers for identity and catalog, and validators for
 * three add/edit commands. Local storage is the state shared between AuthenticationHeaderHandler
 * and BlazorHeroStateProvider, which both read the token under the same key. Services are resolved
 * only when first needed, so what matters is that each one is registered here, not the order of
 * the calls.
 */
using System;
using System.Net.Http;
using Blazored.LocalStorage;
using FluentValidation;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.SubBranche.Commands.AddEdit;
using Processcostv3.Application.Features.VkOrg.Commands.AddEdit;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Catalog.AutomatenArten;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Branche;
using Processcostv3.Client.Infrastructure.Managers.Catalog.DetailsNEEMDI;
using Processcostv3.Client.Infrastructure.Managers.Catalog.HourlyRate;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Produktkategorie;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Projects;
using Processcostv3.Client.Infrastructure.Managers.Catalog.ProjectSyskomp;
using Processcostv3.Client.Infrastructure.Managers.Catalog.PSKomp;
using Processcostv3.Client.Infrastructure.Managers.Catalog.SubBranche;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Systemkomponente;
using Processcostv3.Client.Infrastructure.Managers.Catalog.SystemkomponentenArt;
using Processcostv3.Client.Infrastructure.Managers.Identity.Account;
using Processcostv3.Client.Infrastructure.Managers.Identity.Authentication;
using Processcostv3.Client.Infrastructure.Managers.Identity.Users;
using Processcostv3.Client.Infrastructure.Managers.Interceptors;
using Processcostv3.Client.Infrastructure.Managers.Preferences;
using Processcostv3.Client.Infrastructure.Validators;
using Processcostv3.Shared.Constants.Permission;

namespace Processcostv3.Client.Extensions
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Every service of the client, with the HttpClient on the host's address.
        /// </summary>
        public static IServiceCollection AddClientServices(this IServiceCollection services, Uri baseAddress)
        {
            services.AddMudServices();
            services.AddBlazoredLocalStorage();
            services.AddLocalization();
            services.AddAuthorizationCore(options =>
            {
                // AuthorizeAsync throws on an unknown policy name, so every permission gets one.
                foreach (var permission in Permissions.GetRegisteredPermissions())
                {
                    // Each loop pass gets its own permission variable, so each policy requires its
                    // own value. The claim type "Permission" must match a JSON property name in
                    // the token's payload, because BlazorHeroStateProvider uses property names as
                    // claim types.
                    options.AddPolicy(permission, policy => policy.RequireClaim("Permission", permission));
                }
            });
            services.AddScoped<BlazorHeroStateProvider>();
            // Forwards AuthenticationStateProvider to the same scoped instance as the concrete
            // type. A MarkUserAsChanged call on BlazorHeroStateProvider therefore reaches the
            // provider that the authorization components listen to. Without the forwarding there
            // would be two separate instances.
            services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<BlazorHeroStateProvider>());
            // Handler chain: AuthenticationHeaderHandler adds the bearer header, then
            // HttpClientHandler sends the request. A DelegatingHandler without an InnerHandler
            // throws when sending. BaseAddress lets the managers pass the relative ApiRoutes
            // paths.
            services.AddScoped(sp => new HttpClient(new AuthenticationHeaderHandler(sp.GetRequiredService<ILocalStorageService>()) { InnerHandler = new HttpClientHandler() })
            {
                BaseAddress = baseAddress
            });

            // Managers are transient, and each one receives the scoped HttpClient above through
            // its constructor.
            services.AddTransient<IAuthenticationManager, AuthenticationManager>();
            services.AddTransient<IUserManager, UserManager>();
            services.AddTransient<IAccountManager, AccountManager>();
            services.AddTransient<IHttpInterceptorManager, HttpInterceptorManager>();
            services.AddTransient<ClientPreferenceManager>();
            services.AddTransient<IProjectsManager, ProjectsManager>();
            services.AddTransient<ISystemkomponenteManager, SystemkomponenteManager>();
            services.AddTransient<IPSKompManager, PSKompManager>();
            services.AddTransient<IProjectSyskompManager, ProjectSyskompManager>();
            services.AddTransient<ISystemkomponentenArtManager, SystemkomponentenArtManager>();
            services.AddTransient<IAutomatenArtenManager, AutomatenArtenManager>();
            services.AddTransient<IBrancheManager, BrancheManager>();
            services.AddTransient<ISubBrancheManager, SubBrancheManager>();
            services.AddTransient<IProduktkategorieManager, ProduktkategorieManager>();
            services.AddTransient<IHourlyRateManager, HourlyRateManager>();
            services.AddTransient<IDetailsNEEMDIManager, DetailsNEEMDIManager>();

            // Resolving IValidator<T> for these three command types yields the client validators;
            // no other command type has a validator registered here.
            services.AddTransient<IValidator<AddEditProjectsCommand>, AddEditProjectsCommandValidator>();
            services.AddTransient<IValidator<AddEditSubBrancheCommand>, AddEditSubBrancheCommandValidator>();
            services.AddTransient<IValidator<AddEditVkOrgCommands>, AddEditVkOrgCommandsValidator>();
            return services;
        }
    }
}
