namespace NordeRo.GlobalBooker.BusinessLogic
{
    /// <summary>
    /// The app's SQLite store. The app keeps its data in Realm and in the preferences, not in
    /// SQLite, so the store is always empty.
    /// </summary>
    public static class SQLiteHelper
    {
        /// <summary>
        /// Clears the store before a new login; with nothing kept in SQLite there is nothing to
        /// delete.
        /// </summary>
        public static void DeleteAll()
        {
        }
    }
}
