using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Android.Host;
using BookingServer;
using Microsoft.Extensions.DependencyInjection;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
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

        public static GlobalBookerModel Model => GlobalBookerModel.Instance;

        /// <summary>
        /// Signs out if signed in, then opens the app again from the launcher: the signed-out
        /// screen.
        /// </summary>
        public void StartSignedOut()
        {
            if (Model.LoginState == LoginState.LoggedIn || Model.LoginState == LoginState.InRegistration)
                Call(done => Model.Logout(done));
            Restart();
            Phone.WaitFor(screen => screen.Contains("[LoggedOutActivity]"));
        }

        /// <summary>
        /// Signs in as the given customer if not yet signed in, then opens the app again from the
        /// launcher: it logs in again by itself and shows the home map, the disclaimer closed.
        /// </summary>
        public string StartSignedIn(string email = "jane@example.com", string password = "secret123")
        {
            if (Model.LoginState != LoginState.LoggedIn || Model.Customer?.Email != email)
            {
                if (Model.LoginState == LoginState.LoggedIn || Model.LoginState == LoginState.InRegistration)
                    Call(done => Model.Logout(done));
                Call(done => Model.EmailLogin(email, password, false, true, (state, message) => done()));
            }
            Restart();
            var screen = Phone.WaitFor(s => s.Contains("[HomeActivity]") && s.Contains("txtPickUpAddress"));
            if (screen.Contains("[dialog]") && Phone.Shows("btnOk"))
                Phone.Tap("btnOk");
            return Phone.Screen();
        }

        /// <summary>
        /// Closes every screen the way the app does (their fragment stacks cleared, which a new
        /// process would start without) and opens the app again from the launcher.
        /// </summary>
        internal static void Restart()
        {
            Device.Run(() =>
            {
                foreach (var activity in Device.Activities)
                    FragmentsManager.Instance.ClearBackStack(activity as Android.Support.V7.App.AppCompatActivity);
            });
            Device.Restart();
        }

        /// <summary>
        /// Runs a model call on the UI thread and waits for its callback.
        /// </summary>
        public static void Call(Action<Action> call)
        {
            using (var done = new ManualResetEventSlim())
            {
                Device.Run(() => call(done.Set));
                Assert.True(done.Wait(15000), "no callback");
            }
            Device.WaitIdle();
        }
    }
}
