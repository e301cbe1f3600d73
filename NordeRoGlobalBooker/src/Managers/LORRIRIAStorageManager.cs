/*
 * Stores values as JSON strings in the app's default shared preferences, behind a lazily built
 * singleton. Keys are built from the StorageKeys name plus a suffix: global values use
 * name.archive, and all others use name.customerId.archive. The customer id is read at call time,
 * so switching customer changes which values are read and written.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Preferences;
using Android.Runtime;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Managers
{
    public class LORRIRIAStorageManager : IStorage
    {
        readonly ISharedPreferences _sharedPreferences;

        static readonly Lazy<LORRIRIAStorageManager> Lazy = new Lazy<LORRIRIAStorageManager>(() => new LORRIRIAStorageManager());

        public static LORRIRIAStorageManager Instance => Lazy.Value;

        public LORRIRIAStorageManager()
        {
            _sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
        }

        /// <summary>
        /// Example: key Foo for customer 42 is stored under Foo.42.archive, or under Foo.archive
        /// when global. With no customer the id is empty, giving Foo..archive.
        /// </summary>
        public void Set<T>(StorageKeys key, T data, bool isGlobalValue = false)
        {
            var k = key.ToString();
            var kk = isGlobalValue ? $"{k}.archive" : GetUserSpecificKey(k);
            var d = JsonConvert.SerializeObject(data);

            var editor = _sharedPreferences.Edit();

            editor.PutString(kk, d);
            // Apply updates the in-memory preferences at once and writes them to disk in the
            // background.
            editor.Apply();
        }

        /// <summary>
        /// Only the customer-specific key is removed; values written with isGlobalValue are left in
        /// place.
        /// </summary>
        public void Remove(StorageKeys key)
        {
            var k = key.ToString();
            var kk = GetUserSpecificKey(k);

            if (_sharedPreferences.Contains(kk))
            {
                var editor = _sharedPreferences.Edit();

                editor.Remove(kk);
                editor.Apply();
            }
        }

        /// <summary>
        /// Returns default(T) when the key is missing, when the stored JSON deserializes to null,
        /// or when deserializing throws.
        /// </summary>
        public T Get<T>(StorageKeys key, bool isGlobalValue = false)
        {
            try
            {
                var k = key.ToString();
                var kk = isGlobalValue ? $"{k}.archive" : GetUserSpecificKey(k);

                if (_sharedPreferences.Contains(kk))
                {
                    var data = _sharedPreferences.GetString(kk, "");

                    var obj = JsonConvert.DeserializeObject<T>(data);
                    if (obj != null)
                        return obj;
                }
            }
            catch (Exception)
            {
                return default(T);
            }

            return default(T);
        }

       
        private string GetUserSpecificKey(string key)
        {
            return $"{key}.{GlobalBookerModel.Instance.Customer?.CustomerID}.archive";
        }
    }
}
