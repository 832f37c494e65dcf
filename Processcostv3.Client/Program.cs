/*
 * Starts the Blazor WebAssembly client. It mounts App on the element that matches the #app
 * selector, registers the client services with the host's base address given as a Uri, then builds
 * and runs the host.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Processcostv3.Client.Extensions;

namespace Processcostv3.Client
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var builder = WebAssemblyHostBuilder.CreateDefault(args);
            builder.RootComponents.Add<App>("#app");
            builder.Services.AddClientServices(new Uri(builder.HostEnvironment.BaseAddress));
            await builder.Build().RunAsync();
        }
    }
}
