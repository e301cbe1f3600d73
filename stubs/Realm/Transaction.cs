using System;

namespace Realms
{
    /// <summary>
    /// Stand-in for a Realm write transaction. Commit saves the realm to its file; changes are made
    /// on the objects directly, so disposing without a commit does not undo them.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly Realm _realm;

        internal Transaction(Realm realm)
        {
            _realm = realm;
        }

        public void Commit()
        {
            _realm.Save();
        }

        public void Dispose()
        {
        }
    }
}
