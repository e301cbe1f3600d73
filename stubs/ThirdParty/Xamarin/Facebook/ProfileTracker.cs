using System.Collections.Generic;

namespace Xamarin.Facebook
{
    /// <summary>
    /// Stand-in for the Facebook SDK's profile tracker: it tracks from creation until stopped and
    /// is told when the current profile is set.
    /// </summary>
    public abstract class ProfileTracker : Java.Lang.Object
    {
        private static readonly List<ProfileTracker> _trackers = new List<ProfileTracker>();

        protected ProfileTracker()
        {
            StartTracking();
        }

        public void StartTracking()
        {
            if (!_trackers.Contains(this))
            {
                _trackers.Add(this);
            }
        }

        public void StopTracking()
        {
            _trackers.Remove(this);
        }

        protected abstract void OnCurrentProfileChanged(Profile oldProfile, Profile currentProfile);

        internal static void ProfileChanged(Profile oldProfile, Profile currentProfile)
        {
            foreach (ProfileTracker tracker in _trackers.ToArray())
            {
                tracker.OnCurrentProfileChanged(oldProfile, currentProfile);
            }
        }
    }
}
