/*
 * Calls GlobalBookerModel directly rather than through the screens, seeding and inspecting the
 * fixture's store to see what the server side recorded. The model is one static instance shared
 * with AppFixture, so each test first calls StartSignedOut and signs in a new customer. Login,
 * Book and the inline calls wrap the model's callback methods in AppFixture.Call. Each hands it a
 * done action that the callback invokes after copying its result into a local. Store access is
 * locked as elsewhere in the "app" collection.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Networking.GlobalBookerWebAPI;
using Xunit;

namespace RenroRo.Tests
{
    /// <summary>
    /// GlobalBookerModel against the stand-in server: the login cascade, a refused login, a
    /// booking made and cancelled, the silent re-login when the server forgets the session, and a
    /// shared web client's timeout.
    /// </summary>
    [Collection("app")]
    public class ModelTests
    {
        /// <summary>
        /// State such as LoginState and LoginSessionToken carries over between tests on this shared
        /// instance.
        /// </summary>
        private static readonly GlobalBookerModel Model = AppFixture.Model;
        private readonly AppFixture _app;

        public ModelTests(AppFixture app)
        {
            _app = app;
        }

        private static LoginState Login(string email, string password)
        {
            // Stays LoggedOut unless the callback sets it.
            var result = LoginState.LoggedOut;
            // The callback's message is ignored; only the state is returned.
            AppFixture.Call(done => Model.EmailLogin(email, password, false, true, (state, message) =>
            {
                result = state;
                done();
            }));
            return result;
        }

        private static Booking Book()
        {
            // Stays null unless the callback hands back a created booking.
            Booking booking = null;
            var pickup = new BookingLocation { Address = new Address { FullTextAddress = "General Post Office", GEOLocation = new GEOLocation { Latitude = 53.3494, Longitude = -6.2603 } } };
            // A cash booking for the next available time with only a pickup; the callback's
            // message and failure flag are ignored.
            AppFixture.Call(done => Model.CreateBooking(new BookingDetails { Pickup = pickup, PaymentMethod = BookingPaymentMethod.Cash, RequestedDateType = BookingDateType.NextAvailable },
                BookingDateType.NextAvailable, (message, created, failed) =>
                {
                    booking = created;
                    done();
                }));
            return booking;
        }

        [Fact]
        public void EmailLoginCascadeFillsDefaultsHistoryAndFavourites()
        {
            _app.StartSignedOut();
            var email = SignInJobTests.NewCustomer(_app.Store);
            lock (_app.Store)
            {
                // Seeded before login so the login cascade has to fetch it; the "F" plus email
                // identifier keeps it unique per customer, and IsHome is what puts it among the
                // home favourites checked below.
                _app.Store.FindCustomer(email).Favourites[0].Add(new JsonObject
                {
                    ["Identifier"] = "F" + email, ["Name"] = "GYM", ["IsHome"] = true,
                    ["Address"] = new JsonObject { ["FullTextAddress"] = "Croke Park", ["GEOLocation"] = new JsonObject { ["Latitude"] = 53.3607, ["Longitude"] = -6.2512 } }
                });
            }
            Assert.Equal(LoginState.LoggedIn, Login(email, "secret123"));
            var booking = Book();

            // Logging in again picks up the booking just made, which the first login's history
            // could not contain.
            Assert.Equal(LoginState.LoggedIn, Login(email, "secret123"));
            // History and favourites are polled for up to 10000 ms, since they may arrive after
            // the login callback.
            Assert.True(SpinWait.SpinUntil(() => Model.FavoriteHomeLocations?.Count > 0 && Model.BookingHistory?.Bookings?.Count > 0, 10000));
            Assert.Equal("GYM", Model.FavoriteHomeLocations.Single().Name);
            Assert.Equal(booking.BkIdentifier, Model.BookingHistory.Bookings.Single().BkIdentifier);
            Assert.False(string.IsNullOrEmpty(Model.HomeBookingDefaults?.FleetID));
        }

        [Fact]
        public void CreateBookingThenCancelBooking()
        {
            _app.StartSignedOut();
            Assert.Equal(LoginState.LoggedIn, Login(SignInJobTests.NewCustomer(_app.Store), "secret123"));
            var booking = Book();
            // Book returns only after the model's history already holds the new booking.
            Assert.Contains(Model.BookingHistory.Bookings, b => b.BkIdentifier == booking.BkIdentifier);

            var cancelled = false;
            AppFixture.Call(done => Model.CancelBooking(booking.Identifier, (success, message) =>
            {
                cancelled = success;
                done();
            }));
            Assert.True(cancelled);
            lock (_app.Store)
                Assert.Equal((int)DispatchStatus.Cancelled, (int)_app.Store.Bookings[booking.Identifier.Identifier].Booking["Status"]);
        }

        [Fact]
        public void StaleSessionTokenLogsInAgainSilently()
        {
            _app.StartSignedOut();
            var email = SignInJobTests.NewCustomer(_app.Store);
            Assert.Equal(LoginState.LoggedIn, Login(email, "secret123"));
            var staleToken = Model.LoginSessionToken;
            lock (_app.Store)
                _app.Store.Sessions.Remove(staleToken);

            var verified = false;
            // The promo check can only succeed if the model logs in again on its own with the
            // saved credentials.
            AppFixture.Call(done => Model.VerifyPromoCode("WELCOME5", (success, message) =>
            {
                verified = success;
                done();
            }));
            Assert.True(verified);
            Assert.Equal(LoginState.LoggedIn, Model.LoginState);
            Assert.NotEqual(staleToken, Model.LoginSessionToken);
            lock (_app.Store)
                Assert.Equal(email, _app.Store.Sessions[Model.LoginSessionToken].Email);
        }

        /// <summary>
        /// A shared web client that has sent requests still takes a caller's own timeout.
        /// </summary>
        [Fact]
        public async Task SharedWebClientTakesATimeoutOnEachCall()
        {
            string reply = null;
            // An empty object is posted as the body, and the callback keeps the raw JSON reply.
            // The 30-second timeout is passed for this call alone, even though DefaultInstance may
            // already have sent requests in earlier tests.
            await GlobalBookerWebAPIClient.DefaultInstance.SendRequest("CustomerApp/AppConfiguration", HttpMethod.Post, new { }, (string json) => reply = json, null, TimeSpan.FromSeconds(30));
            Assert.NotNull(reply);
        }
    }
}
