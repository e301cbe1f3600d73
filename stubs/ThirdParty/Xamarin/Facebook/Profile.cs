namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for a Facebook user's profile. There is none until one is set as the current
    /// profile, which only a test or the host's facebook action does; setting it tells the profile trackers.
    /// </summary>
    public class Profile : Java.Lang.Object
    {
        private static Profile _currentProfile;

        public Profile(string id, string firstName, string lastName)
        {
            Id = id;
            FirstName = firstName;
            LastName = lastName;
        }

        public static Profile CurrentProfile
        {
            get => _currentProfile;
            set
            {
                Profile oldProfile = _currentProfile;
                _currentProfile = value;
                ProfileTracker.ProfileChanged(oldProfile, value);
            }
        }

        public string Id { get; }

        public string FirstName { get; }

        public string LastName { get; }
    }
}
