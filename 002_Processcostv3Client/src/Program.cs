using System;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using FluentValidation;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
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

namespace Processcostv3.Client
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            builder.RootComponents.Add<App>("#app");

            builder.Services.AddMudServices();
            builder.Services.AddBlazoredLocalStorage();
            builder.Services.AddLocalization();
            builder.Services.AddAuthorizationCore(options =>
            {
                // AuthorizeAsync throws on an unknown policy name, so every permission gets one.
                foreach (var permission in Permissions.GetRegisteredPermissions())
                {
                    options.AddPolicy(permission, policy => policy.RequireClaim("Permission", permission));
                }
            });
            builder.Services.AddScoped<BlazorHeroStateProvider>();
            builder.Services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<BlazorHeroStateProvider>());
            builder.Services.AddScoped(sp => new HttpClient(new AuthenticationHeaderHandler(sp.GetRequiredService<ILocalStorageService>()) { InnerHandler = new HttpClientHandler() })
            {
                BaseAddress = new Uri(builder.HostEnvironment.BaseAddress)
            });

            builder.Services.AddTransient<IAuthenticationManager, AuthenticationManager>();
            builder.Services.AddTransient<IUserManager, UserManager>();
            builder.Services.AddTransient<IAccountManager, AccountManager>();
            builder.Services.AddTransient<IHttpInterceptorManager, HttpInterceptorManager>();
            builder.Services.AddTransient<ClientPreferenceManager>();
            builder.Services.AddTransient<IProjectsManager, ProjectsManager>();
            builder.Services.AddTransient<ISystemkomponenteManager, SystemkomponenteManager>();
            builder.Services.AddTransient<IPSKompManager, PSKompManager>();
            builder.Services.AddTransient<IProjectSyskompManager, ProjectSyskompManager>();
            builder.Services.AddTransient<ISystemkomponentenArtManager, SystemkomponentenArtManager>();
            builder.Services.AddTransient<IAutomatenArtenManager, AutomatenArtenManager>();
            builder.Services.AddTransient<IBrancheManager, BrancheManager>();
            builder.Services.AddTransient<ISubBrancheManager, SubBrancheManager>();
            builder.Services.AddTransient<IProduktkategorieManager, ProduktkategorieManager>();
            builder.Services.AddTransient<IHourlyRateManager, HourlyRateManager>();
            builder.Services.AddTransient<IDetailsNEEMDIManager, DetailsNEEMDIManager>();

            builder.Services.AddTransient<IValidator<AddEditProjectsCommand>, AddEditProjectsCommandValidator>();
            builder.Services.AddTransient<IValidator<AddEditSubBrancheCommand>, AddEditSubBrancheCommandValidator>();
            builder.Services.AddTransient<IValidator<AddEditVkOrgCommands>, AddEditVkOrgCommandsValidator>();

            await builder.Build().RunAsync();
        }
    }
}
