/*
 * Drives the signed-in app through the drawer screens by tapping and typing through Phone, then
 * checks both the screen text and what the booking server recorded. Tests that change a customer's
 * data start from SettingsJobTests.SignInAsNewCustomer, so each works on a fresh customer; the
 * others reuse the fixture's default sign-in. The parent tracker helpers need a set order:
 * AddTwoTrackingContacts leaves the PIN dialog open for the caller to type into, and
 * RemoveFirstContact expects the tracker list on screen. Every read of server state is taken
 * inside lock (_app.Store), the same lock the sign-in helpers hold when adding customers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using Xunit;

namespace RenroRo.Tests
{
    /// <summary>
    /// Promo codes, sharing, the parent tracker, about and rating the app, from the
    /// drawer, push registration and log messages as the server receives them; and the
    /// parent tracker's PIN rules.
    /// </summary>
    [Collection("app")]
    public class DrawerJobTests
    {
        /// <summary>
        /// Shared fixture that xUnit gives every class in the "app" collection; those classes run
        /// one at a time, so one test's server writes never overlap another's.
        /// </summary>
        private readonly AppFixture _app;

        public DrawerJobTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Opens the parent tracker, picks the two contacts on the phone and taps Done: the PIN
        /// dialog is up.
        /// </summary>
        private static void AddTwoTrackingContacts()
        {
            // A contact is added only when no entry with that name exists, so repeated calls on
            // the same device leave one entry per name.
            foreach (var contact in new[] { ("Amy Byrne", "086 111 0001"), ("Bob Walsh", "086 111 0002") })
            {
                if (!Device.Contacts.Any(c => c.Key == contact.Item1))
                    Device.Contacts.Add(new KeyValuePair<string, string>(contact.Item1, contact.Item2));
            }
            Phone.Menu("m_parent_tracker");
            Phone.Tap("btnAdd");
            Phone.Tap("btnAddFromContacts");
            // Picks the first two rows of the contact picker.
            Phone.Item("rvContacts", 0);
            Phone.Item("rvContacts", 1);
            // Done is tapped twice in a row; after the second tap the PIN dialog is showing, which
            // the caller's next Type into txtValue relies on.
            Phone.Tap("btnDone");
            Phone.Tap("btnDone");
        }

        /// <summary>
        /// Swipes the first added contact away, confirms, and gives the PIN.
        /// </summary>
        private static void RemoveFirstContact(string pin)
        {
            // Row 1 of the tracker list is the first added contact; the swipe raises a snackbar
            // whose action leads to the PIN prompt.
            Phone.Swipe("rvParentTrackerContacts", 1);
            Phone.Tap("snackbar_action");
            Phone.Type("txtValue", pin);
            Phone.Tap("btnOk");
        }

        [Fact]
        public void PromoCodesWalletListsAndChecksCodes()
        {
            // A fresh customer has no saved codes, which the Single() check below depends on.
            var customer = SettingsJobTests.SignInAsNewCustomer(_app);
            // The drawer offers the wallet once the home host's settings are known: from the
            // next start.
            _app.StartSignedIn(customer.Email);
            Phone.Menu("m_promo_codes");
            var screen = Phone.Screen();
            Assert.Contains("lblTitle: \"5.00 off your first trip.\"", screen);
            Assert.Contains("lblTitle: \"10% off trips to the airport.\"", screen);

            // Row 0 leads to the free-form field typed into next.
            Phone.Item("rvPromotionCodes", 0);
            Phone.Type("txtFreeFormPromocode", "NOSUCHCODE");
            Phone.Tap("btnDone");
            Assert.Contains("This promo code is not valid.", Phone.Screen());
            Phone.Tap("android:button1");
            // Typed in lower case, yet stored as WELCOME5, as the Equal below checks.
            Phone.Type("txtFreeFormPromocode", "welcome5");
            Phone.Tap("btnDone");
            Assert.Contains("android:message: \"5.00 off your first trip.\"", Phone.Screen());
            // Single() also proves the rejected NOSUCHCODE was not saved.
            lock (_app.Store)
                Assert.Equal("WELCOME5", (string)customer.PromoCodes.Single()["PromotionCode"]);

            Phone.Tap("android:button1");
            Phone.Back();
            Phone.Menu("m_promo_codes");
            // The screen is opened again so the count of 8 is read from a freshly loaded wallet
            // after the save.
            Assert.Contains("rvPromotionCodes (8 items)", Phone.Screen());
        }

        [Fact]
        public void ShareTheApp()
        {
            // Nothing is written to the server here, so the default account is enough.
            _app.StartSignedIn();
            Phone.Menu("m_share");
            Assert.Contains("tvSharePromocode: \"WELCOME5\"", Phone.Screen());
            Phone.Tap("twitterShareView");
            // Share options open an intent rather than a new screen; the screen text records it as
            // an "(opened)" line with the action and URI.
            Assert.Contains("(opened) android.intent.action.VIEW https://twitter.com/intent/tweet?text=Book%20a%20taxi", Phone.Screen());
            Phone.Tap("emailShareView");
            Assert.Contains("(opened) android.intent.action.SENDTO mailto:", Phone.Screen());
        }

        [Fact]
        public void ParentTrackerAddsAndRemovesContactsWithAPin()
        {
            var customer = SettingsJobTests.SignInAsNewCustomer(_app);
            AddTwoTrackingContacts();
            // Four characters, but not four digits, so OK stays disabled.
            Phone.Type("txtValue", "12ab");
            Assert.Contains("btnOk: \"OK\" (disabled)", Phone.Screen());
            Phone.Type("txtValue", "1234");
            Phone.Tap("btnOk");
            Assert.Contains("Your contacts have been added.", Phone.Screen());
            lock (_app.Store)
                Assert.Equal(new[] { 1234, 1234 }, customer.Contacts.Select(c => (int)c["PIN"]));

            Phone.Tap("android:button1");
            // A wrong PIN is refused and the contact kept; btnOne dismisses the error before the
            // retry.
            RemoveFirstContact("9999");
            Assert.Contains("The PIN is not correct.", Phone.Screen());
            Phone.Tap("btnOne");
            RemoveFirstContact("1234");
            Assert.Contains("rvParentTrackerContacts (3 items)", Phone.Screen());
            lock (_app.Store)
                Assert.Single(customer.Contacts);
            // The removal must show both on the server and in the app's own model.
            Assert.Single(AppFixture.Model.TrackMyTaxiContacts.Contacts);
        }

        [Fact]
        public void ParentTrackerPin_TakesExactlyFourDigits()
        {
            var customer = SettingsJobTests.SignInAsNewCustomer(_app);
            AddTwoTrackingContacts();
            // Three characters, five characters and four spaces each leave OK disabled, so both
            // length and blank input are checked.
            foreach (var pin in new[] { "123", "12345", "    " })
            {
                Phone.Type("txtValue", pin);
                Assert.Contains("btnOk: \"OK\" (disabled)", Phone.Screen());
            }
            // Leading zeros are lost: the PIN 0427 is kept as 427, and given again it matches.
            Phone.Type("txtValue", "0427");
            Phone.Tap("btnOk");
            lock (_app.Store)
                Assert.Equal(427, (int)customer.Contacts[0]["PIN"]);
            Phone.Tap("android:button1");
            // The removal PIN is typed with its leading zero, yet matches the stored 427.
            RemoveFirstContact("0427");
            // One of the two contacts is left, so the match succeeded.
            lock (_app.Store)
                Assert.Single(customer.Contacts);
        }

        [Fact]
        public void AboutShowsTermsPrivacyPolicyAndDisclaimer()
        {
            _app.StartSignedIn();
            Phone.Menu("m_about");
            Phone.Tap("tvTermsNConditions");
            // Matches rather than Contains, because the links point at the local test server and
            // \d+ accepts any port.
            Assert.Matches(@"\(opened\) android.intent.action.VIEW http://127.0.0.1:\d+/Terms", Phone.Screen());
            Phone.Tap("tvPrivacyPolicy");
            Assert.Matches(@"\(opened\) android.intent.action.VIEW http://127.0.0.1:\d+/Privacy", Phone.Screen());
            Phone.Tap("tvDisclaimer");
            // The disclaimer is shown in the app instead of opening a link.
            Assert.Contains("lblDescription: \"Fares, times and estimates shown in the app are a guide only.\"", Phone.Screen());
        }

        [Fact]
        public void RateTheApp()
        {
            var customer = SettingsJobTests.SignInAsNewCustomer(_app);
            Phone.Menu("m_about");
            Phone.Tap("tvRateApp");
            // Submit stays disabled until a rating is given.
            Assert.Contains("btnSubmit: \"Submit\" (disabled)", Phone.Screen());
            // The rating bar is set through the same Type call used for text fields.
            Phone.Type("ratingbar", "4");
            Phone.Type("txtRating", "Quick and easy");
            Phone.Tap("btnSubmit");
            Assert.Contains("Thank you for rating the app.", Phone.Screen());
            lock (_app.Store)
            {
                Assert.Equal(4, (int)customer.AppRating["Rating"]);
                Assert.Equal("Quick and easy", (string)customer.AppRating["Comments"]);
            }
            Phone.Tap("btnOk");
            // After OK, the about screen with its rate entry is back.
            Assert.Contains("tvRateApp", Phone.Screen());
        }

        [Fact]
        public void LoginRegistersTheDeviceForPush()
        {
            var customer = SettingsJobTests.SignInAsNewCustomer(_app);
            lock (_app.Store)
            {
                // The expected Context is computed the same way as the stored one: the model's
                // DeviceID as UTF-8 bytes, then Base64.
                Assert.Equal(0, (int)customer.PushRegistration["Instruction"]);
                Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(AppFixture.Model.DeviceID)), (string)customer.PushRegistration["Context"]);
            }
        }

        [Fact]
        public void LogInIsLoggedOnTheServer()
        {
            // The count is taken before signing in so that only the messages this sign-in adds are
            // examined; Single() then requires exactly one.
            int before;
            lock (_app.Store)
                before = _app.Store.LogMessages.Count;
            SettingsJobTests.SignInAsNewCustomer(_app);
            lock (_app.Store)
            {
                var logged = _app.Store.LogMessages.Skip(before).Single();
                Assert.Equal("Login Success", (string)logged["Message"]);
                Assert.Equal(0, (int)logged["LogType"]);
            }
        }
    }
}
