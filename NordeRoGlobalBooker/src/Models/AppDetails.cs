/*
 * Describes the running Android app with a fixed OS label, the package version name looked up on
 * every read, and settable TagName and LCID.
 */
using Android.Content.PM;
using Android.OS;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models
{
    public class AppDetails : DeviceIdentifier
    {
        public string DeviceOS => "Android";

        public string AppVersion => Android.App.Application.Context.PackageManager.GetPackageInfo(Android.App.Application.Context.PackageName, 0).VersionName;

        public string TagName { get; set; }

        public int LCID { get; set; }
    }
}
