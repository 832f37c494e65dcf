using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.SignalR.Client;
using Processcostv3.Shared.Constants.Routes;

namespace Processcostv3.Client.Extensions
{
    public static class HubExtensions
    {
        /// <summary>
        /// Builds the connection to the server's hub when there is none yet.
        /// </summary>
        public static HubConnection TryInitialize(this HubConnection hubConnection, NavigationManager navigationManager)
        {
            if (hubConnection == null)
            {
                hubConnection = new HubConnectionBuilder()
                    .WithUrl(navigationManager.ToAbsoluteUri(ApiRoutes.Hub))
                    .Build();
            }
            return hubConnection;
        }
    }
}
