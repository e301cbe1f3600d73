/*
 * Models one taxi booking as a Realm object: its [WovenProperty] members are stored by Realm,
 * while the [Ignored] majority live only in memory and in JSON. Each woven property reads and
 * writes the Realm store once the object is managed, and a private backing field before that; the
 * nested RealmHelper copies those fields into the store when the object is added. A status is kept
 * both as the persisted StatusInt and in the attached BookingStatus, and the Status getter prefers
 * the latter. DisplayStatus reclassifies dispatched, pending and invitation bookings as Future or
 * Past using remote-setting thresholds, and the status text, IsActive and most Can* flags derive
 * from it. Clone and Update copy fields between instances, cloning most reference members.
 */
using Android.App;
using NordeRo.GlobalBooker.Utils;
using Newtonsoft.Json;
using Realms;
using Realms.Weaving;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Woven ties the class to the nested RealmHelper, which Realm uses to create instances and to
    /// copy unmanaged values into the store; Preserve keeps the members from being stripped by the
    /// linker.
    /// </summary>
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class Booking : RealmObject, ICloneable, IEquatable<Booking>
    {
        [Preserve]
        public Booking()
        {
            // ExtraStops has no setter, so this is the only place its list is created; Clone and
            // Update add into this same list rather than replacing it. BookingStatus is created
            // here so that the Status setter always has an object to mirror into.
            ExtraStops = new List<BookingLocation>();
            BookingStatus = new BookingStatus();
        }

        /// <summary>
        /// Holds the value only while the object is unmanaged; after CopyToRealm the getter and
        /// setter go to the Realm store instead and this field is no longer read.
        /// </summary>
        private string _bkIdentifier;
        [JsonIgnore]
        [Preserve]
        [WovenProperty]
        public string BkIdentifier
        {
            // The same pattern repeats for every woven property: a managed object goes through
            // Realm's typed accessors by property name, and an unmanaged one uses the backing
            // field and raises PropertyChanged itself.
            get => IsManaged ? GetStringValue(nameof(BkIdentifier)) : _bkIdentifier;
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(BkIdentifier), value);
                }
                else
                {
                    _bkIdentifier = value;
                    RaisePropertyChanged(nameof(BkIdentifier));
                }
            }
        }
        /// <summary>
        /// Properties marked Ignored are not stored by Realm, so they are lost when a booking is
        /// read back from the database and exist only in memory or in serialized JSON.
        /// </summary>
        [Ignored]
        public NameIdentifierPair Fleet { get; set; }
        [Ignored]
        public NameIdentifierPair CarType { get; set; }
        [Ignored]
        public DateTime? RequestedDateUTC { get; set; }
        [Ignored]
        public DateTime? RequestedDateLocal { get; set; }
        [Ignored]
        public TimeZone TimeZoneInfo { get; set; }
        [Ignored]
        public BookingLocation Pickup { get; set; }
        [Ignored]
        public BookingLocation Destination { get; set; }
        [Ignored]
        public List<BookingLocation> ExtraStops { get; }
        [Ignored]
        public BookingPaymentMethod PaymentMethod { get; set; }
        [Ignored]
        public BookingAccount Account { get; set; }
        [Ignored]
        public AlternateAccount AlternateAccount { get; set; }
        [Ignored]
        public CreditCardRegistration Card { get; set; }
        [Ignored]
        public TipInfo Tip { get; set; }
        [Ignored]
        public bool IsPreferredService { get; set; }
        [Ignored]
        public string CurrencySymbol { get; set; }
        [Ignored]
        public string CurrencyCode { get; set; }
        [Ignored]
        public bool IsPreferredDriver { get; set; }
        [Ignored]
        public string RouteStaticMapUrl { get; set; }
        [Ignored]
        public bool CashOnlyEnabled { get; set; }
        [Ignored]
        public BookingOptions Options { get; set; }
        [Ignored]
        public string CallOnApproachNumber { get; set; }
        [Ignored]
        public string PromoCode { get; set; }
        [Ignored]
        public BookingPrice Price { get; set; }
        [Ignored]
        public Driver Driver { get; set; }
        [Ignored]
        public string PreferredDriverNumber { get; set; }
        [Ignored]
        public string FixedPriceQuoteReference { get; set; }
        [Ignored]
        public bool FixedPriceEnabled { get; set; }
        [Ignored]
        public BookingIdentifier ReturnTripBookingIdentifier { get; set; }
        [Ignored]
        public BookingIdentifier OriginalTripBookingIdentifier { get; set; }
        /// <summary>
        /// Nullable so that a booking without a co-payment serializes the value as null; the JSON
        /// key is PaymentMethod_CoPayment rather than the property name.
        /// </summary>
        [Ignored]
        [JsonProperty(PropertyName = "PaymentMethod_CoPayment")]
        public BookingPaymentMethod? CoPaymentMethod { get; set; }

        private BookingIdentifier _identifier;
        /// <summary>
        /// Identifier has no Realm accessors, so only BkIdentifier, which is filled from it,
        /// reaches the store.
        /// </summary>
        public BookingIdentifier Identifier
        {
            get => _identifier;
            set
            {
                _identifier = value;
                // BkIdentifier is filled only when blank, so the first identifier that arrives
                // sticks. For example, with BkIdentifier null, setting an Identifier whose
                // Identifier is "A1" stores "A1"; setting a later Identifier with "B2" leaves
                // BkIdentifier at "A1".
                if (string.IsNullOrWhiteSpace(BkIdentifier))
                {
                    BkIdentifier = _identifier?.Identifier?.Clone() as string;
                }
            }
        }

        [Ignored]
        public int TimeOffsetMinutes { get; set; }
        private string _confirmationSecurityCode;
        [Preserve]
        [WovenProperty]
        public string RCCISecurityCode
        {
            get => IsManaged ? GetStringValue(nameof(RCCISecurityCode)) : _confirmationSecurityCode;
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(RCCISecurityCode), value);
                }
                else
                {
                    _confirmationSecurityCode = value;
                    RaisePropertyChanged(nameof(RCCISecurityCode));
                }
            }
        }

        private int _status;
        [JsonIgnore]
        [Preserve]
        [WovenProperty]
        public int StatusInt
        {
            // The status is persisted as a plain int; the Status property converts it to and from
            // DispatchStatus.
            get => IsManaged ? (int)GetRealmIntegerValue<int>(nameof(StatusInt)) : _status;
            set
            {
                if (IsManaged)
                {
                    SetRealmIntegerValue<int>(nameof(StatusInt), value);
                }
                else
                {
                    _status = value;
                    RaisePropertyChanged(nameof(StatusInt));
                }
            }
        }

        /// <summary>
        /// Raised only through StatusUpdated, with a null sender and the booking as the event
        /// argument.
        /// </summary>
        public event EventHandler<Booking> OnStatusUpdate;

        [Ignored]
        public DispatchStatus Status
        {
            get
            {
                // A non-zero status on the attached BookingStatus wins. When that object is
                // missing, or its status is the enum's zero value, the getter falls back to the
                // persisted StatusInt, which is what a booking loaded from Realm carries.
                if (BookingStatus != null && (BookingStatus?.Status ?? 0) != 0)
                {
                    return BookingStatus.Status;
                }
                return (DispatchStatus)StatusInt;
            }
            set
            {
                // StatusInt is written first so that the persisted copy stays in step even when
                // BookingStatus is null and the rest of the setter is skipped.
                StatusInt = (int)value;
                if (BookingStatus != null)
                {
                    BookingStatus.Status = value;
                    var now = DateTime.UtcNow;
                    // Display logic for completed, cancelled, accepted not necessary
                    if (value == DispatchStatus.Dispatched || value == DispatchStatus.Pending || value == DispatchStatus.Invitation)
                    {
                        // With RequestedDateUTC null both lifted comparisons are false, so control
                        // falls through and DisplayStatus takes the raw value.
                        if (RequestedDateUTC > now)
                        {
                            // Example: with ConsiderAsFutureBookingSeconds at 3600, a pickup
                            // requested 7200 seconds ahead becomes Future, while one 1800 seconds
                            // ahead keeps its own status.
                            if ((RequestedDateUTC.Value - now).TotalSeconds > GlobalBookerModel.Instance.RemoteSettings.ConsiderAsFutureBookingSeconds)
                            {
                                BookingStatus.DisplayStatus = DispatchStatus.Future;
                                return;
                            }
                        }
                        // The past test mirrors the future one: a pickup whose requested time has
                        // passed by more than ConsiderAsPastBookingSeconds is shown as Past.
                        if (RequestedDateUTC < now)
                        {
                            if ((now - RequestedDateUTC.Value).TotalSeconds > GlobalBookerModel.Instance.RemoteSettings.ConsiderAsPastBookingSeconds)
                            {
                                BookingStatus.DisplayStatus = DispatchStatus.Past;
                                return;
                            }
                        }
                        // This branch covers bookings within both thresholds, or with a requested
                        // time exactly equal to now, which keep the set value.
                        BookingStatus.DisplayStatus = value;
                        return;
                    }
                    // All other statuses are shown as they are, without any time test.
                    BookingStatus.DisplayStatus = value;
                }
            }
        }
        [Ignored]
        [JsonIgnore]
        public bool IsHomeBooking => GlobalBookerModel.Instance.IsHomeLocation(Pickup?.Address?.GEOLocation);
        [Ignored]
        public List<SplitPayment> SplitPaymentsList
        {
            // Deserializes afresh on each read, so edits to the returned list are not saved.
            // Writing the list through SplitPayments is what persists it, by way of
            // SplitPaymentsJson.
            get => string.IsNullOrWhiteSpace(SplitPaymentsJson) ? new List<SplitPayment>() : JsonConvert.DeserializeObject<SplitPayment[]>(SplitPaymentsJson).ToList();
        }
        [Ignored]
        public List<SplitPayment> SplitPayments
        {
            // Write-only counterpart of SplitPaymentsList; it stores the list as a JSON array in
            // the woven string.
            set
            {
                SplitPaymentsJson = JsonConvert.SerializeObject(value);
            }
        }

        private string _splitPaymentsJson;
        [Preserve]
        [WovenProperty]
        public string SplitPaymentsJson
        {
            get => IsManaged ? GetStringValue(nameof(SplitPaymentsJson)) : _splitPaymentsJson;
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(SplitPaymentsJson), value);
                }
                else
                {
                    _splitPaymentsJson = value;
                    RaisePropertyChanged(nameof(SplitPaymentsJson));
                }
            }
        }

        private bool _bookingOwner;
        /// <summary>
        /// DefaultValue with Populate makes Json.NET set true when the JSON omits this field. An
        /// instance built in code still starts with the backing field at false.
        /// </summary>
        [DefaultValue(true)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [Preserve]
        [WovenProperty]
        public bool BookingOwner
        {
            get => IsManaged ? GetBooleanValue(nameof(BookingOwner)) : _bookingOwner;
            set
            {
                if (IsManaged)
                {
                    SetBooleanValue(nameof(BookingOwner), value);
                }
                else
                {
                    _bookingOwner = value;
                    RaisePropertyChanged(nameof(BookingOwner));
                }
            }
        }

        private bool _isSplitPayment;
        [Preserve]
        [WovenProperty]
        public bool IsSplitPayment
        {
            get => IsManaged ? GetBooleanValue(nameof(IsSplitPayment)) : _isSplitPayment;
            set
            {
                if (IsManaged)
                {
                    SetBooleanValue(nameof(IsSplitPayment), value);
                }
                else
                {
                    _isSplitPayment = value;
                    RaisePropertyChanged(nameof(IsSplitPayment));
                }
            }
        }

        [Ignored]
        [JsonIgnore]
        public DispatchStatus DisplayStatus
        {
            get
            {
                // Applies the same thresholds as the Status setter but against the clock at the
                // moment of reading, so a booking can move from Future to its own status, and then
                // to Past, as time passes. BookingStatus.DisplayStatus keeps whatever was computed
                // when Status was last set.
                var now = DateTime.UtcNow;
                if (Status == DispatchStatus.Dispatched || Status == DispatchStatus.Pending || Status == DispatchStatus.Invitation)
                {
                    if (RequestedDateUTC > now)
                    {
                        if ((RequestedDateUTC.Value - now).TotalSeconds > GlobalBookerModel.Instance.RemoteSettings.ConsiderAsFutureBookingSeconds)
                        {
                            return DispatchStatus.Future;
                        }
                    }
                    if (RequestedDateUTC < now)
                    {
                        if ((now - RequestedDateUTC.Value).TotalSeconds > GlobalBookerModel.Instance.RemoteSettings.ConsiderAsPastBookingSeconds)
                        {
                            return DispatchStatus.Past;
                        }
                    }
                    return Status;
                }
                return Status;
            }
        }
        [Ignored]
        public string StatusText { get; set; }
        [Ignored]
        [JsonIgnore]
        public string DisplayStatusText
        {
            get
            {
                // A booking invitation seen by someone who is not its owner gets the invite text
                // before any other rule is tried.
                if (Status == DispatchStatus.Invitation && !BookingOwner)
                {
                    return Application.Context.GetString(Resource.String.status_booking_invite);
                }
                else if (!string.IsNullOrWhiteSpace(BookingStatus?.DisplayStatusText))
                {
                    return BookingStatus?.DisplayStatusText;
                }
                // For most statuses a non-blank StatusText replaces the resource string. Creating,
                // Cancelling, Future and Past always use their resource, and statuses with no case
                // get the unknown text.
                switch (DisplayStatus)
                {
                    case DispatchStatus.Pending:
                        if (!string.IsNullOrWhiteSpace(StatusText))
                        {
                            return StatusText;
                        }
                        return Application.Context.GetString(Resource.String.status_booked);
                    case DispatchStatus.PickedUp:
                        if (!string.IsNullOrWhiteSpace(StatusText))
                        {
                            return StatusText;
                        }
                        return Application.Context.GetString(Resource.String.status_picked_up);
                    case DispatchStatus.Completed:
                        if (!string.IsNullOrWhiteSpace(StatusText))
                        {
                            return StatusText;
                        }
                        return Application.Context.GetString(Resource.String.status_completed);
                    case DispatchStatus.Cancelled:
                        if (!string.IsNullOrWhiteSpace(StatusText))
                        {
                            return StatusText;
                        }
                        return Application.Context.GetString(Resource.String.status_cancelled);
                    case DispatchStatus.NoPickup:
                        if (!string.IsNullOrWhiteSpace(StatusText))
                        {
                            return StatusText;
                        }
                        return Application.Context.GetString(Resource.String.status_no_pickup);
                    case DispatchStatus.Accepted:
                        if (!string.IsNullOrWhiteSpace(StatusText))
                        {
                            return StatusText;
                        }
                        return Application.Context.GetString(Resource.String.status_accepted);
                    case DispatchStatus.Dispatched:
                        if (!string.IsNullOrWhiteSpace(StatusText))
                        {
                            return StatusText;
                        }
                        return Application.Context.GetString(Resource.String.status_booked);
                    case DispatchStatus.AutoDiscard:
                        if (!string.IsNullOrWhiteSpace(StatusText))
                        {
                            return StatusText;
                        }
                        return Application.Context.GetString(Resource.String.status_auto_discard);
                    case DispatchStatus.New:
                        if (!string.IsNullOrWhiteSpace(StatusText))
                        {
                            return StatusText;
                        }
                        return Application.Context.GetString(Resource.String.status_new);
                    case DispatchStatus.Creating:
                        return Application.Context.GetString(Resource.String.status_creating);
                    case DispatchStatus.Cancelling:
                        return Application.Context.GetString(Resource.String.status_cancelling);
                    case DispatchStatus.Future:
                        // Future bookings are labelled as booked; only the Past reclassification
                        // has its own text.
                        return Application.Context.GetString(Resource.String.status_booked);
                    case DispatchStatus.Past:
                        return Application.Context.GetString(Resource.String.status_past);
                    default:
                        return Application.Context.GetString(Resource.String.status_unknown);
                }
            }
        }
        [Ignored]
        public DateTime? CreatedDateUTC { get; set; }
        [Ignored]
        public string VehicleDescription { get; set; }
        [Ignored]
        public string VehicleRegistration { get; set; }
        [Ignored]
        public double? VehicleETAInMinutes { get; set; }
        private bool _driverRatingSubmitted;
        [Preserve]
        [WovenProperty]
        public bool DriverRatingSubmitted
        {
            get => IsManaged ? GetBooleanValue(nameof(DriverRatingSubmitted)) : _driverRatingSubmitted;
            set
            {
                if (IsManaged)
                {
                    SetBooleanValue(nameof(DriverRatingSubmitted), value);
                }
                else
                {
                    _driverRatingSubmitted = value;
                    RaisePropertyChanged(nameof(DriverRatingSubmitted));
                }
            }
        }
        [Ignored]
        public ServiceProvider System { get; set; }
        [Ignored]
        public BookingFare BookingFare { get; set; }
        [Ignored]
        public DateTime CompletedDateUTC { get; set; }
        private string _frozenBooking;
        [JsonIgnore]
        [Preserve]
        [WovenProperty]
        public string FrozenBooking
        {
            get => IsManaged ? GetStringValue(nameof(FrozenBooking)) : _frozenBooking;
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(FrozenBooking), value);
                }
                else
                {
                    _frozenBooking = value;
                    RaisePropertyChanged(nameof(FrozenBooking));
                }
            }
        }
        [Ignored]
        public BookingStatus BookingStatus { get; set; }
        [Ignored]
        [JsonIgnore]
        public bool CanRateTrip
        {
            get
            {
                // Either source can mark a booking as split payment, and for such a booking only
                // an owner, by either flag, may rate. Bookings that are not split payment can
                // always be rated by this test.
                if (IsSplitPayment || (BookingStatus?.IsSplitPayment ?? false))
                {
                    return BookingOwner || (BookingStatus?.BookingOwner ?? false);
                }
                return true;
            }
        }

        /// <summary>
        /// Cached time zone shared by HistoryTitle and BookingDetailTimeDescription, looked up from
        /// the pickup location on the first read.
        /// </summary>
        private TimeZoneInfo _timeZone;
        [JsonIgnore]
        [Ignored]
        public string HistoryTitle
        {
            get
            {
                // The lookup dereferences Pickup and its Address, so both must be set before
                // either text property is read.
                if (_timeZone == null)
                {
                    _timeZone = Utils.Utils.Instance.GetTimeZone(Pickup.Address.GEOLocation);
                }
                // A failed lookup leaves the cache null, so the next read tries again; meanwhile
                // an empty title is returned.
                if (_timeZone == null)
                {
                    return "";
                }
                // The title is the user booking reference prefixed with '#', followed by the
                // requested time shown in the pickup's local zone. RequestedDateUTC must have a
                // value here.
                return $"#{Identifier.UserBookingReference} {Utils.Utils.Instance.FriendlyLocalBookingDateTime(_timeZone, RequestedDateUTC.Value)}";
            }
        }
        [JsonIgnore]
        [Ignored]
        public string BookingDetailTimeDescription
        {
            get
            {
                if (_timeZone == null)
                {
                    _timeZone = Utils.Utils.Instance.GetTimeZone(Pickup.Address.GEOLocation);
                }
                if (_timeZone == null)
                {
                    return "";
                }
                // Uses the same cached zone as HistoryTitle but a different formatter, so the
                // detail screen and the history list can word the time differently.
                return Utils.Utils.Instance.FriendlyLocalRequestedDateTime(_timeZone, RequestedDateUTC.Value);
            }
        }

        [Ignored]
        public string Route { get; set; }

        [Ignored]
        [JsonIgnore]
        public bool IsActive
        {
            get
            {
                // Future and Past count as active because they are only relabelled Dispatched,
                // Pending or Invitation bookings.
                switch (DisplayStatus)
                {
                    case DispatchStatus.Pending:
                    case DispatchStatus.PickedUp:
                    case DispatchStatus.Accepted:
                    case DispatchStatus.Dispatched:
                    case DispatchStatus.Future:
                    case DispatchStatus.Past:
                    case DispatchStatus.Invitation:
                        return true;
                    default:
                        return false;
                }
            }
        }
        [JsonIgnore]
        public bool CanCancel
        {
            get
            {
                // In a split-payment booking only the owner may cancel. This reads only the woven
                // flags, unlike CanRateTrip, which also checks BookingStatus.
                if (IsSplitPayment && !BookingOwner)
                {
                    return false;
                }

                var status = DisplayStatus;
                // The same set as IsActive except Invitation, so an invitation cannot be cancelled
                // from here.
                if (status == DispatchStatus.Pending || status == DispatchStatus.PickedUp || status == DispatchStatus.Accepted || status == DispatchStatus.Dispatched || status == DispatchStatus.Future || status == DispatchStatus.Past)
                {
                    return true;
                }
                return false;
            }
        }
        [JsonIgnore]
        public bool CanUpdate
        {
            get
            {
                var status = DisplayStatus;
                // Narrower than CanCancel: once a booking is Accepted or PickedUp it can no longer
                // be updated.
                if (status == DispatchStatus.Pending || status == DispatchStatus.Dispatched || status == DispatchStatus.Future || status == DispatchStatus.Past)
                {
                    return true;
                }
                return false;
            }
        }
        [JsonIgnore]
        public bool CanShowRoute
        {
            get
            {
                switch (DisplayStatus)
                {
                    case DispatchStatus.Pending:
                    case DispatchStatus.Dispatched:
                    case DispatchStatus.New:
                    case DispatchStatus.Future:
                    case DispatchStatus.Past:
                        // Route display also needs map routing to be enabled in the app
                        // configuration; without a configuration it is off.
                        return GlobalBookerModel.Instance.AppConfiguration?.MapRoutingEnabled ?? false;
                    default:
                        return false;
                }
            }
        }
        [JsonIgnore]
        public bool CanShowDriverInfo
        {
            get
            {
                var status = DisplayStatus;
                if (status == DispatchStatus.PickedUp || status == DispatchStatus.Accepted)
                {
                    // Driver details appear only once a driver has accepted or picked up, and only
                    // if the status carries either a name or a taxi licence number.
                    return !string.IsNullOrWhiteSpace(BookingStatus?.Driver?.DriverName) || !string.IsNullOrWhiteSpace(BookingStatus?.Driver?.DriverTaxiLicenceNumber);
                }
                return false;
            }
        }
        [JsonIgnore]
        public bool CanShowDriverPhoto
        {
            get
            {
                var status = DisplayStatus;
                if (status == DispatchStatus.PickedUp || status == DispatchStatus.Accepted)
                {
                    if (BookingStatus?.Driver != null)
                    {
                        // Whether a photo is shown is an app-wide setting, separate from whether
                        // one exists, which CanDownloadDriverPhoto checks.
                        return GlobalBookerModel.Instance.AppConfiguration?.DisplayDriverPhoto ?? false;
                    }
                    return false;
                }
                return false;
            }
        }
        [JsonIgnore]
        public bool CanDownloadDriverPhoto
        {
            get
            {
                var status = DisplayStatus;
                if (status == DispatchStatus.PickedUp || status == DispatchStatus.Accepted)
                {
                    // Compared with true so that a missing BookingStatus or Driver yields false.
                    return BookingStatus?.Driver?.DriverPhotoExists == true;
                }
                return false;
            }
        }
        /// <summary>
        /// Like SplitPaymentsList, this builds a new list from the stored JSON on each read; a
        /// blank string gives an empty list.
        /// </summary>
        [Ignored]
        public List<TrackMyTaxiData> TrackingContacts => string.IsNullOrWhiteSpace(TrackingContactsJson) ? new List<TrackMyTaxiData>() : JsonConvert.DeserializeObject<TrackMyTaxiData[]>(TrackingContactsJson).ToList();
        private string _trackingContactsJson;
        [Preserve]
        [WovenProperty]
        public string TrackingContactsJson
        {
            get => IsManaged ? GetStringValue(nameof(TrackingContactsJson)) : _trackingContactsJson;
            set
            {
                if (IsManaged)
                {
                    SetStringValue(nameof(TrackingContactsJson), value);
                }
                else
                {
                    _trackingContactsJson = value;
                    RaisePropertyChanged(nameof(TrackingContactsJson));
                }
            }
        }

        public bool Equals(Booking other)
        {
            // Two bookings are equal when their Identifier values are equal; one without an
            // Identifier equals only itself. BkIdentifier and the other fields are not compared.
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return Identifier?.Equals(other.Identifier) ?? ReferenceEquals(this, other);
        }

        public object Clone()
        {
            // The new instance gets its own BookingStatus from the constructor, and the source's
            // BookingStatus object is not copied. Only its effect on Status reaches the copy.
            var temp = new Booking();
            // BkIdentifier is copied before Identifier, so the Identifier setter sees a non-blank
            // value and keeps it. If the source's BkIdentifier is blank, the setter refills it
            // from the cloned Identifier.
            temp.BkIdentifier = this.BkIdentifier?.Clone() as string;
            temp.Fleet = this.Fleet?.Clone() as NameIdentifierPair;
            temp.CarType = this.CarType?.Clone() as NameIdentifierPair;
            temp.RequestedDateUTC = this.RequestedDateUTC;
            temp.RequestedDateLocal = this.RequestedDateLocal;
            temp.TimeZoneInfo = this.TimeZoneInfo?.Clone() as TimeZone;
            temp.Pickup = this.Pickup?.Clone() as BookingLocation;
            temp.Destination = this.Destination?.Clone() as BookingLocation;
            temp.PaymentMethod = this.PaymentMethod;
            temp.Account = this.Account?.Clone() as BookingAccount;
            temp.AlternateAccount = this.AlternateAccount?.Clone() as AlternateAccount;
            temp.Card = this.Card?.Clone() as CreditCardRegistration;
            temp.Tip = this.Tip?.Clone() as TipInfo;
            temp.IsPreferredService = this.IsPreferredService;
            temp.BookingOwner = this.BookingOwner;
            temp.IsSplitPayment = this.IsSplitPayment;
            temp.CurrencySymbol = this.CurrencySymbol?.Clone() as string;
            temp.CurrencyCode = this.CurrencyCode?.Clone() as string;
            temp.IsPreferredDriver = this.IsPreferredDriver;
            temp.RouteStaticMapUrl = this.RouteStaticMapUrl?.Clone() as string;
            temp.CashOnlyEnabled = this.CashOnlyEnabled;
            temp.Options = this.Options?.Clone() as BookingOptions;
            temp.CallOnApproachNumber = this.CallOnApproachNumber?.Clone() as string;
            temp.PromoCode = this.PromoCode?.Clone() as string;
            temp.Price = this.Price?.Clone() as BookingPrice;
            temp.Driver = this.Driver?.Clone() as Driver;
            temp.PreferredDriverNumber = this.PreferredDriverNumber?.Clone() as string;
            temp.FixedPriceQuoteReference = this.FixedPriceQuoteReference?.Clone() as string;
            temp.FixedPriceEnabled = this.FixedPriceEnabled;
            temp.ReturnTripBookingIdentifier = this.ReturnTripBookingIdentifier?.Clone() as BookingIdentifier;
            temp.OriginalTripBookingIdentifier = this.OriginalTripBookingIdentifier?.Clone() as BookingIdentifier;
            temp.CoPaymentMethod = this.CoPaymentMethod;
            temp.Identifier = this.Identifier?.Clone() as BookingIdentifier;
            temp.TimeOffsetMinutes = this.TimeOffsetMinutes;
            temp.RCCISecurityCode = this.RCCISecurityCode?.Clone() as string;
            // Reading Status on the source may return the BookingStatus value rather than
            // StatusInt. Setting it on the copy writes StatusInt and recomputes the copy's
            // DisplayStatus against the current clock.
            temp.Status = this.Status;
            temp.StatusText = this.StatusText?.Clone() as string;
            temp.CreatedDateUTC = this.CreatedDateUTC;
            temp.VehicleDescription = this.VehicleDescription?.Clone() as string;
            temp.VehicleRegistration = this.VehicleRegistration?.Clone() as string;
            temp.VehicleETAInMinutes = this.VehicleETAInMinutes;
            temp.DriverRatingSubmitted = this.DriverRatingSubmitted;
            temp.System = this.System?.Clone() as ServiceProvider;
            temp.BookingFare = this.BookingFare?.Clone() as BookingFare;
            temp.CompletedDateUTC = this.CompletedDateUTC;
            // Route is a string, so the reference is shared; strings are immutable, so the copy
            // behaves the same as a cloned one.
            temp.Route = this.Route;
            temp.FrozenBooking = this.FrozenBooking?.Clone() as string;
            temp.SplitPaymentsJson = this.SplitPaymentsJson?.Clone() as string;
            temp.TrackingContactsJson = this.TrackingContactsJson?.Clone() as string;
            // Stops are added to the list the constructor created, in order, and null stops stay
            // null.
            foreach (var stop in ExtraStops)
            {
                temp.ExtraStops.Add(stop?.Clone() as BookingLocation);
            }
            return temp;   
        }

        public void StatusUpdated()
        {
            // Subscribers must take the booking from the event argument, because the sender is
            // null.
            OnStatusUpdate?.Invoke(null, this);
        }

        /// <summary>
        /// Overwrites this booking in place from another one and returns at once on null.
        /// BookingOwner, IsSplitPayment, FrozenBooking, SplitPaymentsJson, TrackingContactsJson and
        /// BookingStatus are not assigned here, so they keep this instance's values.
        /// </summary>
        public void Update(Booking booking)
        {
            if (booking == null)
            {
                return;
            }
            // As in Clone, BkIdentifier is assigned before Identifier. A blank incoming
            // BkIdentifier is replaced by the incoming Identifier's value, while a non-blank one
            // is kept as it is.
            BkIdentifier = booking.BkIdentifier?.Clone() as string;
            Fleet = booking.Fleet?.Clone() as NameIdentifierPair;
            CarType = booking.CarType?.Clone() as NameIdentifierPair;
            RequestedDateUTC = booking.RequestedDateUTC;
            RequestedDateLocal = booking.RequestedDateLocal;
            TimeZoneInfo = booking.TimeZoneInfo?.Clone() as TimeZone;
            Pickup = booking.Pickup?.Clone() as BookingLocation;
            Destination = booking.Destination?.Clone() as BookingLocation;
            // The existing list is emptied and refilled because ExtraStops cannot be reassigned.
            ExtraStops?.Clear();
            foreach (var stop in booking.ExtraStops)
            {
                ExtraStops?.Add(stop?.Clone() as BookingLocation);
            }
            PaymentMethod = booking.PaymentMethod;
            Account = booking.Account?.Clone() as BookingAccount;
            AlternateAccount = booking.AlternateAccount?.Clone() as AlternateAccount;
            Card = booking.Card?.Clone() as CreditCardRegistration;
            Tip = booking.Tip?.Clone() as TipInfo;
            IsPreferredService = booking.IsPreferredService;
            CurrencySymbol = booking.CurrencySymbol?.Clone() as string;
            CurrencyCode = booking.CurrencyCode?.Clone() as string;
            IsPreferredDriver = booking.IsPreferredDriver;
            RouteStaticMapUrl = booking.RouteStaticMapUrl?.Clone() as string;
            CashOnlyEnabled = booking.CashOnlyEnabled;
            Options = booking.Options?.Clone() as BookingOptions;
            CallOnApproachNumber = booking.CallOnApproachNumber?.Clone() as string;
            PromoCode = booking.PromoCode?.Clone() as string;
            Price = booking.Price?.Clone() as BookingPrice;
            Driver = booking.Driver?.Clone() as Driver;
            PreferredDriverNumber = booking.PreferredDriverNumber?.Clone() as string;
            FixedPriceQuoteReference = booking.FixedPriceQuoteReference?.Clone() as string;
            FixedPriceEnabled = booking.FixedPriceEnabled;
            ReturnTripBookingIdentifier = booking.ReturnTripBookingIdentifier?.Clone() as BookingIdentifier;
            OriginalTripBookingIdentifier = booking.OriginalTripBookingIdentifier?.Clone() as BookingIdentifier;
            CoPaymentMethod = booking.CoPaymentMethod;
            Identifier = booking.Identifier?.Clone() as BookingIdentifier;
            TimeOffsetMinutes = booking.TimeOffsetMinutes;
            RCCISecurityCode = booking.RCCISecurityCode?.Clone() as string;
            // Goes through the Status setter, so StatusInt and this instance's BookingStatus, with
            // its display status, are updated together.
            Status = booking.Status;
            StatusText = booking.StatusText?.Clone() as string;
            CreatedDateUTC = booking.CreatedDateUTC;
            VehicleDescription = booking.VehicleDescription?.Clone() as string;
            VehicleRegistration = booking.VehicleRegistration?.Clone() as string;
            VehicleETAInMinutes = booking.VehicleETAInMinutes;
            DriverRatingSubmitted = booking.DriverRatingSubmitted;
            System = booking.System?.Clone() as ServiceProvider;
            BookingFare = booking.BookingFare?.Clone() as BookingFare;
            CompletedDateUTC = booking.CompletedDateUTC;
            Route = booking.Route?.Clone() as string;
        }

        // Have to add this manually...
        private class RealmHelper : IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            /// <summary>
            /// Realm calls this to create an empty Booking when it builds objects from the store;
            /// the constructor still sets up ExtraStops and BookingStatus.
            /// </summary>
            public RealmObject CreateInstance() => new Booking();

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // Runs when an unmanaged booking is added to a realm and IsManaged is already
                // true, so each assignment takes the managed branch of its setter and moves the
                // backing field into the store.
                var target = (Booking)instance;
                // With skipDefaults set, null strings and false or zero values are not written and
                // the store keeps its own defaults. For example, a null _bkIdentifier is skipped,
                // while "A1" is written.
                if (!skipDefaults || target._bkIdentifier != null) target.BkIdentifier = target._bkIdentifier;
                if (!skipDefaults || target._confirmationSecurityCode != null) target.RCCISecurityCode = target._confirmationSecurityCode;
                if (!skipDefaults || target._status != default(int)) target.StatusInt = target._status;
                if (!skipDefaults || target._splitPaymentsJson != null) target.SplitPaymentsJson = target._splitPaymentsJson;
                // Because false is the default for bool, an unmanaged BookingOwner of false is not
                // written when skipDefaults is set, even though the JSON default for this field is
                // true.
                if (!skipDefaults || target._bookingOwner != default(bool)) target.BookingOwner = target._bookingOwner;
                if (!skipDefaults || target._isSplitPayment != default(bool)) target.IsSplitPayment = target._isSplitPayment;
                if (!skipDefaults || target._driverRatingSubmitted != default(bool)) target.DriverRatingSubmitted = target._driverRatingSubmitted;
                if (!skipDefaults || target._frozenBooking != null) target.FrozenBooking = target._frozenBooking;
                if (!skipDefaults || target._trackingContactsJson != null) target.TrackingContactsJson = target._trackingContactsJson;
            }

            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
            {
                // Reports that instances have no primary key value, so Realm gets none from this
                // helper.
                value = null;
                return false;
            }
        }
    }
}
