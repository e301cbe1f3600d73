/*
 * Drives the app through its screens with Phone taps, typing and screen dumps, then checks both
 * the dumped screen text and the bookings kept in the server store as JSON. Every test signs in as
 * a customer it has just created, so filtering the store's bookings by owner gives that test's
 * bookings alone, although all tests share one app and one store. Each step assumes the screen the
 * step before it left open: SignInAsNewCustomer ends on the home map and BookToTheAirport ends on
 * the booking's details. Later steps wait for the booking's title to change as its status moves
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Android.Host;
using BookingServer;
using Xunit;

namespace RenroRo.Tests
{
    /// <summary>
    /// The bookings list, following, cancelling and changing a booking, split fares,
    /// sharing the trip, rating it, and Ride Pay; and the list's grouping of the bookings.
    /// </summary>
    [Collection("app")]
    public class BookingsJobTests
    {
        /// <summary>
        /// The collection fixture, so every test in the "app" collection gets the same running app
        /// and store, and state from earlier tests is still there.
        /// </summary>
        private readonly AppFixture _app;

        public BookingsJobTests(AppFixture app)
        {
            _app = app;
        }

        #region Helpers

        /// <summary>
        /// Adds a new verified customer to the server (seed adds what else it keeps for them)
        /// and opens the app signed in as them, so the test's bookings, cards and favourites are
        /// its own.
        /// </summary>
        internal static StoredCustomer SignInAsNewCustomer(AppFixture app, Action<StoredCustomer> seed = null)
        {
            // The first ten characters of a Guid in "N" form make an address such as "c" plus ten
            // hex digits at example.com. Because each call gets a new address, StartSignedIn never
            // finds this customer already signed in, and it always logs out and logs in again.
            var email = "c" + Guid.NewGuid().ToString("N")[..10] + "@example.com";
            StoredCustomer customer;
            // The add and the seed run under the store's lock as one step, so no other code that
            // locks the store, as Bookings does, sees the customer without its seeded data.
            lock (app.Store)
            {
                customer = app.Store.AddCustomer(new JsonObject
                {
                    ["FirstName"] = "Sam", ["LastName"] = "Tester", ["Email"] = email, ["ContactNumber"] = "0871112222",
                    ["ContactISDCode"] = "+353", ["ContactISOCode"] = "IE", ["IsVerified"] = true, ["TAndCAccepted"] = true
                }, "secret123");
                // The seed runs before the app signs in, so seeded bookings are already on the
                // server when the app first loads them.
                seed?.Invoke(customer);
            }
            // Logs out whoever is signed in, logs in with this address and opens the app again on
            // the home map.
            app.StartSignedIn(email, "secret123");
            return customer;
        }

        /// <summary>
        /// Registers a card in the settings, with the gateway stand-in accepting, and makes it the
        /// payment method; back on the home map.
        /// </summary>
        internal static void AddCardInSettings(string profileName)
        {
            Phone.Menu("m_settings");
            Phone.Item("rvHomeSettings", 5);
            CardJobTests.EnterCard(profileName, true);
            Phone.Tap("btnSelect");
            // Going back leaves the settings on the home map, where BookToTheAirport starts by
            // tapping the destination.
            Phone.Back();
        }

        /// <summary>
        /// Books a taxi now from the map's pickup to Dublin Airport and closes the confirmation:
        /// the booking's details are up.
        /// </summary>
        private static void BookToTheAirport()
        {
            Phone.Tap("rlDestinationDetails");
            Phone.Type("txtSearchAddress", "Airport");
            // The matches list shows only after the search answers, so tapping row 0 before this
            // wait would find no list.
            Phone.WaitFor(s => s.Contains("rvMatchingAddresses"));
            Phone.Item("rvMatchingAddresses", 0);
            Phone.Tap("btnBookNow");
            Phone.Tap("btnBook");
            Phone.Tap("btnOk");
        }

        /// <summary>
        /// Waits until the title shows exactly this text with its quotes, e.g. "Accepted" waits for
        /// lblFragmentTitle: "Accepted". It returns the matching screen dump for the caller to
        /// check.
        /// </summary>
        private static string WaitForStatus(string title) => Phone.WaitFor(s => s.Contains("lblFragmentTitle: \"" + title + "\""));

        private JsonObject[] Bookings(StoredCustomer owner)
        {
            lock (_app.Store)
            {
                // The copies are taken under the lock, so later changes to the stored bookings do
                // not change what the test checks.
                return _app.Store.Bookings.Values.Where(b => b.Owner == owner).Select(b => b.Booking.DeepClone().AsObject()).ToArray();
            }
        }

        /// <summary>
        /// Puts the two contacts on the phone.
        /// </summary>
        private static void AddPhoneContacts()
        {
            foreach (var contact in new[] { ("Amy Byrne", "086 111 0001"), ("Bob Walsh", "086 111 0002") })
            {
                // A name already on the device is not added again, so several tests can call this
                // on the shared device and each contact stays listed once.
                if (!Device.Contacts.Any(c => c.Key == contact.Item1))
                    Device.Contacts.Add(new KeyValuePair<string, string>(contact.Item1, contact.Item2));
            }
        }

        /// <summary>
        /// Books by card and, once a driver has accepted, splits the fare with the two contacts
        /// picked from the phone's contacts.
        /// </summary>
        private static void BookByCardAndSplitTheFare()
        {
            // The contacts must be on the device before the contact picker opens, and a card is
            // added so that split fare is offered.
            AddPhoneContacts();
            AddCardInSettings("Personal");
            BookToTheAirport();
            // Split fare is opened only after this wait has seen the booking accepted.
            WaitForStatus("Accepted");
            Phone.Tap("btnShare");
            Phone.Tap("btnSplitFare");
            Phone.Tap("btnAdd");
            Phone.Tap("btnAddFromContacts");
            Phone.Item("rvContacts", 0);
            Phone.Item("rvContacts", 1);
            Phone.Tap("btnDone");
            Phone.Tap("btnDone");
        }

        #endregion

        [Fact]
        public void ListTheBookingsAndOpenOne()
        {
            var customer = SignInAsNewCustomer(_app);
            BookToTheAirport();
            Phone.Menu("home");
            Phone.Tap("btnOne");
            BookToTheAirport();
            // The identifiers are sorted so ids[0] and ids[1] name the same bookings on every run.
            var ids = Bookings(customer).Select(b => (string)b["Identifier"]["Identifier"]).OrderBy(id => id).ToArray();

            Phone.Menu("m_bookings");
            var screen = Phone.Screen();
            Assert.Contains("[BookingsActivity]", screen);
            Assert.Contains("lblHeader: \"Current\"", screen);
            // The leading "#" and the trailing space stop an id from matching inside a longer one:
            // "#12 " does not match "#123 ".
            Assert.Contains("#" + ids[0] + " ", screen);
            Assert.Contains("#" + ids[1] + " ", screen);
            Phone.Item("rvBookings", 1);
            Assert.Contains("#" + ids[1], Phone.Screen());
        }

        [Fact]
        public void FollowABookingUntilTheTripSummary()
        {
            var customer = SignInAsNewCustomer(_app);
            BookToTheAirport();
            Phone.Menu("m_logout");
            Phone.WaitFor(s => s.Contains("[LoggedOutActivity]"));
            // The home screen closes three seconds after the logout.
            Phone.Wait(3500);
            Phone.Tap("btnLogin");
            // The wait for the "Accepted" title comes after signing in again, and that screen must
            // show this registration.
            Assert.Contains("221-D-10452", WaitForStatus("Accepted"));
            var pickedUp = WaitForStatus("Picked up");
            Assert.Contains("DESTINATION", pickedUp);
            Assert.Contains("lblDriverName: \"", pickedUp);
            var summary = Phone.WaitFor(s => s.Contains("txtStatus: \"Completed\""));
            Assert.Contains("txtFare: \"", summary);
            // Once the summary shows Completed, the stored status must read 6.
            Assert.Equal(6, (int)Bookings(customer).Single()["Status"]);
            Phone.Tap("btnDone");
            // Done closes the summary, so the fare must no longer be on screen.
            Assert.DoesNotContain("txtFare", Phone.Screen());
        }

        [Fact]
        public void CancelABooking()
        {
            var customer = SignInAsNewCustomer(_app);
            BookToTheAirport();
            Phone.Tap("btnCancel");
            Phone.Tap("btnNo");
            // Answering No must leave the stored status at something other than 8.
            Assert.NotEqual(8, (int)Bookings(customer).Single()["Status"]);

            Phone.Tap("btnCancel");
            Phone.Tap("btnCancelBooking");
            var screen = Phone.Screen();
            Assert.Contains("lblFragmentTitle: \"Cancelled\"", screen);
            Assert.Contains("has been cancelled", screen);
            // After the cancel is confirmed, the title and message on screen and the stored status
            // of 8 must all agree.
            Assert.Equal(8, (int)Bookings(customer).Single()["Status"]);
        }

        [Fact]
        public void ChangeTheRemarksOfABooking()
        {
            var customer = SignInAsNewCustomer(_app);
            BookToTheAirport();
            Phone.Item("rvBookingDetails", 6);
            Phone.Item("rvNotes", 4);
            var screen = Phone.Screen();
            Assert.Contains("Your booking has been updated.", screen);
            Assert.Contains("lblDetail: \"Waiting at the front door\"", screen);
            // The note picked from the list must be both shown in the details and saved on the
            // server as the pickup's remark.
            Assert.Equal("Waiting at the front door", (string)Bookings(customer).Single()["Pickup"]["Remark"]["Name"]);
        }

        [Fact]
        public void SplitTheFareOfACardBooking()
        {
            // This customer has no card yet, so this first booking is not paid by card.
            var customer = SignInAsNewCustomer(_app);
            BookToTheAirport();
            WaitForStatus("Accepted");
            Phone.Tap("btnShare");
            Assert.True(Phone.Shows("btnTrackMyTaxi"));
            // Without a card, sharing offers tracking but not split fare.
            Assert.False(Phone.Shows("btnSplitFare"));
            Phone.Tap("btnCancel");
            Phone.Tap("btnCancel");
            Phone.Tap("btnCancelBooking");
            // The first Cancel closes the share choice, then the booking is cancelled and the
            // message closed, so the card booking below starts from the home map.
            Phone.Tap("btnOk");

            BookByCardAndSplitTheFare();
            // The cancelled booking is still stored, so two bookings belong to this customer and
            // Last() is used.
            var payments = Bookings(customer).Last()["BookingStatus"]["SplitPayments"].AsArray();
            // The mobiles are stored without the spaces typed on the device, so "086 111 0001"
            // becomes "0861110001".
            Assert.Equal(new[] { "0861110001", "0861110002" }, payments.Select(p => (string)p["Mobile"]));
            Phone.Tap("btnShare");
            Phone.Tap("btnSplitFare");
            var screen = Phone.Screen();
            Assert.Contains("txtContact: \"Amy Byrne\"", screen);
            Assert.Contains("txtContact: \"Bob Walsh\"", screen);
        }

        [Fact]
        public void AcceptASplitFareInvitation()
        {
            var owner = SignInAsNewCustomer(_app);
            BookByCardAndSplitTheFare();
            // Index 1 picks the invitation to the second contact.
            var token = (string)Bookings(owner).Single()["BookingStatus"]["SplitPayments"][1]["Token"];
            // Signing in as a second new customer makes that customer the one who opens the link.
            var invitee = SignInAsNewCustomer(_app);
            Phone.Link("renroro://booking.example/SplitPaymentRedirect?token=unknown");
            // An unknown token must end in the error dialog, which is closed before the real link
            // is opened.
            Assert.Contains("This split fare request is not valid.", Phone.WaitFor(s => s.Contains("[dialog]")));
            Phone.Tap("btnOk");

            Phone.Link("renroro://booking.example/SplitPaymentRedirect?token=" + token);
            Assert.Contains("lblFragmentTitle: \"Booking invite\"", Phone.WaitFor(s => s.Contains("btnAccept")));
            Phone.Tap("btnAccept");
            CardJobTests.EnterCard("Shared", true);
            Phone.Tap("btnSelect");
            var payment = Bookings(owner).Single()["BookingStatus"]["SplitPayments"][1];
            Assert.Equal(1, (int)payment["RequestStatus"]);
            // Accepting with a card must change the stored request's status to 1 and record the
            // invitee's ID on it.
            Assert.Equal(invitee.ID, (string)payment["UserID"]);
            Assert.DoesNotContain("btnAccept", Phone.Screen());
        }

        [Fact]
        public void ShareTheLiveTripWithContacts()
        {
            // The contacts are added first, so the picker lists them when row 3 of the details
            // opens tracking.
            AddPhoneContacts();
            SignInAsNewCustomer(_app);
            BookToTheAirport();
            Phone.Item("rvBookingDetails", 3);
            Phone.Tap("btnAdd");
            Phone.Tap("btnAddFromContacts");
            Phone.Item("rvContacts", 0);
            Phone.Item("rvContacts", 1);
            Phone.Tap("btnDone");
            Phone.Tap("btnDone");
            // Carriage returns are removed so the match works with either line ending, and the
            // expected text requires the count of 2 to follow the "Track my taxi" title directly.
            Assert.Contains("lblTitle: \"Track my taxi\"\n      imgTrackerCount\n      lblDetail: \"2\"", Phone.Screen().Replace("\r", ""));
            var booking = AppFixture.Model.BookingHistory.ActiveBookings.Single();
            // The app's own active booking must hold the same two mobiles that were picked.
            Assert.Equal(new[] { "0861110001", "0861110002" }, booking.TrackingContacts.Select(c => c.Mobile));
        }

        [Fact]
        public void RateAFinishedTrip()
        {
            var customer = SignInAsNewCustomer(_app);
            BookToTheAirport();
            // The rating form shows only after the trip has finished, so this wait allows up to 40
            // seconds.
            Phone.WaitFor(s => s.Contains("btnSubmit"), 40000);
            Phone.Type("ratingbar", "4");
            Phone.Type("txtRating", "Friendly and fast");
            Phone.Tap("btnSubmit");
            Assert.Contains("Thank you for rating your trip.", Phone.Screen());
            Assert.True((bool)Bookings(customer).Single()["DriverRatingSubmitted"]);
            Phone.Tap("btnOk");
            Assert.DoesNotContain("btnSubmit", Phone.Screen());
            // The same address is already signed in, so this only opens the app again, and the
            // finished booking reopened from the list must no longer ask for a rating.
            _app.StartSignedIn(AppFixture.Model.Customer.Email);
            Phone.Menu("m_bookings");
            Phone.Item("rvBookings", 1);
            Assert.DoesNotContain("btnSubmit", Phone.Screen());
        }

        [Fact]
        public void PayARideWithRidePay()
        {
            var customer = SignInAsNewCustomer(_app);
            AddCardInSettings("Personal");
            Phone.Menu("m_ride_pay");
            Phone.Type("txtCarNumber", "   ");
            // A car number of only spaces must leave the button disabled.
            Assert.Contains("btnRetrieveMyCode: \"Retrieve my code\" (disabled)", Phone.Screen());

            Phone.Type("txtCarNumber", "221-D-10452");
            Phone.Tap("btnRetrieveMyCode");
            // Retrieving the code must create exactly one booking for this customer with the typed
            // registration.
            var booking = Bookings(customer).Single();
            Assert.Equal("221-D-10452", (string)booking["VehicleRegistration"]);
            // The code on screen must equal the one the server stored with the booking.
            Assert.Contains("lblSecurityCode: \"" + (string)booking["RCCISecurityCode"] + "\"", Phone.Screen());
        }

        /// <summary>
        /// The list shows the current bookings, then those booked for later than the future
        /// window, then the finished ones, each under its header.
        /// </summary>
        [Fact]
        public void BookingsListGroupsCurrentFutureAndPastBookings()
        {
            string future = null, past = null;
            var owner = SignInAsNewCustomer(_app, customer =>
            {
                // The future booking is requested three hours ahead and the past one a day ago.
                future = Seed(customer, 2, DateTime.UtcNow.AddHours(3));
                past = Seed(customer, 6, DateTime.UtcNow.AddDays(-1));
            });
            BookToTheAirport();
            // The current booking is the one id that is neither of the two seeded.
            var current = Bookings(owner).Select(b => (string)b["Identifier"]["Identifier"]).Single(id => id != future && id != past);
            Phone.Menu("m_bookings");
            var screen = Phone.Screen();
            var order = new[] { "\"Current\"", "#" + current + " ", "\"Future\"", "#" + future + " ", "\"Past\"", "#" + past + " " }.Select(text => screen.IndexOf(text)).ToArray();
            // IndexOf returns -1 for text missing from the screen, so this fails if any header or
            // booking is not shown.
            Assert.DoesNotContain(-1, order);
            // The positions must already be in ascending order. If the "Future" header came before
            // "Current", the array would differ from its sorted copy and the test would fail.
            Assert.Equal(order.OrderBy(i => i), order);
        }

        /// <summary>
        /// A booking of the customer from the General Post Office to Heuston Station, kept on the
        /// server as the app would have made it.
        /// </summary>
        private string Seed(StoredCustomer customer, int status, DateTime requested)
        {
            // A System.Text.Json node can belong to only one parent, so the identifier is cloned
            // for BookingStatus and the store's addresses are cloned before they are attached.
            var id = _app.Store.NextId();
            var identifier = new JsonObject { ["Identifier"] = id, ["IsRoaming"] = false, ["SystemID"] = "NRC", ["UserBookingReference"] = id };
            // Each entry is stored with its owner, so Bookings finds it when filtering by
            // customer.
            _app.Store.Bookings[id] = (customer, new JsonObject
            {
                ["Identifier"] = identifier,
                ["Status"] = status,
                ["BookingStatus"] = new JsonObject { ["Identifier"] = identifier.DeepClone(), ["Status"] = status },
                ["RequestedDateUTC"] = requested,
                ["CreatedDateUTC"] = requested.AddMinutes(-30),
                ["PaymentMethod"] = 1,
                ["Pickup"] = new JsonObject { ["Address"] = _app.Store.Address("1011").DeepClone() },
                ["Destination"] = new JsonObject { ["Address"] = _app.Store.Address("1003").DeepClone() }
            });
            return id;
        }
    }
}
