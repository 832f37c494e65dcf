/*
 * Renders the client's NavMenu and Login components with bUnit, backed by the in-process server
 * through ClientContext. The first test compares the menu built from the admin's real token with
 * one built from a hand-made token that carries no permission. The second drives the login form
 * with a wrong and then a right password and checks what lands in localStorage.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Processcostv3.Client.Infrastructure.Authentication;
using Processcostv3.Client.Pages;
using Processcostv3.Client.Shared;
using System.Buffers.Text;
using System.Collections.Generic;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Processcostv3.Tests
{
    /// <summary>
    /// The client's start pieces rendered with bUnit, signed in through the in-process server.
    /// </summary>
    [Collection(ServerCollection.Name)]
    public class ClientTests
    {
        private readonly ServerFixture _server;

        public ClientTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task NavMenu_shows_the_project_links_to_the_admin_and_none_to_a_user_without_permissions()
        {
            await using (var admin = new ClientContext(_server, await _server.GetTokenAsync()))
            {
                var menu = admin.Render<NavMenu>();
                // The links may appear only after an asynchronous step, so the check is retried
                // until ClientContext.Wait runs out.
                menu.WaitForAssertion(() => Assert.NotEmpty(menu.FindAll("a[href='/catalog/projects']")), ClientContext.Wait);
                Assert.NotEmpty(menu.FindAll("a[href='/catalog/charts/charts/24']"));
            }

            // The state provider reads only the token's payload: a user id and no permission.
            var payload = JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, string> { [ClaimTypes.NameIdentifier] = "plain-user" });
            // The token has the three dot-separated parts the provider splits, and its last part
            // is not a valid signature.
            await using var user = new ClientContext(_server, "e30." + Base64Url.EncodeToString(payload) + ".x");
            var plain = user.Render<NavMenu>();
            // Proves the menu got its user from the token kept in localStorage.
            user.JSInterop.VerifyInvoke("localStorage.getItem");
            Assert.NotEmpty(plain.FindAll("a[href='/account']"));
            Assert.Empty(plain.FindAll("a[href^='/catalog']"));
        }

        [Fact]
        public async Task Login_stores_the_token_for_good_credentials_and_none_for_a_wrong_password()
        {
            await using var ctx = new ClientContext(_server);
            var login = ctx.Render<Login>();
            await ClientContext.EnterAsync(login, "E-mail", ServerFixture.AdminEmail);
            await ClientContext.EnterAsync(login, "Password", "wrong");
            await login.InvokeAsync(() => login.Find("form").SubmitAsync());
            // A refused sign-in must leave localStorage untouched.
            ctx.JSInterop.VerifyNotInvoke("localStorage.setItem");

            await ClientContext.EnterAsync(login, "Password", ServerFixture.AdminPassword);
            await login.InvokeAsync(() => login.Find("form").SubmitAsync());
            var stored = ctx.JSInterop.VerifyInvoke("localStorage.setItem");
            Assert.Equal(BlazorHeroStateProvider.TokenKey, stored.Arguments[0]);
            // The stored value is the token as JSON text, so it is deserialized before its three
            // JWT parts are counted.
            Assert.Equal(3, JsonSerializer.Deserialize<string>((string)stored.Arguments[1]).Split('.').Length);
            // A successful login navigates to the site root.
            Assert.Equal("http://localhost/", ctx.Services.GetRequiredService<NavigationManager>().Uri);
        }
    }
}
