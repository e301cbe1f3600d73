using System;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    /// <summary>
    /// Stand-in for the App Center SDK entry point. Nothing is sent anywhere; the install id is a
    /// Guid kept in a file in the app's data folder, so it stays the same on every start.
    /// </summary>
    public static class AppCenter
    {
        private const string InstallIdFileName = "appcenter.installid";

        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            Configured = true;
        }

        public static void SetUserId(string userId)
        {
        }

        public static Task<Guid?> GetInstallIdAsync()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), InstallIdFileName);
            if (!File.Exists(path))
            {
                File.WriteAllText(path, Guid.NewGuid().ToString());
            }
            return Task.FromResult<Guid?>(Guid.Parse(File.ReadAllText(path)));
        }
    }
}
