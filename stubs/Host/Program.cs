// The host example: does Android's part for the app on this machine. It starts the booking
// stand-in server, points the app at it, starts the app and prints its screen, then reads one
// action a line: tap ID, type ID TEXT, enter ID, item LIST-ID N, swipe LIST-ID N, menu ITEM-ID,
// back, restart, map LAT LON, location LAT LON, link URL, facebook ID FIRST LAST,
// deny-permissions, wait MS, screen, quit.
using System;
using System.Globalization;
using System.IO;
using Android.Host;

namespace RenroRo.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Path.GetFullPath(args.Length > 0 ? args[0] : "renroro-data");
            App.Start(data, Environment.GetEnvironmentVariable("RENRORO_SERVER_URL") ?? "http://127.0.0.1:5080");
            Console.Write(Phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                if (line == "quit")
                    break;
                try
                {
                    if (App.Act(line))
                        Console.Write(Phone.Screen());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("! " + (ex.InnerException ?? ex).Message);
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Starting the app against the stand-in server, and the typed actions; tests call the same.
    /// </summary>
    public static class App
    {
        /// <summary>
        /// The booking stand-in server, when this process started it.
        /// </summary>
        public static Microsoft.AspNetCore.Builder.WebApplication Server { get; private set; }

        /// <summary>
        /// Starts the server (unless RENRORO_DEFAULT_URL points elsewhere), keeps the app's data in
        /// dataFolder (its HOME), then starts the app.
        /// </summary>
        public static void Start(string dataFolder, string serverUrl)
        {
            // .NET's SpecialFolder.Personal, the app's data folder on a phone, is HOME/Documents.
            Directory.CreateDirectory(Path.Combine(dataFolder, "Documents"));
            Environment.SetEnvironmentVariable("HOME", dataFolder);
            if (Environment.GetEnvironmentVariable("RENRORO_DEFAULT_URL") == null)
            {
                Server = BookingServer.BookingServerApp.StartAsync(serverUrl).GetAwaiter().GetResult();
                Environment.SetEnvironmentVariable("RENRORO_DEFAULT_URL", serverUrl + "/GA/");
                Environment.SetEnvironmentVariable("RENRORO_GOOGLE_API_URL", serverUrl + "/google/");
            }
            Device.Boot(typeof(RenroRo.Resource).Assembly, Path.Combine(AppContext.BaseDirectory, "Resources"));
            Device.Launch();
        }

        /// <summary>
        /// Runs one typed action; false when it prints nothing.
        /// </summary>
        public static bool Act(string line)
        {
            var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string Arg(int i) => parts.Length > i ? parts[i] : throw new ArgumentException("usage: " + parts[0] + " needs more");
            double Number(int i) => double.Parse(Arg(i), CultureInfo.InvariantCulture);
            switch (parts[0])
            {
                case "tap": Phone.Tap(Arg(1)); break;
                case "type": Phone.Type(Arg(1), parts.Length > 2 ? parts[2] : string.Empty); break;
                case "enter": Phone.Enter(Arg(1)); break;
                case "item": Phone.Item(Arg(1), int.Parse(Arg(2))); break;
                case "swipe": Phone.Swipe(Arg(1), int.Parse(Arg(2))); break;
                case "menu": Phone.Menu(Arg(1)); break;
                case "back": Phone.Back(); break;
                case "restart": Phone.Restart(); break;
                case "map": Phone.Map(Number(1), Number(2)); break;
                case "location": Phone.Location(Number(1), Number(2)); break;
                case "link": Phone.Link(Arg(1)); break;
                case "facebook": SignInOnFacebook(Arg(1), Arg(2)); break;
                case "deny-permissions": Phone.DenyPermissions(); break;
                case "wait": Phone.Wait(int.Parse(Arg(1))); break;
                case "screen": break;
                default: throw new ArgumentException("unknown action: " + parts[0]);
            }
            return true;
        }

        /// <summary>
        /// The user's part on Facebook's own sign-in page: signed in there as that Facebook user,
        /// so the app's Facebook sign-in gets their access token and profile.
        /// </summary>
        private static void SignInOnFacebook(string userID, string name)
        {
            var names = name.Split(' ', 2);
            Xamarin.Facebook.AccessToken.CurrentAccessToken = new Xamarin.Facebook.AccessToken("token-" + userID);
            Xamarin.Facebook.Profile.CurrentProfile = new Xamarin.Facebook.Profile(userID, names[0], names.Length > 1 ? names[1] : string.Empty);
        }
    }
}
