/*
 * Starts the program in-process against a PostgreSQL test database that is dropped beforehand, and
 * gives tests tokens, signed-in HTTP clients and direct mediator access. The constructor runs
 * before the host is built, so the drop always happens before the program's own start;
 * ConfigureWebHost points that start at the test database. ServerCollection makes xUnit build one
 * instance and share it with every test class in the collection.
 */
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Processcostv3.Application.Requests.Identity;
using Processcostv3.Application.Responses.Identity;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Xunit;

namespace Processcostv3.Tests
{
    /// <summary>
    /// The real server in-process on a fresh test database, migrated and seeded by its own start.
    /// </summary>
    public class ServerFixture : WebApplicationFactory<Program>
    {
        public const string AdminEmail = "admin@processcost.local";
        public const string AdminPassword = "Admin123!";
        private const string ConnectionString = "Host=localhost;Port=5432;Database=processcostv3_test;Username=postgres;Password=postgres";

        public ServerFixture()
        {
            // Clears pooled connections first, because open connections to the test database would
            // otherwise still be in the pool when it is dropped.
            NpgsqlConnection.ClearAllPools();
            // Connects to the postgres maintenance database, since a database cannot be dropped
            // over a connection to itself.
            using var connection = new NpgsqlConnection("Host=localhost;Port=5432;Database=postgres;Username=postgres;Password=postgres");
            connection.Open();
            // FORCE ends any other sessions still connected, and IF EXISTS makes the first run on
            // a clean server succeed.
            using var command = new NpgsqlCommand("DROP DATABASE IF EXISTS processcostv3_test WITH (FORCE)", connection);
            command.ExecuteNonQuery();
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            // Overrides the program's connection setting, so the host only ever uses the freshly
            // created test database.
            builder.UseSetting("ConnectionStrings:DefaultConnection", ConnectionString);
        }

        /// <summary>
        /// Sends a command or query as the program's own mediator does, in a request scope.
        /// </summary>
        public async Task<TResponse> Send<TResponse>(IRequest<TResponse> request)
        {
            // A new scope per call gives each request its own scoped services, disposed when the
            // call returns.
            using var scope = Services.CreateScope();
            return await scope.ServiceProvider.GetRequiredService<IMediator>().Send(request);
        }

        public async Task<string> GetTokenAsync(string email = AdminEmail, string password = AdminPassword)
        {
            // Uses an unauthenticated client; the token endpoint only needs the credentials.
            var response = await CreateClient().PostAsJsonAsync(ApiRoutes.Token, new TokenRequest { Email = email, Password = password });
            var result = await response.Content.ReadFromJsonAsync<Result<TokenResponse>>();
            // A failed sign-in leaves Data null, so the token is null and not an exception.
            return result.Data?.Token;
        }

        public async Task<HttpClient> CreateSignedInClientAsync()
        {
            var client = CreateClient();
            // Every client made here signs in as the admin.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await GetTokenAsync());
            return client;
        }
    }

    /// <summary>
    /// Test classes tagged with this collection name share a single ServerFixture, and xUnit runs
    /// them one after another rather than in parallel.
    /// </summary>
    [CollectionDefinition(Name)]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
        public const string Name = "server";
    }
}
