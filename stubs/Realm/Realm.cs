using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Realms
{
    /// <summary>
    /// Stand-in for a Realm database: the objects added to it, saved as JSON to the file at the
    /// configuration's path after each write and read back by the first GetInstance of a process.
    /// A class with WovenProperty members stores exactly those; any other class stores its public
    /// properties that can be set or are lists. Members marked Ignored are never stored. Objects
    /// reached through a stored property are saved inside their owner.
    /// </summary>
    public class Realm
    {
        private static readonly Dictionary<string, Realm> _instances = new Dictionary<string, Realm>();

        private readonly string _path;
        private readonly ulong _schemaVersion;
        private readonly List<RealmObject> _objects = new List<RealmObject>();

        private Realm(string path, ulong schemaVersion)
        {
            _path = path;
            _schemaVersion = schemaVersion;
        }

        /// <summary>
        /// Every call with the same path returns the same realm.
        /// </summary>
        public static Realm GetInstance(RealmConfiguration config)
        {
            string path = Path.GetFullPath(config.DatabasePath);
            lock (_instances)
            {
                if (!_instances.TryGetValue(path, out Realm realm))
                {
                    realm = new Realm(path, config.SchemaVersion);
                    realm.Load(config.MigrationCallback);
                    _instances[path] = realm;
                }
                return realm;
            }
        }

        public void Write(Action action)
        {
            action();
            Save();
        }

        public Transaction BeginWrite()
        {
            return new Transaction(this);
        }

        /// <summary>
        /// The object itself becomes managed and stays the one stored. A stored object of the same
        /// class with the same primary key is replaced.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            lock (_objects)
            {
                if (obj.IsManaged)
                {
                    return obj;
                }
                PropertyInfo primaryKey = PrimaryKey(obj.GetType());
                if (primaryKey != null)
                {
                    _objects.RemoveAll(o => o.GetType() == obj.GetType() && Equals(primaryKey.GetValue(o), primaryKey.GetValue(obj)));
                }
                // The values are read while the object is unmanaged and written back once it is
                // managed, which moves hand-woven values from their fields into the object's store.
                List<PropertyInfo> properties = StoredProperties(obj.GetType()).Where(p => p.CanWrite).ToList();
                List<object> values = properties.Select(p => p.GetValue(obj)).ToList();
                obj.IsManaged = true;
                for (int i = 0; i < properties.Count; i++)
                {
                    properties[i].SetValue(obj, values[i]);
                }
                _objects.Add(obj);
                return obj;
            }
        }

        public void Remove(RealmObject obj)
        {
            lock (_objects)
            {
                _objects.Remove(obj);
            }
        }

        public IQueryable<T> All<T>() where T : RealmObject
        {
            lock (_objects)
            {
                return _objects.OfType<T>().ToList().AsQueryable();
            }
        }

        public T Find<T>(string primaryKey) where T : RealmObject
        {
            PropertyInfo key = PrimaryKey(typeof(T));
            return All<T>().FirstOrDefault(o => Equals(key.GetValue(o), primaryKey));
        }

        #region File

        internal void Save()
        {
            lock (_objects)
            {
                var objects = new JObject();
                foreach (IGrouping<Type, RealmObject> group in _objects.GroupBy(o => o.GetType()))
                {
                    objects[group.Key.FullName + ", " + group.Key.Assembly.GetName().Name] = new JArray(group.Select(ToToken));
                }
                var file = new JObject
                {
                    ["SchemaVersion"] = _schemaVersion,
                    ["Objects"] = objects
                };
                File.WriteAllText(_path, file.ToString());
            }
        }

        /// <summary>
        /// A file of an older schema version is handed to the migration callback and saved again.
        /// </summary>
        private void Load(RealmConfiguration.MigrationCallbackDelegate migrationCallback)
        {
            if (!File.Exists(_path))
            {
                return;
            }
            // Dates are left as text, so strings keep their exact value and dates their offset.
            var file = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(_path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            foreach (JProperty group in ((JObject)file["Objects"]).Properties())
            {
                Type type = Type.GetType(group.Name);
                foreach (JToken values in group.Value)
                {
                    var obj = (RealmObject)Activator.CreateInstance(type, true);
                    obj.IsManaged = true;
                    Populate(obj, (JObject)values);
                    _objects.Add(obj);
                }
            }
            ulong oldVersion = (ulong)file["SchemaVersion"];
            if (oldVersion < _schemaVersion && migrationCallback != null)
            {
                migrationCallback(new Migration(this), oldVersion);
                Save();
            }
        }

        private static PropertyInfo PrimaryKey(Type type)
        {
            return type.GetProperties().FirstOrDefault(p => p.GetCustomAttribute<PrimaryKeyAttribute>() != null);
        }

        private static IEnumerable<PropertyInfo> StoredProperties(Type type)
        {
            List<PropertyInfo> properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p => p.DeclaringType != typeof(RealmObject) && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<IgnoredAttribute>() == null)
                .ToList();
            List<PropertyInfo> woven = properties.Where(p => p.GetCustomAttribute<WovenPropertyAttribute>() != null).ToList();
            if (woven.Count > 0)
            {
                return woven;
            }
            return properties.Where(p => p.GetMethod?.IsPublic == true && (p.CanWrite || ListElement(p.PropertyType) != null));
        }

        private static Type ListElement(Type type)
        {
            bool isList = type.IsGenericType && (typeof(IList).IsAssignableFrom(type) || type.GetGenericTypeDefinition() == typeof(IList<>));
            return isList ? type.GetGenericArguments()[0] : null;
        }

        private static JToken ToToken(object value)
        {
            if (value == null)
            {
                return JValue.CreateNull();
            }
            if (value is RealmObject)
            {
                var values = new JObject();
                foreach (PropertyInfo property in StoredProperties(value.GetType()))
                {
                    values[property.Name] = ToToken(property.GetValue(value));
                }
                return values;
            }
            if (value is IList list)
            {
                return new JArray(list.Cast<object>().Select(ToToken));
            }
            return JToken.FromObject(value);
        }

        private static object FromToken(JToken token, Type type)
        {
            if (token.Type == JTokenType.Null)
            {
                return null;
            }
            if (typeof(RealmObject).IsAssignableFrom(type))
            {
                var obj = (RealmObject)Activator.CreateInstance(type, true);
                Populate(obj, (JObject)token);
                return obj;
            }
            Type element = ListElement(type);
            if (element != null && typeof(RealmObject).IsAssignableFrom(element))
            {
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (JToken item in token)
                {
                    list.Add(FromToken(item, element));
                }
                return list;
            }
            return token.ToObject(type);
        }

        /// <summary>
        /// Lists without a setter are refilled in place.
        /// </summary>
        private static void Populate(RealmObject obj, JObject values)
        {
            foreach (PropertyInfo property in StoredProperties(obj.GetType()))
            {
                JToken token = values[property.Name];
                if (token == null)
                {
                    continue;
                }
                object value = FromToken(token, property.PropertyType);
                if (property.CanWrite)
                {
                    property.SetValue(obj, value);
                }
                else if (value != null)
                {
                    var list = (IList)property.GetValue(obj);
                    list.Clear();
                    foreach (object item in (IList)value)
                    {
                        list.Add(item);
                    }
                }
            }
        }

        #endregion
    }
}
