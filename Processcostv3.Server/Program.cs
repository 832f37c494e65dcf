/*
 * Builds and starts the server. It registers the application services, a PostgreSQL context,
 * Identity with roles, JWT bearer authentication and SignalR, then migrates and seeds the database
 * before serving. Each request passes the exception handler, the client's files, authentication
 * and authorization, then reaches a controller, the hub or the index.html fallback. The empty
 * public partial Program makes the generated entry-point class public, so a test host can
 * reference it.
 */
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Application.Interfaces.Services;
using Processcostv3.Application.Mappings;
using Processcostv3.Infrastructure.Contexts;
using Processcostv3.Infrastructure.Models.Identity;
using Processcostv3.Infrastructure.Repositories;
using Processcostv3.Infrastructure.Seeding;
using Processcostv3.Infrastructure.Services;
using Processcostv3.Server.Hubs;
using Processcostv3.Server.Services;
using Processcostv3.Shared.Constants.Routes;
using Processcostv3.Shared.Wrapper;
using System.Security.Claims;
using System.Text;

var builder = WebApplication.CreateBuilder(args);
// The client's files come from its build output in every environment, not in Development only.
builder.WebHost.UseStaticWebAssets();
var services = builder.Services;

// Handlers and profiles are taken only from the assembly holding CatalogProfile; a request whose
// handler lives elsewhere finds none.
services.AddMediatR(cfg => cfg.RegisterServicesFromAssembly(typeof(CatalogProfile).Assembly));
services.AddAutoMapper(typeof(CatalogProfile).Assembly);
services.AddLazyCache();
services.AddLocalization();

// The connection string is read when the context is built, so a test host's setting wins.
services.AddDbContext<BlazorHeroContext>((provider, options) =>
    options.UseNpgsql(provider.GetRequiredService<IConfiguration>().GetConnectionString("DefaultConnection")));

services.AddHttpContextAccessor();
services.AddScoped<ICurrentUserService, CurrentUserService>();
services.AddScoped(typeof(IUnitOfWork<>), typeof(UnitOfWork<>));
services.AddScoped<IPSKompRepository, PSKompRepository>();
services.AddScoped<IBrancheRepository, BrancheRepository>();
services.AddScoped<IPSKompService, PSKompService>();
// It is registered so that the startup scope below can resolve it.
services.AddScoped<DatabaseSeeder>();

services.AddIdentityCore<BlazorHeroUser>()
    .AddRoles<IdentityRole>()
    .AddEntityFrameworkStores<BlazorHeroContext>();

services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
    .AddJwtBearer(options =>
    {
        // With mapping turned off, claims keep the types TokenController wrote, so ClaimTypes.Role
        // and ClaimTypes.Email below match them.
        options.MapInboundClaims = false;
        options.TokenValidationParameters = new TokenValidationParameters
        {
            ValidateIssuerSigningKey = true,
            IssuerSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(builder.Configuration["JwtSecret"])),
            ValidateIssuer = false,
            ValidateAudience = false,
            RoleClaimType = ClaimTypes.Role,
            NameClaimType = ClaimTypes.Email
        };
    });
services.AddAuthorization();
services.AddControllers();
services.AddSignalR();

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    // Migration runs before seeding so the seeder meets the current schema; if either fails,
    // startup stops.
    scope.ServiceProvider.GetRequiredService<BlazorHeroContext>().Database.Migrate();
    await scope.ServiceProvider.GetRequiredService<DatabaseSeeder>().SeedAsync();
}

// An unhandled exception is answered with a failed Result carrying its message, as the client reads every answer.
app.UseExceptionHandler(error => error.Run(async context =>
{
    context.Response.StatusCode = StatusCodes.Status500InternalServerError;
    await context.Response.WriteAsJsonAsync(new Result { Messages = { context.Features.Get<IExceptionHandlerFeature>().Error.Message } });
}));

// The client: its framework files, its static files and index.html for every other path.
app.UseBlazorFrameworkFiles();
app.UseStaticFiles();

// Authentication comes before authorization so [Authorize] sees the token's user; the static files
// above are served before either runs.
app.UseAuthentication();
app.UseAuthorization();

app.MapControllers();
// SignalRHub carries no [Authorize], so connecting to it needs no token.
app.MapHub<SignalRHub>(ApiRoutes.Hub);
// The fallback has the lowest routing priority, so only paths that nothing else matches, unknown
// API paths included, get index.html.
app.MapFallbackToFile("index.html");

app.Run();

public partial class Program
{
}
