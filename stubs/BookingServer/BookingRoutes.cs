using System;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace BookingServer
{
    /// <summary>
    /// Booking: create, estimate, follow, change, cancel and rate bookings, Ride Pay, split fares
    /// and place details. A booking moves one status further each time the app polls for it.
    /// </summary>
    public static class BookingRoutes
    {
        // DispatchStatus numbers: Pending 2, Accepted 3, Dispatched 4, PickedUp 5, Completed 6, Cancelled 8.
        private static readonly string[] _statusTexts =
        {
            "New", "Creating", "Pending", "Accepted", "Dispatched", "Picked up", "Completed", "Cancelling", "Cancelled",
            "No pickup", "Discarded", "Updating", "Future", "Past", "Invitation"
        };

        // The app's order: a booking is dispatched to the drivers before one accepts it.
        private static readonly int[] _nextStatus = { 0, 0, 4, 5, 3, 6 };

        // A 1x1 PNG stands in for the driver's photo.
        private const string DriverPhoto = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==";

        public static void Map(BookingApi api, ServerStore store)
        {
            api.Add("Booking/Create", call =>
            {
                var booking = call.Data?["Booking"]?.DeepClone().AsObject() ?? throw new ApiError("No booking was sent.");
                var area = store.AreaAt(booking["Pickup"]?["Address"]?["GEOLocation"]);
                var payment = (int?)booking["PaymentMethod"] ?? 0;
                if (area < 0)
                {
                    throw new ApiError((string)store.Data["ServiceFailureMessage"]);
                }
                if (payment == 2 && booking["Card"] == null)
                {
                    throw new ApiError("Please choose a card to pay with.");
                }
                if (payment == 3 && call.Customer.Account == null)
                {
                    throw new ApiError("Please link a business account before booking on account.");
                }
                if (payment == 3 && (bool?)call.Customer.Details["RevalidateAccount"] == true)
                {
                    throw new ApiError("Your business account must be checked again before you book on it.", 4);
                }
                if (!string.IsNullOrWhiteSpace((string)booking["PromoCode"]))
                {
                    store.PromoCode((string)booking["PromoCode"]);
                }
                booking["RequestedDateUTC"] ??= DateTime.UtcNow;
                Add(store, call.Customer, booking, area, 2);
                return new { Message = "Your booking has been received.", Booking = booking };
            });

            api.Add("Booking/CreateRidePayBooking", call =>
            {
                var carInfo = ((string)call.Data?["CarInfo"])?.Trim();
                if (string.IsNullOrEmpty(carInfo))
                {
                    throw new ApiError("Please enter the taxi's registration.");
                }
                // The trip starts where the taxi is, at the address nearest to it.
                string Plate(string registration) => registration.Replace("-", "").Replace(" ", "").ToUpperInvariant();
                var taxi = store.Data["Vehicles"].AsArray().FirstOrDefault(v => Plate((string)v["Registration"]) == Plate(carInfo))?["GEOLocation"]
                    ?? throw new ApiError("No taxi with this registration is working now.");
                var address = store.Data["Addresses"].AsArray().OrderBy(a => Geo.Km(a["GEOLocation"], taxi)).First().DeepClone().AsObject();
                address["GEOLocation"] = taxi.DeepClone();
                var booking = new JsonObject
                {
                    ["Pickup"] = new JsonObject { ["Address"] = address },
                    ["PaymentMethod"] = 2,
                    ["Card"] = call.Data["Card"]?.DeepClone() ?? throw new ApiError("Please choose a card to pay with."),
                    ["VehicleRegistration"] = carInfo.ToUpperInvariant(),
                    ["RCCISecurityCode"] = Random.Shared.Next(1000, 10000).ToString(CultureInfo.InvariantCulture),
                    ["RequestedDateUTC"] = DateTime.UtcNow
                };
                var promo = (string)call.Data["PromoCode"];
                if (!string.IsNullOrWhiteSpace(promo))
                {
                    store.PromoCode(promo);
                    booking["PromoCode"] = promo;
                }
                Add(store, call.Customer, booking, 0, 5);
                return new { Message = "You can now pay for this ride in the app.", Booking = booking };
            });

            api.Add("Booking/GetServiceEstimate", call =>
            {
                var trip = call.Data?["Booking"];
                var pickup = trip?["Pickup"]?["Address"]?["GEOLocation"];
                var destination = trip?["Destination"]?["Address"]?["GEOLocation"];
                if (pickup == null || destination == null)
                {
                    throw new ApiError("Please choose a destination for an estimate.");
                }
                var fleet = store.Fleet(trip["Fleet"]);
                var fare = Fare(fleet, Geo.Km(pickup, destination));
                var area = store.Areas[Math.Max(store.AreaAt(pickup), 0)];
                var fixedPrice = (bool)fleet["PriceQuoteEnabled"];
                return new
                {
                    IncTolls = fare,
                    ExcTolls = fare,
                    CurrencySymbol = (string)area["CurrencySymbol"],
                    CurrencyCode = (string)area["CurrencyCode"],
                    FixedPriceEnabled = fixedPrice,
                    FixedPrice = fixedPrice ? Math.Round(fare) : 0,
                    FixedPriceQuoteReference = fixedPrice ? "Q" + store.NextId() : null,
                    FareEstimateMin = Math.Round(fare * 0.9m, 2),
                    FareEstimateMax = Math.Round(fare * 1.1m, 2)
                };
            });

            api.Add("Booking/GetBookingHistory", call =>
            {
                var from = Utc(call.Data?["FromBookingCreatedDateUTC"]) ?? DateTime.MinValue;
                return store.Bookings.Values.Where(b => b.Owner == call.Customer && Utc(b.Booking["CreatedDateUTC"]) >= from).Select(b => b.Booking).ToList();
            });

            api.Add("Booking/GetStatusUpdateForBookings", call => call.Data?.AsArray()
                .Where(i => store.Bookings.ContainsKey((string)i?["Identifier"] ?? ""))
                .Select(i => Status(Advance(store, store.Bookings[(string)i["Identifier"]]), call))
                .ToList() ?? throw new ApiError("No bookings were sent."));

            api.Add("Booking/Status", call => Status(Find(store, call.Id), call));

            api.Add("Booking/Cancel", call =>
            {
                var entry = Find(store, call.Id);
                if ((int)entry.Booking["Status"] > 4)
                {
                    throw new ApiError("This booking can no longer be cancelled.");
                }
                SetStatus(store, entry.Booking, 8);
                return new { Message = "Your booking has been cancelled.", BookingStatus = Status(entry, call) };
            });

            api.Add("Booking/Update", call =>
            {
                var entry = Find(store, call.Id);
                var booking = entry.Booking;
                if ((int)booking["Status"] > 4)
                {
                    throw new ApiError("This booking can no longer be changed.");
                }
                foreach (var name in new[] { "Tip", "Price", "IsPreferredService" })
                {
                    booking[name] = call.Data?[name]?.DeepClone() ?? booking[name]?.DeepClone();
                }
                if (call.Data?["PickupRemarks"] != null && booking["Pickup"] is JsonObject pickup)
                {
                    pickup["Remark"] = call.Data["PickupRemarks"].DeepClone();
                }
                if (call.Data?["DropoffRemarks"] != null && booking["Destination"] is JsonObject destination)
                {
                    destination["Remark"] = call.Data["DropoffRemarks"].DeepClone();
                }
                return new { Message = "Your booking has been updated.", BookingStatus = Status(entry, call) };
            });

            api.Add("Booking/NotifyUserPickedUpStatus", call =>
            {
                var entry = Find(store, call.Id);
                if ((bool?)call.Data?["IsPickedUp"] == true && (int)entry.Booking["Status"] < 5)
                {
                    SetStatus(store, entry.Booking, 5);
                }
                return Status(entry, call);
            });

            api.Add("Booking/GetBookingDriverPhoto", call =>
            {
                if (Find(store, call.Id).Booking["Driver"] == null)
                {
                    throw new ApiError("No driver has been assigned yet.");
                }
                return Convert.FromBase64String(DriverPhoto);
            });

            api.Add("Booking/RateTrip", call =>
            {
                var booking = Find(store, call.Id).Booking;
                if ((int)booking["Status"] != 6)
                {
                    throw new ApiError("Only a completed trip can be rated.");
                }
                booking["DriverRatingSubmitted"] = true;
                // Only the flag is kept; the rating and comments are just written to the console.
                Console.WriteLine($"Trip {call.Id} rated {call.Data?["Rating"]}: {call.Data?["Comments"]}");
                return new { Message = "Thank you for rating your trip." };
            });

            api.Add("Booking/GetBookingRatingStatus", call => call.Data?.AsArray()
                .Where(i => store.Bookings.ContainsKey((string)i?["Identifier"] ?? ""))
                .Select(i => store.Bookings[(string)i["Identifier"]].Booking)
                .Select(b => new
                {
                    Identifier = (string)b["Identifier"]["Identifier"],
                    RatingSummitted = (bool?)b["DriverRatingSubmitted"] ?? false,
                    IsRoaming = (bool)b["Identifier"]["IsRoaming"]
                }).ToList() ?? throw new ApiError("No bookings were sent."));

            api.Add("Booking/TrackMyTaxiLiveBookingPhoneNumbers", call =>
            {
                // Nothing is sent to the mobile numbers: the reply only counts them.
                Find(store, call.Data?["BookingID"]?.ToJsonString());
                return new { Message = $"Your trip is shared with {call.Data["MobileNumbers"]?.AsArray().Count ?? 0} contact(s)." };
            });

            api.Add("Booking/GetPlaceByID", call =>
            {
                var address = store.Address(call.Data?["PlaceID"]?.ToJsonString()) ?? throw new ApiError("This place was not found.");
                return new { PlaceName = (string)address["Place"], DataFields = address["DataFields"] ?? new JsonArray() };
            });

            #region Split fares

            api.Add("Booking/SplitPaymentsRequest", call =>
            {
                var entry = Find(store, call.Id);
                if (entry.Owner != call.Customer)
                {
                    throw new ApiError("Only the person who booked can split the fare.");
                }
                var status = entry.Booking["BookingStatus"].AsObject();
                var payments = (status["SplitPayments"] ??= new JsonArray()).AsArray();
                foreach (var mobile in call.Data?["MobileNumbers"]?.AsArray().Select(m => (string)m) ?? Enumerable.Empty<string>())
                {
                    var token = Guid.NewGuid().ToString("N");
                    payments.Add(new JsonObject { ["Token"] = token, ["Mobile"] = mobile, ["RequestStatus"] = 0, ["AuthorisedAmount"] = 0 });
                    store.SplitTokens[token] = call.Id;
                    // This console line is the only place the token goes; no message reaches the
                    // mobile.
                    Console.WriteLine($"Split fare request for {mobile}: token {token}");
                }
                status["IsSplitPayment"] = payments.Count > 0;
                return Status(entry, call);
            });

            api.Add("Booking/GetBookingDetailsFromRequestTokenForSplitPayment", call =>
            {
                // The invitation is the opener's from now on: the app finds its own by UserID.
                var entry = FindSplit(store, call);
                entry.Booking["BookingStatus"]["SplitPayments"].AsArray().First(p => (string)p["Token"] == (string)call.Data["Token"])["UserID"] = call.Customer.ID;
                Status(entry, call);
                return new { Message = $"{entry.Owner.Details["FirstName"]} asks you to share the fare.", Booking = entry.Booking };
            });

            api.Add("Booking/UpdateSplitPaymentRequest", call =>
            {
                var token = (string)call.Data?["Token"];
                var payment = FindSplit(store, call).Booking["BookingStatus"]["SplitPayments"].AsArray().First(p => (string)p["Token"] == token);
                var accepted = (int?)call.Data["SplitPaymentRequestStatus"] == 1;
                payment["RequestStatus"] = accepted ? 1 : 2;
                payment["UserID"] = call.Customer.ID;
                return new { Message = accepted ? "You have accepted the split fare." : "You have declined the split fare." };
            });

            #endregion
        }

        /// <summary>
        /// Gives the booking its identifier and first status and keeps it for the customer.
        /// </summary>
        private static void Add(ServerStore store, StoredCustomer customer, JsonObject booking, int area, int status)
        {
            var id = store.NextId();
            var identifier = new JsonObject
            {
                ["Identifier"] = id,
                ["IsRoaming"] = area > 0,
                ["SystemID"] = store.Areas[area]["SystemID"].DeepClone(),
                ["URLIdentifier"] = Guid.NewGuid().ToString("N"),
                ["UserBookingReference"] = id
            };
            booking["Identifier"] = identifier;
            booking["CreatedDateUTC"] = DateTime.UtcNow;
            booking["BookingStatus"] = new JsonObject { ["Identifier"] = identifier.DeepClone() };
            store.Bookings[id] = (customer, booking);
            SetStatus(store, booking, status);
            Console.WriteLine($"Booking {id} made by {customer.Email}");
        }

        private static (StoredCustomer Owner, JsonObject Booking) Find(ServerStore store, string id) =>
            store.Bookings.TryGetValue(id ?? "", out var entry) ? entry : throw new ApiError("This booking was not found.");

        private static (StoredCustomer Owner, JsonObject Booking) FindSplit(ServerStore store, ApiCall call) =>
            store.SplitTokens.TryGetValue((string)call.Data?["Token"] ?? "", out var id) ? store.Bookings[id] : throw new ApiError("This split fare request is not valid.");

        /// <summary>
        /// The booking's status as the caller sees it: BookingOwner tells whether they made it.
        /// </summary>
        private static JsonNode Status((StoredCustomer Owner, JsonObject Booking) entry, ApiCall call)
        {
            var status = entry.Booking["BookingStatus"];
            status["BookingOwner"] = entry.Owner == call.Customer;
            return status;
        }

        /// <summary>
        /// Moves an active booking one status on; a booking for later stays pending until its time.
        /// </summary>
        private static (StoredCustomer Owner, JsonObject Booking) Advance(ServerStore store, (StoredCustomer Owner, JsonObject Booking) entry)
        {
            var status = (int)entry.Booking["Status"];
            if (status >= 2 && status <= 5 && !(status == 2 && Utc(entry.Booking["RequestedDateUTC"]) > DateTime.UtcNow))
            {
                SetStatus(store, entry.Booking, _nextStatus[status]);
            }
            return entry;
        }

        /// <summary>
        /// Sets the status and what comes with it: a vehicle and driver on acceptance, the vehicle
        /// coming to the pickup, and the fare on completion.
        /// </summary>
        private static void SetStatus(ServerStore store, JsonObject booking, int status)
        {
            var info = booking["BookingStatus"].AsObject();
            booking["Status"] = status;
            booking["StatusText"] = _statusTexts[status];
            info["Status"] = status;
            info["StatusText"] = _statusTexts[status];
            var pickup = booking["Pickup"]?["Address"]?["GEOLocation"];
            var destination = booking["Destination"]?["Address"]?["GEOLocation"];
            if (status == 3)
            {
                var vehicle = store.Data["Vehicles"].AsArray()
                    .OrderBy(v => (string)v["CarTypeID"] == (string)booking["CarType"]?["Identifier"] ? 0 : 1)
                    .ThenBy(v => Geo.Km(v["GEOLocation"], pickup)).First().DeepClone().AsObject();
                var drivers = store.Data["Drivers"].AsArray();
                var driver = drivers[int.Parse((string)booking["Identifier"]["Identifier"]) % drivers.Count];
                info["Vehicle"] = vehicle;
                info["Driver"] = driver.DeepClone();
                info["DriverContactNumber"] = driver["DriverContactNumber"].DeepClone();
                booking["Driver"] = driver.DeepClone();
                booking["VehicleRegistration"] = vehicle["Registration"].DeepClone();
                booking["VehicleDescription"] = vehicle["Description"].DeepClone();
            }
            if (info["Vehicle"] is JsonObject car && pickup != null)
            {
                // Accepted, the car sets off; then it is at the pickup, then at the destination.
                var target = status == 6 ? destination ?? pickup : pickup;
                var share = status >= 5 ? 1 : 0;
                var location = car["GEOLocation"];
                location["Latitude"] = (double)location["Latitude"] + ((double)target["Latitude"] - (double)location["Latitude"]) * share;
                location["Longitude"] = (double)location["Longitude"] + ((double)target["Longitude"] - (double)location["Longitude"]) * share;
                car["VehicleETAInMinutes"] = status == 3 ? Geo.Minutes(Geo.Km(location, pickup)) : 0;
                booking["VehicleETAInMinutes"] = car["VehicleETAInMinutes"].DeepClone();
            }
            if (status == 6)
            {
                var price = (decimal?)booking["Price"]?["Amount"] ?? 0;
                var fare = new JsonObject
                {
                    ["Total"] = price > 0 ? price : Fare(store.Fleet(booking["Fleet"]), pickup != null && destination != null ? Geo.Km(pickup, destination) : 0),
                    ["CancellationFee"] = 0,
                    ["PaymentMethod"] = booking["PaymentMethod"]?.DeepClone() ?? 1
                };
                info["BookingFare"] = fare;
                booking["BookingFare"] = fare.DeepClone();
                info["CompletedDateUTC"] = DateTime.UtcNow;
                booking["CompletedDateUTC"] = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Flag fall plus the fleet's rate per kilometre.
        /// </summary>
        private static decimal Fare(JsonNode fleet, double km) =>
            Math.Round((decimal)fleet["FlagFall"] + (decimal)fleet["PerKm"] * (decimal)km, 2);

        /// <summary>
        /// The time in UTC; a time without a zone is taken as UTC.
        /// </summary>
        private static DateTime? Utc(JsonNode node)
        {
            var time = node?.GetValue<DateTime>();
            return time?.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(time.Value, DateTimeKind.Utc) : time?.ToUniversalTime();
        }
    }
}
