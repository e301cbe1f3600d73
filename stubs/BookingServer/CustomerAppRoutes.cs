using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace BookingServer
{
    /// <summary>
    /// CustomerApp: host and service details, app configuration, providers, nearby vehicles,
    /// address lookups and the app's log.
    /// </summary>
    public static class CustomerAppRoutes
    {
        public static void Map(BookingApi api, ServerStore store)
        {
            api.Add("CustomerApp/HostRequest", call => new
            {
                HomeURL = "~/Home/",
                RoamingURL = "~/Roaming/",
                HomeSystemCityName = (string)store.Areas[0]["City"],
                IsRoaming = false,
                IsServiced = true,
                FixedPriceEnabled = true,
                HostThresholdKm = 50,
                HomeSystemBoundaries = BookingApi.Stamped(store.Areas[0]["Boundary"], call.Data?["HomeSystemBoundariesDataStamp"])
            }, true);

            api.Add("CustomerApp/AppConfiguration", call =>
            {
                var reply = store.Data["AppConfiguration"].DeepClone().AsObject();
                foreach (var (name, value) in store.Data["AppConfigurationStamped"].AsObject())
                {
                    // The stamp of BookingFeaturesDS travels as BookingFeaturesDataStamp.
                    var stampName = (name.EndsWith("DS") ? name[..^2] : name) + "DataStamp";
                    reply[name] = BookingApi.Stamped(value, call.Data?[stampName]);
                }
                return reply;
            }, true);

            api.Add("CustomerApp/ServiceRequest", call =>
            {
                var index = store.AreaAt(call.Data?["PickupLocation"]);
                var area = store.Areas[Math.Max(index, 0)];
                var fleets = area["Fleets"].AsArray();
                return new
                {
                    HomeURL = "~/Home/",
                    RoamingURL = "~/Roaming/",
                    HomeSystemCityName = (string)store.Areas[0]["City"],
                    IsServiced = index >= 0,
                    IsRoaming = index > 0,
                    ServiceFailureMessage = index < 0 ? (string)store.Data["ServiceFailureMessage"] : null,
                    FixedPriceEnabled = fleets.Any(f => (bool)f["PriceQuoteEnabled"]),
                    CurrencySymbol = (string)area["CurrencySymbol"],
                    CurrencyCode = (string)area["CurrencyCode"],
                    TimeZoneID = (string)area["TimeZoneID"],
                    RoamingSystemID = index > 0 ? (string)area["SystemID"] : null,
                    ServiceSettings = BookingApi.Stamped(store.Data["ServiceSettings"], call.Data?["ServiceSettingsDataStamp"]),
                    PaymentGateways = BookingApi.Stamped(store.Data["PaymentGateways"], call.Data?["PaymentGatewaysDataStamp"]),
                    FleetSettings = BookingApi.Stamped(fleets.Select(FleetSettings).ToList(), call.Data?["FleetSettingsDataStamp"]),
                    RoamingSystemBoundaries = BookingApi.Stamped(store.Areas[1]["Boundary"], call.Data?["RoamingBoundariesDataStamp"]),
                    ServiceAreaBoundaries = BookingApi.Stamped(area["Boundary"], call.Data?["ServiceAreaBoundaryDataStamp"]),
                    Tips = BookingApi.Stamped(store.Data["Tips"], call.Data?["TipsDataStamp"]),
                    FareEstimateMeteredDisclaimer = BookingApi.Stamped(store.Data["FareEstimateMeteredDisclaimer"], call.Data?["FareEstimateMeteredDisclaimerDataStamp"]),
                    FareEstimateFixedPriceDisclaimer = BookingApi.Stamped(store.Data["FareEstimateFixedPriceDisclaimer"], call.Data?["FareEstimateFixedPriceDisclaimerDataStamp"]),
                    BookingFeeRequiredForCashBooking = false,
                    ServiceFeeLink = "~/ServiceFees",
                    FlightOptionEnabled = true
                };
            }, true);

            api.Add("CustomerApp/GetServiceProviderDetails", call => new
            {
                ServiceProviders = BookingApi.Stamped(store.Areas[call.Area]["ServiceProviders"], call.Data?["ServiceProviderDetailsDataStamp"])
            }, true);

            api.Add("CustomerApp/GetNearbyVehicles", call =>
            {
                var location = call.Data?["GEOLocation"] ?? throw new ApiError("No location was sent.");
                var fleetID = (string)call.Data["Fleet"]?["Identifier"];
                var carTypeID = (string)call.Data["CarType"]?["Identifier"];
                var vehicles = store.Data["Vehicles"].AsArray()
                    .Where(v => (fleetID == null || (string)v["FleetID"] == fleetID) && (carTypeID == null || (string)v["CarTypeID"] == carTypeID))
                    .Select(v => (Vehicle: v, Km: Geo.Km(v["GEOLocation"], location)))
                    .Where(v => v.Km <= 10)
                    .OrderBy(v => v.Km)
                    .Select(v =>
                    {
                        var vehicle = v.Vehicle.DeepClone().AsObject();
                        vehicle["VehicleETAInMinutes"] = Geo.Minutes(v.Km);
                        return vehicle;
                    }).ToList();
                var index = store.AreaAt(location);
                return new
                {
                    Vehicles = vehicles,
                    NearestVehicleInMinutes = vehicles.Count > 0 ? (double)vehicles[0]["VehicleETAInMinutes"] : 0,
                    IsServiced = index >= 0,
                    IsRoaming = index > 0,
                    ServiceFailureMessage = index < 0 ? (string)store.Data["ServiceFailureMessage"] : null
                };
            });

            api.Add("CustomerApp/AddressLookup", call =>
            {
                var text = (string)call.Data?["SearchText"];
                if (string.IsNullOrWhiteSpace(text))
                {
                    throw new ApiError("Please enter an address to search for.");
                }
                return new { Addresses = store.FindAddresses(text.Trim()) };
            }, true);

            api.Add("CustomerApp/LatLongToAddress", call =>
            {
                var location = call.Data?["GeoLocation"] ?? throw new ApiError("No location was sent.");
                return new { Address = store.NearestAddress(location) ?? throw new ApiError("No address was found at this location.") };
            }, true);

            api.Add("CustomerApp/LatLongForAddress", call =>
            {
                var text = (string)call.Data?["Address"];
                var address = string.IsNullOrWhiteSpace(text) ? null : store.FindAddresses(text.Trim()).FirstOrDefault();
                return new { Address = address ?? throw new ApiError("This address was not found.") };
            }, true);

            api.Add("CustomerApp/Log", call =>
            {
                Console.WriteLine($"App log ({call.Data?["LogType"]}) {call.Data?["BookingIdentifier"]}: {call.Data?["Message"]}");
                store.LogMessages.Add(call.Data?.DeepClone().AsObject());
                return new { };
            }, true);
        }

        /// <summary>
        /// A fleet's FleetServiceSettings: its own service settings with the fleet's identity,
        /// payment methods and car type identifiers.
        /// </summary>
        private static JsonObject FleetSettings(JsonNode fleet)
        {
            var settings = fleet["ServiceSettings"].DeepClone().AsObject();
            foreach (var name in new[] { "Identifier", "Name", "PaymentMethods", "DefaultPaymentMethod", "BookingPaymentFacilities" })
            {
                settings[name] = fleet[name].DeepClone();
            }
            settings["CarTypeIdentifiers"] = new JsonArray(fleet["CarTypes"].AsArray().Select(c => c["Identifier"].DeepClone()).ToArray());
            return settings;
        }
    }
}
