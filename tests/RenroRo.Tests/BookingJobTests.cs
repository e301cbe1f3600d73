/*
 * Drives the app through the Phone and Device helpers to book taxis from the home map, then checks
 * both the screen text and the bookings the in-process server has stored. Each test starts signed
 * in as a fresh customer, so filtering the store by that email finds only the test's own bookings.
 * Carousel captions are read from the screen dump with a regex. The HomeFragment's current booking
 * is read on the UI thread to check values the screen does not show. The shared AppFixture keeps
 * one app for the collection, and the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Android.Host;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Models;
using Xunit;

namespace RenroRo.Tests
{
    /// <summary>
    /// Booking a taxi from the home map, with its options, as a user does it; and the
    /// rules of the carousel and of the address search they rest on.
    /// </summary>
    [Collection("app")]
    public class BookingJobTests
    {
        /// <summary>
        /// Shared by every test in the "app" collection; its Store is the same object the
        /// in-process server writes bookings to.
        /// </summary>
        private readonly AppFixture _app;

        public BookingJobTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Signs in as a new customer, so the bookings are the test's own, with the pickup at the
        /// General Post Office.
        /// </summary>
        private string StartAsNewCustomer()
        {
            // A new email per test keeps Bookings(email) from picking up bookings made by other
            // tests.
            var email = SignInJobTests.NewCustomer(_app.Store);
            _app.StartSignedIn(email);
            // Moving the map centre is what sets the pickup, as the first test below checks.
            Phone.Map(53.3494, -6.2603);
            return email;
        }

        private List<JsonObject> Bookings(string email)
        {
            // The server shares this store from the same process, so the filter runs under a lock
            // on the store object. ToList copies the matches before the lock is released.
            lock (_app.Store)
                return _app.Store.Bookings.Values.Where(b => b.Owner.Email == email).Select(b => b.Booking).ToList();
        }

        /// <summary>
        /// Waiting for the exact quoted line makes sure the results for this search have arrived
        /// before item 0 is picked. Item 0 is therefore taken to be the named place.
        /// </summary>
        private static void ChooseDestination(string search, string name)
        {
            Phone.Tap("rlDestinationDetails");
            Phone.Type("txtSearchAddress", search);
            Phone.WaitFor(s => s.Contains("lblAddressLine1: \"" + name + "\""));
            Phone.Item("rvMatchingAddresses", 0);
        }

        /// <summary>
        /// Captions come back in screen order. The list is recomputed on each call because cards
        /// come and go as options change.
        /// </summary>
        private static List<string> Cards() =>
            Regex.Matches(Phone.Screen(), "lblCarousal: \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToList();

        private static void TapCard(string caption) => Phone.Item("rvCourousal", Cards().IndexOf(caption));

        /// <summary>
        /// Single throws unless the top activity holds exactly one HomeFragment, so call this only
        /// while the home screen is on top.
        /// </summary>
        private static BookingDetails CurBooking() => Device.Run(() =>
            ((Android.Support.V7.App.AppCompatActivity)Device.TopActivity).SupportFragmentManager.Fragments.OfType<HomeFragment>().Single().CurBooking);

        [Fact]
        public void MovingTheMapOrMyLocationSetsThePickup()
        {
            StartAsNewCustomer();
            Phone.Map(53.3438, -6.2546);
            Assert.StartsWith("Trinity College Dublin", Phone.Text("txtPickUpAddress"));
            // Setting the device location alone does not move the pickup; the my_location menu
            // item does. The latitude check shows the pickup took the device's position.
            Phone.Location(53.3398, -6.2618);
            Phone.Menu("my_location");
            Assert.StartsWith("St Stephen's Green Shopping Centre", Phone.Text("txtPickUpAddress"));
            Assert.Equal(53.3398, CurBooking().Pickup.Address.GEOLocation.Latitude);
            Phone.Map(51.8977, -8.4749);
            Assert.StartsWith("English Market", Phone.Text("txtPickUpAddress"));

            // A point outside the serviced area hides Book now and shows btnNonServiced, which
            // explains why.
            Phone.Map(52.5, -7.5);
            Assert.False(Phone.Shows("btnBookNow"));
            Phone.Tap("btnNonServiced");
            Assert.Contains("Bookings cannot be made from this location.", Phone.Screen());
        }

        [Fact]
        public void SearchingAnAddressSetsTheDestination()
        {
            StartAsNewCustomer();
            Phone.Tap("rlDestinationDetails");
            Phone.Type("txtSearchAddress", "street");
            Phone.WaitFor(s => s.Contains("lblAddressLine1"));
            // "street" yields four matches. A search of only a space then hides the matches and
            // shows the recent locations instead.
            Assert.Contains("rvMatchingAddresses (4 items)", Phone.Screen());
            Phone.Type("txtSearchAddress", " ");
            Assert.False(Phone.Shows("rvMatchingAddresses"));
            Assert.True(Phone.Shows("rvRecentLocations"));

            Phone.Type("txtSearchAddress", "connolly");
            Phone.WaitFor(s => s.Contains("lblAddressLine1: \"Connolly Station\""));
            Phone.Item("rvMatchingAddresses", 0);
            Assert.StartsWith("Connolly Station", Phone.Text("txtDestinationAddress"));
            Assert.Equal(53.3531, CurBooking().Destination.Address.GEOLocation.Latitude);
        }

        [Fact]
        public void AddressSearch_OutsideTheHomeAreaResolvesAGoogleSuggestion()
        {
            StartAsNewCustomer();
            // With the map outside the home area, the search offers English Market second. Picking
            // it fills the full address with its postcode, and the Promo code card is not offered
            // there.
            Phone.Map(52.5, -7.5);
            Phone.Tap("llPickupAddressDetails");
            Phone.Type("txtSearchAddress", "cork");
            var screen = Phone.WaitFor(s => s.Contains("English Market"));
            Assert.Contains("lblAddressLine1: \"English Market\"\n      lblAddressLine2: \"Princes Street, Cork\"", screen);
            Phone.Item("rvMatchingAddresses", 1);
            Assert.Equal("English Market\nPrinces Street, Cork, T12 NC8Y, Ireland", Phone.Text("txtPickUpAddress"));
            Assert.DoesNotContain("Promo code", Cards());
        }

        [Fact]
        public void BookNowCreatesTheBookingAfterTheConfirmScreen()
        {
            var email = StartAsNewCustomer();
            // Book now stays disabled until a destination is set.
            Assert.Contains("btnBookNow (disabled)", Phone.Screen());
            ChooseDestination("market", "English Market");
            Phone.Tap("btnBookNow");
            // English Market is far from the pickup, so the trip is refused with the distance
            // notice and no booking is made.
            Assert.Contains("Trips longer than 100 km cannot be booked in the app.", Phone.Screen());
            Phone.Tap("btnOk");

            ChooseDestination("connolly", "Connolly Station");
            Phone.Tap("btnBookNow");
            Assert.Contains("Please confirm your booking details", Phone.Screen());
            Phone.Tap("btnBook");
            Assert.Contains("Your booking has been received.", Phone.Screen());
            // Single asserts that exactly one booking reached the store. The tracking screen, once
            // it shows btnCancel, carries that booking's identifier.
            var booking = Bookings(email).Single();
            Assert.StartsWith("Connolly Station", (string)booking["Destination"]["Address"]["FullTextAddress"]);
            Phone.Tap("btnOk");
            Assert.Contains("#" + booking["Identifier"]["Identifier"], Phone.WaitFor(s => s.Contains("btnCancel")));

            // After going back and answering btnOne, the carousel starts again at Estimate fare.
            Phone.Back();
            Phone.Tap("btnOne");
            Assert.Equal("Estimate fare", Cards()[0]);
        }

        [Fact]
        public void BookForLaterSendsTheChosenTime()
        {
            var email = StartAsNewCustomer();
            ChooseDestination("connolly", "Connolly Station");
            Phone.Tap("btnBookLater");
            Phone.Tap("btnTimeSelection");
            string Picker() => Regex.Match(Phone.Screen(), "timePicker: \"(\\d\\d:\\d\\d)\"").Groups[1].Value;
            var shown = Picker();
            // Typing 00:00 leaves the picker showing the same time as before.
            Phone.Type("timePicker", "00:00");
            Assert.Equal(shown, Picker());

            var dublin = TimeZoneInfo.FindSystemTimeZoneById("Europe/Dublin");
            var now = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, dublin);
            // Ninety minutes ahead if that is still today in Dublin, else 23:59 today. For
            // example, at 10:00 it is 11:30, but at 22:45 adding ninety minutes gives 00:15
            // tomorrow, so 23:59 is used.
            var later = now.AddMinutes(90).Date == now.Date ? now.AddMinutes(90) : now.Date.AddMinutes(23 * 60 + 59);
            Phone.Type("timePicker", later.ToString("HH:mm"));
            Phone.Tap("btnOk");
            Phone.Tap("btnDone");
            Phone.Tap("btnBook");
            var booking = Bookings(email).Single();
            // Seconds are dropped because the picker holds only hours and minutes. The Dublin wall
            // time is converted to UTC to match RequestedDateUTC.
            var expected = TimeZoneInfo.ConvertTimeToUtc(new DateTime(later.Year, later.Month, later.Day, later.Hour, later.Minute, 0), dublin);
            Assert.Equal(expected, DateTime.Parse((string)booking["RequestedDateUTC"]).ToUniversalTime());
            Assert.Equal((int)DispatchStatus.Pending, (int)booking["Status"]);
        }

        [Fact]
        public void EstimateCardAsksForADestinationThenQuotesAFixedPrice()
        {
            var email = StartAsNewCustomer();
            TapCard("Estimate fare");
            Phone.Tap("btnSelectDestination");
            Phone.Type("txtSearchAddress", "connolly");
            Phone.WaitFor(s => s.Contains("lblAddressLine1: \"Connolly Station\""));
            Phone.Item("rvMatchingAddresses", 0);
            // Captures the digits after the euro sign and the optional space.
            var quote = decimal.Parse(Regex.Match(Phone.WaitFor(s => s.Contains("Quote for this trip")), "Quote for this trip: € ?(\\d+)").Groups[1].Value);
            Phone.Tap("btnAcceptAndBook");
            Assert.Contains("lblTitle: \"Quote\"", Phone.Screen());
            Phone.Tap("btnBook");
            var price = Bookings(email).Single()["Price"];
            // Compares the price type and amount together, so a failure shows both.
            Assert.Equal(((int)BookingPriceType.Quote, quote), ((int)price["Type"], (decimal)price["Amount"]));
        }

        [Fact]
        public void BookingOptionsChangeCarTypePaymentTipRemarkAndPreferredService()
        {
            StartAsNewCustomer();
            ChooseDestination("connolly", "Connolly Station");
            TapCard("SALOON");
            Phone.Type("npCarTypes", "RenroRo Executive - Executive");
            Phone.Tap("btnSelect");
            // Executive does not take cash, so choosing it switches the payment to Card with a
            // notice.
            Assert.Contains("Cash is not available for this car type, so Card is used instead.", Phone.Screen());
            Phone.Tap("btnOk");
            TapCard("Tips");
            Phone.Type("tipPicker", "10%");
            Phone.Tap("btnSelect");
            TapCard("Help the driver");
            // Item 5 of the notes list is the remark asserted below.
            Phone.Item("rvNotes", 5);
            TapCard("EXECUTIVE");
            // Switching back to Saloon keeps Card, as the final check shows.
            Phone.Type("npCarTypes", "RenroRo Taxis - Saloon");
            Phone.Tap("btnSelect");
            TapCard("Preferred service");
            Phone.Tap("btnTwo");

            var booking = CurBooking();
            Assert.Equal(("SALOON", BookingPaymentMethod.Card, "10%", "Waiting at reception", true),
                (booking.CarType.Identifier, booking.PaymentMethod, booking.Tip?.Name, booking.Pickup.Remark?.Name, booking.IsPreferredService));
        }

        [Fact]
        public void Carousel_ShowsTheCardsTheFleetAndPaymentMethodAllow()
        {
            StartAsNewCustomer();
            // With Cash, the carousel has no Tips or Preferred service cards. Card adds both, and
            // Executive drops Preferred service again.
            Assert.Equal(new[] { "Estimate fare", "SALOON", "Cash", "Help the driver", "Promo code" }, Cards());
            TapCard("Cash");
            Phone.Type("npPaymentTypes", "Card");
            Phone.Tap("btnSelect");
            Assert.Equal(new[] { "Estimate fare", "SALOON", "Card", "Tips", "Help the driver", "Preferred service", "Promo code" }, Cards());
            TapCard("SALOON");
            Phone.Type("npCarTypes", "RenroRo Executive - Executive");
            Phone.Tap("btnSelect");
            Assert.Equal(new[] { "Estimate fare", "EXECUTIVE", "Card", "Tips", "Help the driver", "Promo code" }, Cards());
        }

        /// <summary>
        /// Saved defaults whose fleet the area lacks fall back to the area's first fleet, and the
        /// saved remarks are offered though free-form remarks are not allowed.
        /// </summary>
        [Fact]
        public void DefaultsTheAreaLacksFallBackAndSavedRemarksAreOffered()
        {
            // The callback replaces the customer's first saved defaults with a fleet and car type
            // that the area lacks, and turns free-form remarks off.
            BookingsJobTests.SignInAsNewCustomer(_app, customer => customer.Defaults[0] = new JsonObject
            {
                ["PaymentMethod"] = 1, ["FleetID"] = "GONE", ["CarTypeID"] = "GONE", ["FareType"] = 0, ["AllowFreeFormRemarks"] = false
            });
            Phone.Map(53.3494, -6.2603);
            ChooseDestination("connolly", "Connolly Station");
            // Book now is enabled even though the saved car type is gone, because SALOON is used
            // in its place.
            Assert.DoesNotContain("btnBookNow (disabled)", Phone.Screen());
            Assert.Equal("SALOON", CurBooking().CarType.Identifier);
            TapCard("Help the driver");
            // Here item 3 is Waiting at reception; in the options test it is item 5, since the
            // notes list differs when free-form remarks are off.
            Phone.Item("rvNotes", 3);
            Assert.Equal("Waiting at reception", CurBooking().Pickup.Remark?.Name);
        }

        [Fact]
        public void PromoCodeGoesOnTheBooking()
        {
            var email = StartAsNewCustomer();
            ChooseDestination("connolly", "Connolly Station");
            TapCard("Promo code");
            Phone.Type("txtFreeFormPromocode", "BOGUS1");
            Phone.Tap("btnDone");
            Assert.Contains("This promo code is not valid.", Phone.Screen());
            // android:button1 is the positive button of the error dialog. Dismissing it returns to
            // the promo field.
            Phone.Tap("android:button1");
            Phone.Type("txtFreeFormPromocode", "WELCOME5");
            Phone.Tap("btnDone");
            // An accepted code becomes a carousel caption and is sent with the booking.
            Assert.Contains("WELCOME5", Cards());
            Phone.Tap("btnBookNow");
            Phone.Tap("btnBook");
            Assert.Equal("WELCOME5", (string)Bookings(email).Single()["PromoCode"]);
        }

        [Fact]
        public void MapShowsThePromotionAndNearbyCarsAndCallsTheOperator()
        {
            StartAsNewCustomer();
            var screen = Phone.Screen();
            Assert.Contains("txtPromotionAdLabel: \"Airport runs", screen);
            // A marker entry shows nearby cars are drawn on the map.
            Assert.Contains("; marker ", screen);
            Assert.Contains("lblEtaMins: \"ETA 1MIN\"", screen);
            Phone.Tap("txtPromotionAdLabel");
            // Tapping the promotion opens a web link, and the call menu opens the dialler with the
            // operator's number.
            Assert.Contains("(opened) android.intent.action.VIEW http", Phone.Screen());
            Phone.Menu("m_call_operator");
            Assert.Contains("(opened) android.intent.action.DIAL tel:+35315550100", Phone.Screen());
        }
    }
}
