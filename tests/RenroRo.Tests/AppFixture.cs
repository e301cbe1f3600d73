using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Android.Host;
using BookingServer;
using Microsoft.Extensions.DependencyInjection;
using RenroRo.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenroRo.Tests
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    /// <summary>
    /// One app per test run, as the host example starts it: the booking stand-in server in this
    /// process on a free port, the app's data in a new folder, the launcher's first screen up.
    /// </summary>
    public sealed class AppFixture
    {
        public AppFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            App.Start(Path.Combine(Path.GetTempPath(), "renroro-tests-" + Guid.NewGuid().ToString("N")), "http://127.0.0.1:" + port);
            Phone.Screen();
        }

        public ServerStore Store => App.Server.Services.GetRequiredService<ServerStore>();
    }
}
