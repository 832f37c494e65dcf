/*
 * Renders the client's Blazor pages and dialogs with bUnit against the real server and checks both
 * the rendered text and what the server stored. Each test signs in through a ClientContext and
 * creates its own project over HTTP with a separately signed-in HttpClient. It then renders a page
 * with that project's id and reads table rows, donut labels or the component's state. Dialog tests
 * fill fields, submit, wait for the dialog result, and confirm the save by sending a query
 * straight to the server's mediator. Every class in the collection shares one server and database,
 * so each test looks only at the projects and components it created itself.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Queries.GetById;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.AddEdit;
using Processcostv3.Application.Features.ProjectSyskomp.Queries.GetAll;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Application.Features.Systemkomponente.Commands.AddEdit;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Client.Pages.Catalog;
using Processcostv3.Client.Pages.Catalog.ProjectSyskomp;
using Processcostv3.Client.Pages.Catalog.Systemkomponente;
using Processcostv3.Domain.Enums;
using Processcostv3.Infrastructure.Models.Identity;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;
using ChartsPage = Processcostv3.Client.Pages.Catalog.Charts.Charts;
using OverviewPage = Processcostv3.Client.Pages.Catalog.Details.Overview;
using SysProjPage = Processcostv3.Client.Pages.Catalog.SysProj.SysProj;

namespace Processcostv3.Tests
{
    /// <summary>
    /// The client's pages and dialogs through the real managers against the in-process server.
    /// The test projects of ClientContext.CreateProjectAsync cost 120 a month (60 for ordering,
    /// 60 for invoicing) with a purchase volume of 1000; the seeded prices: 23 = 5, 47-50 =
    /// 400/700/1000/1300, 51-54 = 300/550/800/1050, 55 = 250, 56 = 20, 60 = 15, 62 = 500.
    /// </summary>
    [Collection(ServerCollection.Name)]
    public class PageTests
    {
        /// <summary>
        /// One fixture instance is shared across the collection, so data stored by earlier tests
        /// stays in the database for later ones.
        /// </summary>
        private readonly ServerFixture _server;

        public PageTests(ServerFixture server)
        {
            _server = server;
        }

        private async Task<ClientContext> SignedInAsync()
        {
            // Each call fetches a new admin token and builds a separate ClientContext, so two
            // contexts in one test render independently.
            return new ClientContext(_server, await _server.GetTokenAsync());
        }

        /// <summary>
        /// Changes a saved project as its edit dialog does: reads its model, changes it and posts it.
        /// </summary>
        private static async Task UpdateProjectAsync(HttpClient client, int id, Action<AddEditProjectsCommand> change)
        {
            // The GET returns the same model the edit dialog loads, wrapped in Result, so every
            // field not touched by change is posted back unchanged and the server keeps it.
            var model = (await client.GetFromJsonAsync<Result<AddEditProjectsCommand>>($"{ApiRoutes.Projects}/{id}")).Data;
            change(model);
            // The response is not checked; a failed save only shows up in the assertions that
            // follow.
            await client.PostAsJsonAsync(ApiRoutes.Projects, model);
        }

        private static string Row<T>(IRenderedComponent<T> cut, string label)
            where T : IComponent
        {
            // Returns the whole text of the first table row containing the label, so callers
            // assert with Contains. First throws if no row matches.
            return cut.FindAll("tr").First(r => r.TextContent.Contains(label)).TextContent;
        }

        [Fact]
        public async Task Charts_renders_the_four_donuts_computed_from_the_project_and_its_links()
        {
            await using var ctx = await SignedInAsync();
            var client = await _server.CreateSignedInClientAsync();
            var id = await ClientContext.CreateProjectAsync(client, PerBes.Monat, (23, 5m));
            // RenderLoaded is given the project id as the page's prodID parameter.
            var charts = ctx.RenderLoaded<ChartsPage>(p => p.Add(c => c.prodID, id));

            // Each donut shows the saving of the variant's monthly cost against the project's 120.
            // Component 23 (price 5, value 5) adds 25 to the storage sum and a 5 % surcharge of 50.
            string Saving(decimal cost) => ((120d - (double)cost) * 100 / 120d).ToString("F2") + "%";
            // Worked case for iStorage: 60 + 2475 / 500 / 12 (0.4125) + 50 = 110.4125, a saving of
            // about 7.99 %. RFID: 60 + 13.61 + 50 = 123.61, about -3.01 %, so a saving can be
            // negative.
            var expected = new[]
            {
                ("iStorage", Saving(60m + (25m + 2450m) / 500 / 12 + 50m)),
                ("RFID", Saving(60m + 2450m / 15 / 12 + 50m)),
                ("iStorage/RFID", Saving(60m + (25m + 2450m) / 500 / 12 + 2450m / 15 / 12 + 50m)),
                ("SECO", Saving(60m + 20m + 250m / 3)),
            };
            // C formats with the current culture, the same culture the rendered page uses, so the
            // currency text matches.
            Assert.Contains(120m.ToString("C"), Row(charts, "Procurement process costs"));
            foreach (var (tab, saving) in expected)
            {
                // The tab is clicked through InvokeAsync so the handler runs on the renderer's
                // dispatcher. Tabs are matched by their exact trimmed text, because "iStorage" is
                // also contained in "iStorage/RFID".
                await charts.InvokeAsync(() => charts.FindAll(".mud-tab").First(t => t.TextContent.Trim() == tab).ClickAsync(new()));
                // WaitForAssertion retries until the re-render after the tab switch shows the
                // expected percentage among the donut labels.
                charts.WaitForAssertion(() => Assert.Contains(saving, charts.FindAll("text.donut-inner-text").Select(t => t.TextContent.Trim())));
            }
        }

        [Fact]
        public async Task Charts_of_an_unknown_project_shows_empty_details_and_few_orders_give_no_time_saving()
        {
            await using var ctx = await SignedInAsync();
            var client = await _server.CreateSignedInClientAsync();
            var id = await ClientContext.CreateProjectAsync(client, PerBes.Monat);
            // Two step minutes for 20 orders are 40 minutes, below one hour.
            await UpdateProjectAsync(client, id, p => p.Manuell_Bestellung = 20);

            // With 40 minutes saved, the time difference stays 0 instead of becoming a fraction of
            // an hour.
            Assert.Equal(0m, ctx.RenderLoaded<ChartsPage>(p => p.Add(c => c.prodID, id)).Instance.GetDetails().timeDifPercent);
            // A separate signed-in context renders the page for int.MaxValue, an id no test
            // project gets.
            await using var unknown = await SignedInAsync();
            var empty = unknown.RenderLoaded<ChartsPage>(p => p.Add(c => c.prodID, int.MaxValue));
            Assert.Equal(0m, empty.Instance.GetDetails().ProCost);
            // Even with all details 0, the page still draws its donuts with inner text.
            empty.WaitForAssertion(() => Assert.NotEmpty(empty.FindAll("text.donut-inner-text")));
        }

        /// <summary>
        /// The four counts sit on both sides of the tier limits, so each row picks the next
        /// handheld (47-50) and scanner (51-54) price. For example, count 9 gives 1000 + 20 = 1020
        /// and (800 + 250) / 3 = 350.
        /// </summary>
        [Theory]
        [InlineData(2.9, 400, 300)]
        [InlineData(5.9, 700, 550)]
        [InlineData(9, 1000, 800)]
        [InlineData(10, 1300, 1050)]
        public async Task Charts_prices_the_devices_by_the_tier_of_component_57(double count, int handheld, int scanner)
        {
            await using var ctx = await SignedInAsync();
            var client = await _server.CreateSignedInClientAsync();
            var id = await ClientContext.CreateProjectAsync(client, PerBes.Monat, (57, (decimal)count));

            var details = ctx.RenderLoaded<ChartsPage>(p => p.Add(c => c.prodID, id)).Instance.GetDetails();

            // The handheld (47-50) plus monthly maintenance 20; the scanner (51-54) plus set-up 250, a third.
            Assert.Equal(handheld + 20m, details.Seco_Bereitstellungsgebuhr);
            // The scanner share is a decimal division, so for 2.9 the expected value is 550 / 3,
            // with no rounding.
            Assert.Equal((scanner + 250m) / 3, details.Seco_Implementierung);
        }

        /// <summary>
        /// Maintenance is 240 per piece and 240 / 12 = 20 per month. The same project priced per
        /// piece gives a provision fee of 2450 / 500 = 4.90, and monthly 4.90 / 12.
        /// </summary>
        [Theory]
        [InlineData(PerBes.Stk, 1, 240)]
        [InlineData(PerBes.Monat, 12, 20)]
        public async Task Charts_divides_per_piece_once_and_monthly_by_twelve_more(PerBes period, int months, int maintenance)
        {
            await using var ctx = await SignedInAsync();
            var client = await _server.CreateSignedInClientAsync();
            var id = await ClientContext.CreateProjectAsync(client, period);

            var charts = ctx.RenderLoaded<ChartsPage>(p => p.Add(c => c.prodID, id));

            // The fixed 2450 of the storage sum over the label price 500 of component 62.
            Assert.Contains((2450m / 500 / months).ToString("C"), Row(charts, "Provision fee"));
            // RFID divides the same 2450 by the price 15 of component 60: 163.33 per piece, or
            // 13.61 a month.
            Assert.Equal(2450m / 15 / months, charts.Instance.GetDetails().RFID_Bereitstellungsgebuhr);
            Assert.Equal(maintenance, charts.Instance.GetDetails().Seco_Bereitstellungsgebuhr);
        }

        [Fact]
        public async Task Charts_prices_for_a_creator_of_org_2_with_the_RN_price_or_else_the_default_price()
        {
            // The org-2 user is created in the server's own scope with UserManager, so it can sign
            // in through the token endpoint like any other user. The user name must be unused in
            // the shared database, or Succeeded is false.
            using (var scope = _server.Services.CreateScope())
            {
                var user = new BlazorHeroUser { UserName = "org2@processcost.local", Email = "org2@processcost.local", EmailConfirmed = true, vkOrgId = 2 };
                Assert.True((await scope.ServiceProvider.GetRequiredService<UserManager<BlazorHeroUser>>().CreateAsync(user, "Org2Pass123!")).Succeeded);
            }
            // This client sends the org-2 user's token, so the components and the project it
            // creates belong to that user.
            var org2 = _server.CreateClient();
            org2.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await _server.GetTokenAsync("org2@processcost.local", "Org2Pass123!"));
            // Creates a component owned by the org-2 user and returns the new id from
            // Result<int>.Data. Only the RN price differs between the two calls.
            async Task<int> Component(decimal rnPrice)
            {
                var command = new AddEditSystemkomponenteCommand { Name = "Org2 Regal", Version = 1, AutomatenArtenId = 1, SystemkomponentenArtenId = 1, DefaultPrice = 100m, RNDefaultPrice = rnPrice };
                return (await (await org2.PostAsJsonAsync(ApiRoutes.Systemkomponente, command)).Content.ReadFromJsonAsync<Result<int>>()).Data;
            }
            // A per-piece project with one unit of each new component, so no division by 12
            // applies.
            var id = await ClientContext.CreateProjectAsync(org2, PerBes.Stk, (await Component(0m), 1m), (await Component(200m), 1m));
            // The page is rendered by the admin, yet vkOrg comes from the project's creator: the
            // assertion below expects 2.
            await using var ctx = await SignedInAsync();

            var charts = ctx.RenderLoaded<ChartsPage>(p => p.Add(c => c.prodID, id));

            // RN price 0 falls back to the default 100; the other is priced at its RN price 200.
            Assert.Equal(2, charts.Instance.vkOrg);
            // (100 + 200 + 2450) / 500 = 5.50.
            Assert.Contains(((100m + 200m + 2450m) / 500).ToString("C"), Row(charts, "Provision fee"));
        }

        [Fact]
        public async Task Overview_renders_the_totals_of_the_project()
        {
            await using var ctx = await SignedInAsync();
            var client = await _server.CreateSignedInClientAsync();
            var id = await ClientContext.CreateProjectAsync(client, PerBes.Monat);
            // Master data and three goods-receipt steps at their own rates; the rates of the
            // second supplier selection and of goods acceptance stay 0.
            await UpdateProjectAsync(client, id, p =>
            {
                // One rate assignment for all four steps; paired with 60 below, each of them costs
                // 60.
                p.DpBStammdatenpflege = p.DpBWarepruefen = p.DpBWareverbuchen = p.DpBWareeinver = 1m;
                p.SmStammdatenpflege = p.SmWarepruefen = p.SmWareverbuchen = p.SmWareeinver = 60m;
            });

            var overview = ctx.RenderLoaded<OverviewPage>(p => p.Add(o => o.prodID, id));

            // The 120 of the test project stays split 60 for ordering and 60 for invoicing. Master
            // data adds 60 to supplier selection and the three goods-receipt steps add 3 × 60 =
            // 180, which gives 360 in total.
            Assert.Contains(60m.ToString("C"), Row(overview, "Summe Lieferantenauswahl"));
            Assert.Contains(60m.ToString("C"), Row(overview, "Summe Bestellung"));
            Assert.Contains(180m.ToString("C"), Row(overview, "Summe Wareneingang"));
            Assert.Contains(60m.ToString("C"), Row(overview, "Summe Rechnung"));
            Assert.Contains(360m.ToString("C"), Row(overview, "Prozesskosten der Beschaffung"));
        }

        [Fact]
        public async Task SysProj_save_adds_the_ticked_link_at_its_price_updates_a_changed_quantity_and_removes_the_unticked()
        {
            await using var ctx = await SignedInAsync();
            var client = await _server.CreateSignedInClientAsync();
            var id = await ClientContext.CreateProjectAsync(client, PerBes.Monat, (47, 1m), (59, 2m));
            // A second editable row on the devices card.
            var extra = new AddEditSystemkomponenteCommand { Name = "Zusatzmenge", Version = 1, AutomatenArtenId = 3, SystemkomponentenArtenId = 6 };
            var extraId = (await (await client.PostAsJsonAsync(ApiRoutes.Systemkomponente, extra)).Content.ReadFromJsonAsync<Result<int>>()).Data;
            var page = ctx.RenderLoaded<SysProjPage>(p => p.Add(s => s.prodID, id));
            // Finds a checkbox label by its exact trimmed text. The quantity inputs are reached by
            // climbing from the label to the enclosing .mud-paper.
            IElement Box(string name) => page.FindAll("label.mud-checkbox").First(l => l.TextContent.Trim() == name);

            // Each change goes through InvokeAsync so the bound handlers run on the renderer. The
            // unticked row's link is missing from the expected result below.
            await page.InvokeAsync(() => Box("Handlesegerät bis 2").QuerySelector("input").ChangeAsync(false));
            await page.InvokeAsync(() => Box("Zubehör").QuerySelector("input").ChangeAsync(true));
            await page.InvokeAsync(() => Box("Menge").Closest(".mud-paper").QuerySelector("input.mud-input-slot").ChangeAsync("3"));
            await page.InvokeAsync(() => Box("Zusatzmenge").Closest(".mud-paper").QuerySelector("input.mud-input-slot").ChangeAsync("4"));
            // Save stores all the changes at once; nothing reaches the server before this point.
            await ClientContext.SubmitAsync(page, "Save");

            // Zubehör (99) has no stored row and is added at its catalog price 75; a quantity typed
            // into a row ticks that row.
            var links = (await _server.Send(new GetAllPSKompQuery())).Data.Where(l => l.ProjectId == id).OrderBy(l => l.SystemkomponentenId);
            Assert.Equal(new[] { (59, 3m), (99, 75m), (extraId, 4m) }, links.Select(l => (l.SystemkomponentenId, l.Value)));
        }

        [Fact]
        public async Task SysProj_of_an_unknown_project_shows_no_cards_and_the_project_dialog_opens_without_a_postal_code()
        {
            await using var ctx = await SignedInAsync();
            var client = await _server.CreateSignedInClientAsync();
            var id = await ClientContext.CreateProjectAsync(client, PerBes.Monat);
            await UpdateProjectAsync(client, id, p => p.Man_PLZ = null);

            await using var unknown = await SignedInAsync();
            // An unknown id gives no cards at all, so no checkbox labels are rendered.
            Assert.Empty(unknown.RenderLoaded<SysProjPage>(p => p.Add(s => s.prodID, int.MaxValue)).FindAll("label.mud-checkbox"));

            // MudBlazor dialogs and popovers are only shown when their providers are rendered in
            // the same context, so both are rendered before the page.
            ctx.Render<MudPopoverProvider>();
            var provider = ctx.Render<MudDialogProvider>();
            var page = ctx.RenderLoaded<SysProjPage>(p => p.Add(s => s.prodID, id));
            // The click waits for the dialog to close, so it is not awaited.
            _ = page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent.Trim() == "Project").ClickAsync(new()));
            // Waits up to ClientContext.Wait for the dialog to show its PLZ field, which proves it
            // opened with a null postal code.
            provider.WaitForAssertion(() => Assert.Contains(provider.FindAll("label"), l => l.TextContent.Trim() == "PLZ"), ClientContext.Wait);
        }

        [Fact]
        public async Task Project_dialog_saves_a_new_project_with_its_defaults_and_an_edit_keeps_them()
        {
            await using var ctx = await SignedInAsync();
            var client = await _server.CreateSignedInClientAsync();
            // ShowAsync returns the dialog provider to search for fields and the dialog reference
            // whose Result completes when the dialog closes.
            var (provider, dialog) = await ctx.ShowAsync<AddEditProjectsModal>(new DialogParameters { { nameof(AddEditProjectsModal.AddEditProjectModel), new AddEditProjectsCommand() } });
            await ClientContext.EnterAsync(provider, "SAP_Kundennummer", "4711");
            await ClientContext.EnterAsync(provider, "Firma", "Dialog GmbH");
            await ClientContext.EnterAsync(provider, "PLZ", "12345");
            // The order matters: Branche is chosen after a first SubBranche, then SubBranche is
            // changed again.
            await ClientContext.ChooseAsync(provider, "Produktkategorie", 1);
            await ClientContext.ChooseAsync(provider, "SubBranche", 2);
            await ClientContext.ChooseAsync(provider, "Branche", 3);
            await ClientContext.ChooseAsync(provider, "SubBranche", 1);
            await ClientContext.ChooseAsync(provider, "Manuell_Klassifizierung", Klassifizierung.einheitlich_manuell);
            await ClientContext.SubmitAsync(provider, "Save");
            // WaitAsync keeps a dialog that never closes from hanging the test.
            Assert.False((await dialog.Result.WaitAsync(ClientContext.Wait)).Canceled);

            // The browser goes to the new project's overview.
            var id = int.Parse(ctx.Services.GetRequiredService<NavigationManager>().Uri.Split('/').Last());
            var project = (await _server.Send(new GetProjectsByIdQuery { Id = id })).Data;
            Assert.Equal("Dialog GmbH", project.Company);
            // The change of the SubBranche cleared the Branche chosen before, so the default is saved.
            Assert.Equal(28, project.BrancheId);
            // Step time of the classification (EMValue 6) and the hourly default of part 1 (45).
            Assert.Equal(6m, project.DpBBedarfsermittlung);
            Assert.Equal(45m, project.SmBedarfsermittlung);
            Assert.Equal(45m, project.TeilManValue1);

            // The edit dialog gets the model the server now holds, as the page would pass it.
            var model = (await client.GetFromJsonAsync<Result<AddEditProjectsCommand>>($"{ApiRoutes.Projects}/{id}")).Data;
            (provider, dialog) = await ctx.ShowAsync<AddEditProjectsModal>(new DialogParameters { { nameof(AddEditProjectsModal.AddEditProjectModel), model } });
            await ClientContext.EnterAsync(provider, "Firma", "Dialog AG");
            await ClientContext.SubmitAsync(provider, "Update");
            Assert.False((await dialog.Result.WaitAsync(ClientContext.Wait)).Canceled);

            project = (await _server.Send(new GetProjectsByIdQuery { Id = id })).Data;
            Assert.Equal("Dialog AG", project.Company);
            // The customer number entered as text "4711" is stored as a number and survives the
            // edit.
            Assert.Equal(4711, project.SAP_Kundennummer);
            // The defaults set at creation are not recomputed or lost when the project is updated.
            Assert.Equal(6m, project.DpBBedarfsermittlung);
            Assert.Equal(45m, project.SmBedarfsermittlung);
            Assert.Equal(45m, project.TeilManValue1);
        }

        [Fact]
        public async Task Component_dialog_saves_a_component()
        {
            await using var ctx = await SignedInAsync();
            // The type ids are given in the model, so the dialog only needs the name and the
            // price.
            var model = new AddEditSystemkomponenteCommand { Version = 1, AutomatenArtenId = 1, SystemkomponentenArtenId = 1 };
            var (provider, dialog) = await ctx.ShowAsync<AddEditSystemkomponentenModal>(new DialogParameters { { nameof(AddEditSystemkomponentenModal.AddEditSystemkomponentenModel), model } });

            await ClientContext.EnterAsync(provider, "Name", "Dialogregal");
            await ClientContext.EnterAsync(provider, "DefaultPrice", "12");
            await ClientContext.SubmitAsync(provider, "Save");

            Assert.False((await dialog.Result.WaitAsync(ClientContext.Wait)).Canceled);
            // Single throws if the name occurs more than once, so no other test in the shared
            // database may create a component with this name.
            Assert.Equal(12m, (await _server.Send(new GetAllSystemkomponenteN1Query())).Data.Single(s => s.Name == "Dialogregal").DefaultPrice);
        }

        [Fact]
        public async Task ProjectSyskomp_dialog_saves_a_link_of_the_project()
        {
            await using var ctx = await SignedInAsync();
            var client = await _server.CreateSignedInClientAsync();
            var id = await ClientContext.CreateProjectAsync(client, PerBes.Monat);
            // The dialog opens pre-filled with component 23 and value 4. The prodID parameter ties
            // the saved link to the project.
            var (provider, dialog) = await ctx.ShowAsync<AddEditProjectSyskompModal>(new DialogParameters
            {
                { nameof(AddEditProjectSyskompModal.AddEditProjectSyskompModel), new AddEditProjectSyskompCommand { SystemkomponentenId = 23, Value = 4m } },
                { nameof(AddEditProjectSyskompModal.prodID), id },
            });

            await ClientContext.SubmitAsync(provider, "Save");

            Assert.False((await dialog.Result.WaitAsync(ClientContext.Wait)).Canceled);
            // The link is searched among all stored links, matched by project, component and
            // value.
            Assert.Contains((await _server.Send(new GetAllProjectSyskompQuery())).Data, l => l.ProjectId == id && l.SystemkomponentenId == 23 && l.Value == 4m);
        }
    }
}
