using System;

namespace Realms
{
    /// <summary>
    /// Stand-in for Realm's configuration: the file path, the schema version and the migration
    /// callback. ObjectClasses is kept but does not limit what is stored.
    /// </summary>
    public class RealmConfiguration
    {
        public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);

        public RealmConfiguration(string optionalPath)
        {
            DatabasePath = optionalPath;
        }

        public string DatabasePath { get; }

        public ulong SchemaVersion { get; set; }

        public MigrationCallbackDelegate MigrationCallback { get; set; }

        public Type[] ObjectClasses { get; set; }
    }
}
