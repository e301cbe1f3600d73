using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BookingServer
{
    /// <summary>
    /// Stands in for the booking web API and the Google map web APIs: one ASP.NET Core process
    /// that keeps its state in memory and reads its fixed data from data.json beside it.
    /// </summary>
    public class BookingServerApp
    {
        /// <summary>
        /// Builds and starts the server on the given address. The store is registered as a
        /// service, so a test can reach the state through app.Services.
        /// </summary>
        public static async Task<WebApplication> StartAsync(string url)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            var store = ServerStore.Load(Path.Combine(AppContext.BaseDirectory, "data.json"));
            builder.Services.AddSingleton(store);
            var app = builder.Build();

            var api = new BookingApi(store);
            AppSessionRoutes.Map(api, store);
            RegistrationRoutes.Map(api, store);
            CustomerAppRoutes.Map(api, store);
            CustomerRoutes.Map(api, store);
            AccountRoutes.Map(api, store);
            BookingRoutes.Map(api, store);
            CreditCardRoutes.Map(api, store);
            Gateways.Map(app, api, store);
            app.MapMethods("{**path}", new[] { "POST", "PUT" }, new RequestDelegate(api.HandleAsync));
            app.MapGet("{**path}", new RequestDelegate(new GoogleApi(store).HandleAsync));

            await app.StartAsync();
            Console.WriteLine("Booking server listening on " + url);
            return app;
        }
    }
}
