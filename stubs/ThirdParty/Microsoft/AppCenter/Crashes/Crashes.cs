namespace Microsoft.AppCenter.Crashes
{
    /// <summary>
    /// Stand-in for App Center crash reporting; the app only names it when starting App Center.
    /// </summary>
    public static class Crashes
    {
    }
}
