/*
 * Keeps a managed object's hand-woven values only in this object's memory, unlike Realm, whose
 * managed accessors read and write the database itself; in this stub they reach the realm's file
 * only when the realm saves.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Realms
{
    /// <summary>
    /// Stand-in for Realm's base class of stored objects. Once an object is added to a realm it is
    /// managed: its hand-woven properties then keep their values in a dictionary of this object
    /// through the typed Get/Set*Value accessors, while plain properties keep their own fields.
    /// </summary>
    public class RealmObject : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        [JsonIgnore]
        public bool IsManaged { get; internal set; }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Accessors of managed objects

        protected string GetStringValue(string propertyName) => GetValue<string>(propertyName);

        protected void SetStringValue(string propertyName, string value) => SetValue(propertyName, value);

        protected bool GetBooleanValue(string propertyName) => GetValue<bool>(propertyName);

        protected void SetBooleanValue(string propertyName, bool value) => SetValue(propertyName, value);

        protected bool? GetNullableBooleanValue(string propertyName) => GetValue<bool?>(propertyName);

        protected void SetNullableBooleanValue(string propertyName, bool? value) => SetValue(propertyName, value);

        protected double GetDoubleValue(string propertyName) => GetValue<double>(propertyName);

        protected void SetDoubleValue(string propertyName, double value) => SetValue(propertyName, value);

        protected float GetSingleValue(string propertyName) => GetValue<float>(propertyName);

        protected void SetSingleValue(string propertyName, float value) => SetValue(propertyName, value);

        protected float? GetNullableSingleValue(string propertyName) => GetValue<float?>(propertyName);

        protected void SetNullableSingleValue(string propertyName, float? value) => SetValue(propertyName, value);

        protected RealmInteger<T> GetRealmIntegerValue<T>(string propertyName) where T : struct => GetValue<T>(propertyName);

        protected void SetRealmIntegerValue<T>(string propertyName, RealmInteger<T> value) where T : struct => SetValue(propertyName, (T)value);

        protected T GetObjectValue<T>(string propertyName) where T : RealmObject => GetValue<T>(propertyName);

        protected void SetObjectValue<T>(string propertyName, T value) where T : RealmObject => SetValue(propertyName, value);

        private T GetValue<T>(string propertyName)
        {
            return _values.TryGetValue(propertyName, out object value) ? (T)value : default(T);
        }

        private void SetValue(string propertyName, object value)
        {
            _values[propertyName] = value;
            RaisePropertyChanged(propertyName);
        }

        #endregion
    }
}
