/*
 * Stores a latitude/longitude pair for Realm, switching storage by IsManaged: unmanaged instances
 * keep values in private fields and raise change notifications themselves, while managed ones read
 * and write the Realm through GetDoubleValue and SetDoubleValue. The nested helper builds blank
 * instances and, in CopyToRealm, pushes each field value back through its property. It reports no
 * primary key.
 */
using Realms;
using Realms.Weaving;
using System.Reflection;


namespace NordeRo.GlobalBooker.Models
{
    [Preserve(AllMembers = true)]
    [Woven(typeof(GeoLocationCoordinate.RealmHelper))]
    public class GeoLocationCoordinate : RealmObject, IReflectableType
    {
        /// <summary>
        /// Backing fields only matter while the object is unmanaged; once managed, the getters
        /// ignore them.
        /// </summary>
        private double latitude;
        private double longitue;

        [Preserve]
        [WovenProperty]
        public double Latitude
        {
            get
            {
                // The string keys must match the stored property names exactly, including the
                // "Longitue" spelling.
                if (IsManaged)
                {
                    return GetDoubleValue("Latitude");
                }
                return latitude;
            }
            set
            {
                if (!IsManaged)
                {
                    latitude = value;
                    RaisePropertyChanged("Latitude");
                    return;
                }
                SetDoubleValue("Latitude", value);
            }
        }
        [Preserve]
        [WovenProperty]
        public double Longitue
        {
            get
            {
                if (IsManaged)
                {
                    return GetDoubleValue("Longitue");
                }
                return longitue;
            }
            set
            {
                if (!IsManaged)
                {
                    longitue = value;
                    RaisePropertyChanged("Longitue");
                    return;
                }
                SetDoubleValue("Longitue", value);
            }
        }

        [Preserve]
        public GeoLocationCoordinate()
        {
        }

        public TypeInfo GetTypeInfo()
        {
            return TypeInfoHelper.GetInfo<GeoLocationCoordinate>();
        }

        private class RealmHelper : IRealmObjectHelper
        {
            public RealmObject CreateInstance()
            {
                return new GeoLocationCoordinate();
            }

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                var typedInstance = (GeoLocationCoordinate)instance;
                // With skipDefaults set, a coordinate of exactly 0.0 is not written, so an equator
                // latitude or prime-meridian longitude is skipped rather than copied.
                if (!skipDefaults || (typedInstance.latitude != default(double)))
                {
                    // Reads the raw field but assigns through the property, so a managed instance
                    // stores the unmanaged value.
                    typedInstance.Latitude = typedInstance.latitude;
                }
                if (!skipDefaults || (typedInstance.longitue != default(double)))
                {
                    typedInstance.Longitue = typedInstance.longitue;
                }
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // Returning false with a null value tells the caller this type has no primary key.
                value = default;
                return false;
            }

            [Preserve]
            public RealmHelper()
            {
            }
        }
    }
}
