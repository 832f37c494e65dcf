using AngleSharp.Dom;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.PSKomp.Commands;
using Processcostv3.Client.Extensions;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Domain.Enums;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;

namespace Processcostv3.Tests
{
    /// <summary>
    /// A bUnit context with the client's services, its HttpClient and hub on the in-process server,
    /// and local storage holding the given token.
    /// </summary>
    public sealed class ClientContext : BunitContext
    {
        public static readonly TimeSpan Wait = TimeSpan.FromSeconds(30);

        public ClientContext(ServerFixture server, string token = null)
        {
            JSInterop.Mode = JSRuntimeMode.Loose;
            if (token != null)
            {
                JSInterop.Setup<string>("localStorage.getItem", BlazorHeroStateProvider.TokenKey).SetResult(token);
            }
            Services.AddClientServices(new Uri("http://localhost/"));
            // bUnit's stand-in authorization service would otherwise win over the client's TryAdd.
            Services.AddTransient<IAuthorizationService, DefaultAuthorizationService>();
            Services.AddScoped(sp => new HttpClient(new AuthenticationHeaderHandler(sp.GetRequiredService<ILocalStorageService>()) { InnerHandler = server.Server.CreateHandler() })
            {
                BaseAddress = server.Server.BaseAddress
            });
            Services.AddSingleton(_ => new HubConnectionBuilder()
                .WithUrl(new Uri(server.Server.BaseAddress, ApiRoutes.Hub), o =>
                {
                    o.Transports = HttpTransportType.LongPolling;
                    o.HttpMessageHandlerFactory = _ => server.Server.CreateHandler();
                })
                .Build());
            Services.AddCascadingValue(sp => sp.GetRequiredService<HubConnection>());
        }

        /// <summary>
        /// Renders the component and waits until its start has run to the end, where pages and
        /// dialogs connect the hub.
        /// </summary>
        public IRenderedComponent<T> RenderLoaded<T>(Action<ComponentParameterCollectionBuilder<T>> parameters = null)
            where T : IComponent
        {
            var cut = Render(parameters ?? (_ => { }));
            WaitLoaded(cut);
            return cut;
        }

        private void WaitLoaded<T>(IRenderedComponent<T> cut)
            where T : IComponent
        {
            var hub = Services.GetRequiredService<HubConnection>();
            cut.WaitForAssertion(() => Assert.Equal(HubConnectionState.Connected, hub.State), Wait);
        }

        /// <summary>
        /// Shows the dialog through the client's IDialogService inside rendered providers.
        /// </summary>
        public async Task<(IRenderedComponent<MudDialogProvider> Provider, IDialogReference Dialog)> ShowAsync<TDialog>(DialogParameters parameters)
            where TDialog : IComponent
        {
            Render<MudPopoverProvider>();
            var provider = Render<MudDialogProvider>();
            IDialogReference dialog = null;
            await provider.InvokeAsync(async () => dialog = await Services.GetRequiredService<IDialogService>().ShowAsync<TDialog>("", parameters));
            WaitLoaded(provider);
            return (provider, dialog);
        }

        /// <summary>
        /// Enters a value into the MudBlazor field with the given label.
        /// </summary>
        public static async Task EnterAsync<T>(IRenderedComponent<T> cut, string label, string value)
            where T : IComponent
        {
            cut.WaitForAssertion(() => Assert.Contains(cut.FindAll(".mud-input-control"), c => c.QuerySelector("label")?.TextContent.Trim() == label), Wait);
            await cut.InvokeAsync(() => cut.FindAll(".mud-input-control").First(c => c.QuerySelector("label")?.TextContent.Trim() == label).QuerySelector("input").ChangeAsync(value));
        }

        /// <summary>
        /// Chooses a value in the MudSelect with the given label, as picking its item does.
        /// </summary>
        public static async Task ChooseAsync<TValue>(IRenderedComponent<MudDialogProvider> cut, string label, TValue value)
        {
            var select = cut.FindComponents<MudSelect<TValue>>().First(s => s.Instance.Label == label);
            await cut.InvokeAsync(() => select.Instance.ValueChanged.InvokeAsync(value));
        }

        /// <summary>
        /// Submits the form of the button with the given text once the button is enabled.
        /// </summary>
        public static async Task SubmitAsync<T>(IRenderedComponent<T> cut, string button)
            where T : IComponent
        {
            IElement Button() => cut.FindAll("button").First(b => b.TextContent.Trim() == button);
            cut.WaitForAssertion(() => Assert.False(Button().HasAttribute("disabled")), Wait);
            await cut.InvokeAsync(() => Button().Closest("form").SubmitAsync());
        }

        /// <summary>
        /// Creates a project whose process data give 60 per order step for ordering and invoicing
        /// (cost 120), a purchase volume of 1000, and the given PSKomp links, as the signed-in user.
        /// </summary>
        public static async Task<int> CreateProjectAsync(HttpClient client, PerBes period, params (int Komp, decimal Value)[] links)
        {
            var command = new AddEditProjectsCommand { Company = "Chart AG", SAP_Kundennummer = 1, Man_PLZ = 1, ProduktkategorieId = 1, SubBrancheId = 1, Manuell_Bestellung = 60, Manuell_PeriodeBestellung = period, Manuell_Einkaufsvolumen = 1000m };
            foreach (var property in typeof(AddEditProjectsCommand).GetProperties().Where(p => p.PropertyType == typeof(decimal?) && p.GetValue(command) == null))
            {
                property.SetValue(command, 0m);
            }
            command.DpBBest = command.DpBRechnungseingang = 1m;
            command.SmBest = command.SmRechnungseingang = 60m;
            var id = (await (await client.PostAsJsonAsync(ApiRoutes.Projects, command)).Content.ReadFromJsonAsync<Result<int>>()).Data;
            foreach (var (komp, value) in links)
            {
                await client.PostAsJsonAsync(ApiRoutes.PSKomp, new CreatePSKompCommands(id, komp, value));
            }
            return id;
        }
    }
}
