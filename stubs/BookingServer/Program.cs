using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace BookingServer
{
    /// <summary>
    /// Starts the booking server stand-in on the address given by --urls or ASPNETCORE_URLS.
    /// </summary>
    public class Program
    {
        public static async Task Main(string[] args)
        {
            var settings = new ConfigurationBuilder().AddEnvironmentVariables("ASPNETCORE_").AddCommandLine(args).Build();
            var app = await BookingServerApp.StartAsync(settings["urls"] ?? "http://127.0.0.1:5080");
            await app.WaitForShutdownAsync();
        }
    }
}
