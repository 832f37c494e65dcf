/*
 * Exercises the running API over HTTP and SignalR as a client would: sign-in, user lookup,
 * save-read-delete cycles per controller, error results, seeded lists, paging and the hub. All
 * tests share one server through the collection fixture. For that reason they pick unique names or
 * look for their own ids instead of counting whole tables. Controllers answer with the Result
 * wrapper, so most checks read Succeeded, Data and Messages from the body rather than the status
 * code.
 */
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Queries.GetAll;
using Processcostv3.Application.Features.Project.Queries.GetById;
using Processcostv3.Application.Features.PSKomp.Commands;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Application.Responses.Identity;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Processcostv3.Tests
{
    /// <summary>
    /// The API as the client reaches it: sign-in, the controllers and the hub.
    /// </summary>
    [Collection(ServerCollection.Name)]
    public class ApiTests
    {
        private readonly ServerFixture _server;

        public ApiTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task Sign_in_gives_a_token_a_wrong_password_none_and_no_token_is_refused()
        {
            // GetTokenAsync is expected to return null rather than throw when the password is
            // refused.
            Assert.False(string.IsNullOrEmpty(await _server.GetTokenAsync()));
            Assert.Null(await _server.GetTokenAsync(password: "wrong"));

            // A client from CreateClient carries no token, so the branch list must answer 401.
            var anonymous = await _server.CreateClient().GetAsync(ApiRoutes.Branche);
            Assert.Equal(HttpStatusCode.Unauthorized, anonymous.StatusCode);
        }

        [Fact]
        public async Task User_lookup_returns_the_sales_organisation()
        {
            var client = await _server.CreateSignedInClientAsync();
            var token = await _server.GetTokenAsync();
            // A JWT's payload is its second dot-separated part, in base64url, which
            // Convert.FromBase64String does not accept as it is.
            var payload = token.Split('.')[1];
            // Maps '-' and '_' back to '+' and '/' and pads to a multiple of four: a 10-character
            // payload gets (4 - 10 % 4) % 4 = 2 '=' signs, a 12-character one (4 - 0) % 4 = 0.
            payload = payload.Replace('-', '+').Replace('_', '/').PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            var claims = JsonDocument.Parse(Convert.FromBase64String(payload)).RootElement;
            // The test expects the token to carry the id under the full ClaimTypes.NameIdentifier
            // URI as its JSON key.
            var userId = claims.GetProperty(System.Security.Claims.ClaimTypes.NameIdentifier).GetString();

            var user = await client.GetFromJsonAsync<Result<UserResponse>>($"{ApiRoutes.User}/{userId}");

            // The seeded admin is expected to belong to sales organisation 1.
            Assert.Equal(1, user.Data.vkOrgId);
            Assert.Equal(ServerFixture.AdminEmail, user.Data.Email);
        }

        /// <summary>
        /// Each row gives a route, a body to post and the field whose value must come back
        /// unchanged; the ProjectSyskomp body's projectId of 0 is replaced in the test by a freshly
        /// created project.
        /// </summary>
        public static IEnumerable<object[]> SavedItems()
        {
            yield return new object[] { ApiRoutes.SubBranche, new { subBrancheName = "Api Unterbranche" }, "subBrancheName" };
            yield return new object[] { ApiRoutes.Systemkomponente, new { name = "Api Regal", automatenArtenId = 1, systemkomponentenArtenId = 1, defaultPrice = 5m }, "name" };
            yield return new object[] { ApiRoutes.SystemkomponentenArt, new { name = "Api Art" }, "name" };
            yield return new object[] { ApiRoutes.ProjectSyskomp, new { projectId = 0, systemkomponentenId = 23, value = 4m }, "systemkomponentenId" };
        }

        [Theory]
        [MemberData(nameof(SavedItems))]
        public async Task Controller_saves_reads_back_and_fails_on_an_unknown_id(string route, object body, string field)
        {
            var client = await _server.CreateSignedInClientAsync();
            // A project link needs an existing project, so one is created first and its id is put
            // into a new body.
            if (route == ApiRoutes.ProjectSyskomp)
            {
                var project = await client.PostAsJsonAsync(ApiRoutes.Projects, new AddEditProjectsCommand { Company = "Api Syskomp", ProduktkategorieId = 1, SubBrancheId = 1 });
                var projectId = (await project.Content.ReadFromJsonAsync<Result<int>>()).Data;
                body = new { projectId, systemkomponentenId = 23, value = 4m };
            }

            var saved = await (await client.PostAsJsonAsync(route, body)).Content.ReadFromJsonAsync<Result<int>>();
            Assert.True(saved.Succeeded);
            var read = await client.GetFromJsonAsync<JsonElement>($"{route}/{saved.Data}");
            // The posted body is serialized with the web defaults, whose camelCase names match the
            // API's JSON, and both sides are compared as text. This avoids typing each body; the
            // chosen fields are names and an id, whose text is the same on both sides.
            Assert.Equal(JsonSerializer.SerializeToElement(body, JsonSerializerOptions.Web).GetProperty(field).ToString(), read.GetProperty("data").GetProperty(field).ToString());

            var deleted = await (await client.DeleteAsync($"{route}/{saved.Data}")).Content.ReadFromJsonAsync<Result<int>>();
            Assert.True(deleted.Succeeded);
            // Deleting the same id a second time must fail with a message, which checks the
            // unknown-id path.
            var unknown = await (await client.DeleteAsync($"{route}/{saved.Data}")).Content.ReadFromJsonAsync<Result<int>>();
            Assert.False(unknown.Succeeded);
            Assert.NotEmpty(unknown.Messages);
        }

        [Fact]
        public async Task Project_and_VkOrg_saved_show_in_their_lists_and_unknown_deletes_fail()
        {
            var client = await _server.CreateSignedInClientAsync();
            var project = await (await client.PostAsJsonAsync(ApiRoutes.Projects, new AddEditProjectsCommand { Company = "Api Projekt", ProduktkategorieId = 1, SubBrancheId = 1 })).Content.ReadFromJsonAsync<Result<int>>();
            var read = await client.GetFromJsonAsync<Result<GetProjectsByIdResponse>>($"{ApiRoutes.Projects}/{project.Data}");
            Assert.Equal("Api Projekt", read.Data.Company);

            var org = await (await client.PostAsJsonAsync(ApiRoutes.VkOrg, new { vkOrgName = "Api Org" })).Content.ReadFromJsonAsync<Result<int>>();
            var orgs = await client.GetFromJsonAsync<JsonElement>(ApiRoutes.VkOrg);
            Assert.Contains(orgs.GetProperty("data").EnumerateArray(), o => o.GetProperty("id").GetInt32() == org.Data);

            foreach (var route in new[] { ApiRoutes.Projects, ApiRoutes.VkOrg })
            {
                var unknown = await (await client.DeleteAsync($"{route}/999999")).Content.ReadFromJsonAsync<Result<int>>();
                Assert.False(unknown.Succeeded);
                Assert.NotEmpty(unknown.Messages);
            }
        }

        [Fact]
        public async Task Save_the_database_refuses_comes_back_as_a_failed_Result_with_its_message()
        {
            var client = await _server.CreateSignedInClientAsync();

            // The body lacks the ids a Systemkomponente needs, so the save is refused by the
            // database, and the test expects a 500 whose body is still a failed Result.
            var response = await client.PostAsJsonAsync(ApiRoutes.Systemkomponente, new { name = "Ohne Art" });

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            var result = await response.Content.ReadFromJsonAsync<Result<int>>();
            Assert.False(result.Succeeded);
            Assert.NotEmpty(result.Messages);
        }

        [Fact]
        public async Task Lists_of_the_dialogs_return_the_seeded_rows()
        {
            var client = await _server.CreateSignedInClientAsync();
            // Systemkomponente and Projects answer their full lists under /all; the route is
            // passed as the assertion's message to tell which one failed.
            foreach (var route in new[] { ApiRoutes.Branche, ApiRoutes.Produktkategorie, ApiRoutes.HourlyRate, ApiRoutes.DetailsNEEMDI, ApiRoutes.AutomatenArten, ApiRoutes.Systemkomponente + "/all", ApiRoutes.Projects + "/all" })
            {
                var list = await client.GetFromJsonAsync<JsonElement>(route);
                Assert.True(list.GetProperty("succeeded").GetBoolean(), route);
            }
            var rates = await client.GetFromJsonAsync<JsonElement>(ApiRoutes.HourlyRate);
            Assert.Equal(5, rates.GetProperty("data").GetArrayLength());
        }

        [Fact]
        public async Task Paged_project_list_searches_and_orders_over_http()
        {
            var client = await _server.CreateSignedInClientAsync();
            // The shared prefix Httpsearch keeps rows of other tests out of the search.
            foreach (var company in new[] { "Httpsearch A", "Httpsearch B" })
            {
                await client.PostAsJsonAsync(ApiRoutes.Projects, new AddEditProjectsCommand { Company = company, ProduktkategorieId = 1, SubBrancheId = 1 });
            }

            // The search text is lower case while the names are not, so the match must ignore
            // case; Company desc puts B before A.
            var page = await client.GetFromJsonAsync<PaginatedResult<GetAllProjectsResponse>>($"{ApiRoutes.Projects}?pageNumber=1&pageSize=10&searchString=httpsearch&orderBy=Company desc");

            Assert.Equal(new[] { "Httpsearch B", "Httpsearch A" }, page.Data.Select(p => p.Company));
        }

        [Fact]
        public async Task PSKomp_link_created_listed_and_removed_over_http()
        {
            var client = await _server.CreateSignedInClientAsync();
            var project = await (await client.PostAsJsonAsync(ApiRoutes.Projects, new AddEditProjectsCommand { Company = "Api Link", ProduktkategorieId = 1, SubBrancheId = 1 })).Content.ReadFromJsonAsync<Result<int>>();

            // The command's arguments are the project id, Systemkomponente 48 and the value 7.
            await client.PostAsJsonAsync(ApiRoutes.PSKomp, new CreatePSKompCommands(project.Data, 48, 7m));
            var links = await client.GetFromJsonAsync<Result<List<GetAllPSKompResponse>>>(ApiRoutes.PSKomp);
            Assert.Equal(7m, links.Data.Single(l => l.ProjectId == project.Data && l.SystemkomponentenId == 48).Value);

            // A link is removed by its project id and Systemkomponente id in the path, not by an
            // id of its own.
            await client.DeleteAsync($"{ApiRoutes.PSKomp}/{project.Data}/48");
            links = await client.GetFromJsonAsync<Result<List<GetAllPSKompResponse>>>(ApiRoutes.PSKomp);
            Assert.DoesNotContain(links.Data, l => l.ProjectId == project.Data);
        }

        [Fact]
        public async Task Hub_call_of_one_client_is_heard_by_another()
        {
            // Each connection uses long polling over the fixture's own handler, so it reaches the
            // in-process server without a network socket.
            HubConnection Connect() => new HubConnectionBuilder()
                .WithUrl(new Uri(_server.Server.BaseAddress, ApiRoutes.Hub), options =>
                {
                    options.Transports = HttpTransportType.LongPolling;
                    options.HttpMessageHandlerFactory = _ => _server.Server.CreateHandler();
                })
                .Build();
            await using var sender = Connect();
            await using var listener = Connect();
            // TrySetResult lets a repeated broadcast arrive without throwing; the first one
            // completes the task.
            var heard = new TaskCompletionSource<bool>();
            listener.On("UpdateDashboard", () => heard.TrySetResult(true));
            await sender.StartAsync();
            await listener.StartAsync();

            // The sender calls the hub method, and the test expects the hub to answer with
            // UpdateDashboard to other clients, the listener included.
            await sender.SendAsync("UpdateDashboardAsync");

            // WaitAsync throws TimeoutException after ten seconds, so a broadcast that never
            // arrives fails the test instead of hanging it.
            Assert.True(await heard.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        }
    }
}
