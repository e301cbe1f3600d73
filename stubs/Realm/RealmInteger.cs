namespace Realms
{
    /// <summary>
    /// Stand-in for Realm's integer wrapper; it converts to and from the plain number.
    /// </summary>
    public struct RealmInteger<T> where T : struct
    {
        private readonly T _value;

        public RealmInteger(T value)
        {
            _value = value;
        }

        public static implicit operator T(RealmInteger<T> integer)
        {
            return integer._value;
        }

        public static implicit operator RealmInteger<T>(T value)
        {
            return new RealmInteger<T>(value);
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }
}
