/*
 * Keeps one customer's booking history in memory alongside a Realm store. Each new booking is
 * matched by identifier string and roaming flag. If it is unseen, a clone goes into the in-memory
 * Bookings list and the original is written to Realm, carrying a JSON snapshot in FrozenBooking.
 * Intialize rebuilds the in-memory lists from those stored snapshots. Bookings whose status is
 * PickedUp, Accepted, Dispatched, Pending or Updating are also tracked in ActiveBookings, which
 * the Future, Past and Current views split by DisplayStatus. After each change RecentLocations is
 * rebuilt and BookingHistoryChanged is raised.
 */
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NordeRo.GlobalBooker.Models
{
    [Preserve(AllMembers = true)]
    public class BookingHistory : RealmObject
    {
        /// <summary>
        /// Scratch list reused by AddToRecentOnce, which clears and refills it on every call.
        /// </summary>
        private readonly List<Booking> _sortedBookingsByCreation;

        public event EventHandler BookingHistoryChanged;

        public event EventHandler ActiveBookingsChanged;

        /// <summary>
        /// Primary key, so a Realm holds at most one history per customer.
        /// </summary>
        [Preserve]
        [PrimaryKey]
        public string CustomerID { get; set; }

        /// <summary>
        /// Ignored by Realm, so it starts empty for each instance and is filled only by the add
        /// methods and Intialize.
        /// </summary>
        [Ignored]
        public List<Booking> Bookings { get; }

        [Preserve]
        public DateTimeOffset? HomeHistoryRetrievalTimeOffset { get; set; }

        /// <summary>
        /// Realm stores the DateTimeOffset; this wrapper reads it back as UTC and assigns null to
        /// clear it. On set, a DateTime of Utc kind gets offset zero, while a Local or Unspecified
        /// one gets the machine's local offset.
        /// </summary>
        [Ignored]
        public DateTime? HomeHistoryRetrievalTime
        {
            get => HomeHistoryRetrievalTimeOffset?.UtcDateTime;
            set
            {
                DateTime? nullable = value;
                HomeHistoryRetrievalTimeOffset = nullable.HasValue ? new DateTimeOffset?(nullable.GetValueOrDefault()) : new DateTimeOffset?();
            }
        }

        [Preserve]
        public DateTimeOffset? RoamingHistoryRetrievalTimeOffset { get; set; }

        /// <summary>
        /// Same wrapper as HomeHistoryRetrievalTime, over the roaming offset.
        /// </summary>
        [Ignored]
        public DateTime? RoamingHistoryRetrievalTime
        {
            get => RoamingHistoryRetrievalTimeOffset?.UtcDateTime;
            set
            {
                DateTime? nullable = value;
                RoamingHistoryRetrievalTimeOffset = nullable.HasValue ? new DateTimeOffset?(nullable.GetValueOrDefault()) : new DateTimeOffset?();
            }
        }

        [Preserve]
        public BookingHistory()
        {
            Bookings = new List<Booking>();
            ActiveBookings = new List<Booking>();
            RecentLocations = new List<BookingLocation>();
            _sortedBookingsByCreation = new List<Booking>();
        }

        /// <summary>
        /// Empty when ActiveBookings is empty, but null if ActiveBookings has been set to null,
        /// because both checks use null-conditional access.
        /// </summary>
        [Ignored]
        public List<Booking> FutureBookings => ActiveBookings?.Count == 0 ? new List<Booking>() : ActiveBookings?.Where((Booking b) => b.DisplayStatus == DispatchStatus.Future).ToList();

        /// <summary>
        /// Active bookings shown as Past come first, then every booking not in ActiveBookings. For
        /// example, Bookings {A,B,C} with Active {B Past, C Future} gives [B, A]. With no active
        /// bookings it returns the Bookings list itself, not a copy.
        /// </summary>
        [Ignored]
        public List<Booking> PastBookings
        {
            get
            {
                List<Booking> list = new List<Booking>();
                if (ActiveBookings?.Count > 0)
                {
                    list.AddRange(ActiveBookings?.Where((Booking b) => b.DisplayStatus == DispatchStatus.Past));
                    list.AddRange(Bookings.Except(ActiveBookings));
                    return list;
                }
                return Bookings;
            }
        }

        /// <summary>
        /// Active bookings whose display status is neither Future nor Past. Like FutureBookings, it
        /// is null when ActiveBookings is null.
        /// </summary>
        [Ignored]
        public List<Booking> CurrentBookings => ActiveBookings?.Count == 0 ? new List<Booking>() : ActiveBookings?.Where((Booking b) => b.DisplayStatus != DispatchStatus.Future && !(b.DisplayStatus == DispatchStatus.Past)).ToList();

        [Ignored]
        public IList<Booking> ActiveBookings { get; set; }

        [Ignored]
        public List<BookingLocation> RecentLocations { get; private set; }

        /// <summary>
        /// When a match already exists, that entry is returned as is and the incoming data is not
        /// merged into it. Any exception is logged and swallowed, and whatever historyBooking held
        /// at that point is returned, possibly null.
        /// </summary>
        public Booking AddBooking(Booking booking, Realm realm)
        {
            Booking historyBooking = null;
            try
            {
                FrozenBooking frozen = new FrozenBooking(booking);
                historyBooking = Bookings?.FirstOrDefault((Booking b) => string.CompareOrdinal(b.Identifier?.Identifier, booking.Identifier?.Identifier) == 0 && b.Identifier?.IsRoaming == booking.Identifier?.IsRoaming);
                if (historyBooking == null)
                {
                    historyBooking = booking.Clone() as Booking;
                    historyBooking.FrozenBooking = JsonConvert.SerializeObject(frozen);
                    booking.FrozenBooking = JsonConvert.SerializeObject(frozen);
                    Bookings?.Add(historyBooking);
                    realm.Write(delegate
                    {
                        realm.Add(booking);
                    });
                }
                // The in-memory entry, not the argument, is added, so ActiveBookings and Bookings
                // share instances. Duplicates are checked with BookingIdentifier.Equals, the same
                // identifier-plus-roaming rule as the lookup above.
                if (booking?.Status == DispatchStatus.PickedUp || booking?.Status == DispatchStatus.Accepted || booking?.Status == DispatchStatus.Dispatched || booking?.Status == DispatchStatus.Pending || booking?.Status == DispatchStatus.Updating)
                {
                    if (ActiveBookings?.FirstOrDefault((Booking b) => b.Identifier?.Equals(booking.Identifier) == true) == null)
                    {
                        ActiveBookings?.Add(historyBooking);
                    }
                }
                // Listeners receive null as both sender and arguments here.
                AddToRecentOnce();
                BookingHistoryChanged?.Invoke(null, null);
            }
            catch (Exception exc)
            {
                GlobalBookerModel.Instance.LogMessage("AddBooking :" + exc.StackTrace, LogType.Error, null, _forceAppCenter: true);
            }
            return historyBooking;
        }

        /// <summary>
        /// Works like AddBooking, except the booking becomes active whatever its status, and
        /// exceptions are not caught.
        /// </summary>
        public Booking AddSplitBooking(Booking booking, Realm realm)
        {
            FrozenBooking frozen = new FrozenBooking(booking);
            Booking historyBooking = Bookings?.FirstOrDefault((Booking b) => string.CompareOrdinal(b.Identifier?.Identifier, booking.Identifier?.Identifier) == 0 && b.Identifier?.IsRoaming == booking.Identifier?.IsRoaming);
            if (historyBooking == null)
            {
                historyBooking = booking.Clone() as Booking;
                historyBooking.FrozenBooking = JsonConvert.SerializeObject(frozen);
                booking.FrozenBooking = JsonConvert.SerializeObject(frozen);
                Bookings?.Add(historyBooking);
                realm.Write(delegate
                {
                    realm.Add(booking);
                });
            }
            if (ActiveBookings?.FirstOrDefault((Booking b) => b.Identifier?.Equals(booking.Identifier) == true) == null)
            {
                ActiveBookings?.Add(historyBooking);
            }
            AddToRecentOnce();
            BookingHistoryChanged?.Invoke(null, null);
            return historyBooking;
        }

        /// <summary>
        /// The retrieval time is committed in its own transaction before any booking is processed,
        /// so it is saved even if a later step throws. Each new booking is then written in a
        /// separate transaction.
        /// </summary>
        public void UpdateHistory(List<Booking> bookings, Realm realm, bool isHome, DateTime updateTime)
        {
            using (Transaction transaction = realm.BeginWrite())
            {
                if (isHome)
                {
                    HomeHistoryRetrievalTime = updateTime;
                }
                else
                {
                    RoamingHistoryRetrievalTime = updateTime;
                }
                transaction.Commit();
            }
            foreach (Booking booking in bookings)
            {
                FrozenBooking frozen = new FrozenBooking(booking);
                Booking historyBooking = Bookings?.FirstOrDefault((Booking b) => string.CompareOrdinal(b.Identifier?.Identifier, booking.Identifier?.Identifier) == 0 && b.Identifier?.IsRoaming == booking.Identifier?.IsRoaming);
                if (historyBooking == null)
                {
                    historyBooking = booking.Clone() as Booking;
                    booking.FrozenBooking = JsonConvert.SerializeObject(frozen);
                    Bookings?.Add(historyBooking);
                    realm.Write(delegate
                    {
                        realm.Add(booking);
                    });
                }
                if ((booking?.Status == DispatchStatus.PickedUp || booking?.Status == DispatchStatus.Accepted || booking?.Status == DispatchStatus.Dispatched || booking?.Status == DispatchStatus.Pending || booking?.Status == DispatchStatus.Updating) && ActiveBookings?.FirstOrDefault((Booking b) => b.Identifier?.Equals(booking.Identifier) == true) == null)
                {
                    ActiveBookings?.Add(historyBooking);
                }
            }
            // An empty batch still records the retrieval time but neither rebuilds locations nor
            // raises the event.
            if (bookings?.Count > 0)
            {
                AddToRecentOnce();
                BookingHistoryChanged?.Invoke(null, null);
            }
        }

        /// <summary>
        /// Loads every stored Booking and deserializes its FrozenBooking snapshot; the restored
        /// copy, not the managed object, is what enters the lists. A booking that fails is printed
        /// to the console and skipped. The event fires only if the store had bookings, but
        /// locations are always rebuilt.
        /// </summary>
        public void Intialize(Realm realm)
        {
            List<Booking> list = realm?.All<Booking>().ToList();
            if (list?.Count > 0)
            {
                foreach (Booking stored in list)
                {
                    try
                    {
                        Booking restored = JsonConvert.DeserializeObject<Booking>(stored.FrozenBooking);
                        using (Transaction transaction = realm.BeginWrite())
                        {
                            // Stored objects are managed by Realm, so the snapshot's identifier
                            // has to be written back inside a write transaction.
                            stored.Identifier = restored.Identifier?.Clone() as BookingIdentifier;
                            transaction.Commit();
                        }
                        // This duplicate check compares BkIdentifier with the stored identifier
                        // string, unlike the ordinal comparison the other methods use.
                        if (Bookings?.FirstOrDefault((Booking b) => b.BkIdentifier == stored.Identifier.Identifier && b.Identifier?.IsRoaming == stored.Identifier?.IsRoaming) == null)
                        {
                            Bookings?.Add(restored);
                        }
                        if (restored?.Status == DispatchStatus.PickedUp || restored?.Status == DispatchStatus.Accepted || restored?.Status == DispatchStatus.Dispatched || restored?.Status == DispatchStatus.Pending || restored?.Status == DispatchStatus.Updating)
                        {
                            if (ActiveBookings?.FirstOrDefault((Booking b) =>
                                string.CompareOrdinal(b.Identifier?.Identifier, stored.Identifier?.Identifier) == 0 &&
                                b.Identifier?.IsRoaming == stored.Identifier?.IsRoaming) == null)
                            {
                                ActiveBookings.Add(restored);
                            }
                        }
                    }
                    catch (Exception value)
                    {
                        Console.WriteLine(value);
                    }
                }
                BookingHistoryChanged?.Invoke(null, null);
            }
            AddToRecentOnce();
        }

        /// <summary>
        /// Rebuilds up to five distinct recent places, newest booking first, taking each booking's
        /// pickup before its destination. Addresses are compared by upper-cased HomeScreenAddress.
        /// For example, A (X to Y) newer than B (X to Z) newer than C (W) gives X, Y, Z, W.
        /// </summary>
        private void AddToRecentOnce()
        {
            if (Bookings == null)
            {
                return;
            }
            _sortedBookingsByCreation.Clear();
            _sortedBookingsByCreation.AddRange(Bookings);
            // Newest CreatedDateUTC first. A pair where either date is missing compares as equal,
            // so undated bookings keep no defined position.
            _sortedBookingsByCreation.Sort(delegate (Booking a, Booking b)
            {
                if (b.CreatedDateUTC.HasValue && a.CreatedDateUTC.HasValue)
                {
                    return b.CreatedDateUTC.Value.CompareTo(a.CreatedDateUTC.Value);
                }
                return 0;
            });
            if (_sortedBookingsByCreation == null)
            {
                return;
            }
            RecentLocations.Clear();
            foreach (Booking booking in _sortedBookingsByCreation)
            {
                // The cap is checked again before the destination, so a pickup that fills the
                // fifth slot ends the walk.
                if (RecentLocations.Count >= 5)
                {
                    break;
                }
                if (RecentLocations.FirstOrDefault((BookingLocation loc) => string.CompareOrdinal(loc?.Address?.HomeScreenAddress?.ToUpper(), booking.Pickup?.Address?.HomeScreenAddress?.ToUpper()) == 0) == null)
                {
                    RecentLocations.Add(booking.Pickup);
                }
                if (RecentLocations.Count >= 5)
                {
                    break;
                }
                if (booking.Destination != null && RecentLocations.FirstOrDefault((BookingLocation loc) =>
                    string.CompareOrdinal(loc?.Address?.HomeScreenAddress?.ToUpper(), booking.Destination?.Address?.HomeScreenAddress?.ToUpper()) == 0) == null)
                {
                    RecentLocations.Add(booking.Destination);
                }
            }
        }

        /// <summary>
        /// Lets callers raise BookingHistoryChanged with this as sender, unlike the internal
        /// raises, which pass null.
        /// </summary>
        public void HistoryUpdated()
        {
            BookingHistoryChanged?.Invoke(this, null);
        }

        /// <summary>
        /// The only place ActiveBookingsChanged is raised; none of the add methods raise it.
        /// </summary>
        public void ActiveBookingsUpdated()
        {
            ActiveBookingsChanged?.Invoke(this, null);
        }
    }
}
