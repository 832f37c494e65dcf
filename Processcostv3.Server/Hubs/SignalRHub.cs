/*
 * A client calling UpdateDashboardAsync makes every other connected client, but not itself,
 * receive "UpdateDashboard".
 */
using Microsoft.AspNetCore.SignalR;
using System.Threading.Tasks;

namespace Processcostv3.Server.Hubs
{
    public class SignalRHub : Hub
    {
        public async Task UpdateDashboardAsync()
        {
            await Clients.Others.SendAsync("UpdateDashboard");
        }
    }
}
