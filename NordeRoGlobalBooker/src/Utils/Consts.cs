namespace NordeRo.GlobalBooker.Utils
{
    /// <summary>
    /// Names of the two favourites the app keeps apart from the others. Names are compared
    /// ignoring case.
    /// </summary>
    public static class Consts
    {
        public const string FavoriteHome = "Home";

        public const string FavoriteWork = "Work";
    }
}
