/*
 * Drives the app's card screens through the static Phone helper and checks each result twice: on
 * the rendered screen text and in the customer's stored cards. Each test signs in a fresh customer
 * through BookingsJobTests, then opens the card form from the settings menu. The static
 * Gateways.Accept flag is switched on only around the one tap or swipe that reaches the gateway,
 * and a finally block always clears it. That way a failed assertion cannot leave acceptance on for
 * later tests in the shared "app" collection. Every read of the store holds a lock on the
 * fixture's store.
 */
using System.Linq;
using Android.Host;
using BookingServer;
using Xunit;

namespace RenroRo.Tests
{
    /// <summary>
    /// Register a card, then choose or remove the registered cards; and a refused
    /// registration reported to the user.
    /// </summary>
    [Collection("app")]
    public class CardJobTests
    {
        /// <summary>
        /// Shared by every class in the "app" collection; xUnit hands the same fixture instance to
        /// each constructor.
        /// </summary>
        private readonly AppFixture _app;

        public CardJobTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Fills the open card form with a valid Visa card under the profile name and saves it;
        /// accept makes the gateway stand-in accept the card for this call.
        /// </summary>
        internal static void EnterCard(string profileName, bool accept)
        {
            Phone.Type("txtCardNumber", "4111111111111111");
            Phone.Type("txtCardExpiry", "1230");
            Phone.Type("txtCVV", "123");
            Phone.Type("txtCardHolderName", "Jane Doe");
            Phone.Type("txtCardProfileName", profileName);
            // Acceptance is set only after typing, so it covers just the save tap below.
            Gateways.Accept = accept;
            try
            {
                Phone.Tap("btnSave");
            }
            finally
            {
                // Cleared even when the tap throws, so later steps start with the gateway
                // refusing.
                Gateways.Accept = false;
            }
        }

        private string[] CardNames(StoredCustomer customer)
        {
            lock (_app.Store)
            {
                // Reads CardName from each entry of the first Cards list while holding the store
                // lock; with no cards this yields an empty array, which the refused-registration
                // test checks.
                return customer.Cards[0].Select(card => (string)card["CardName"]).ToArray();
            }
        }

        [Fact]
        public void RegisterACardInTheSettings()
        {
            var customer = BookingsJobTests.SignInAsNewCustomer(_app);
            Phone.Menu("m_settings");
            // Row 3 opens a value prompt; the "12" typed here is checked later under the "Driver"
            // row.
            Phone.Item("rvHomeSettings", 3);
            Phone.Type("txtValue", "12");
            Phone.Tap("btnOk");
            Phone.Item("rvHomeSettings", 5);
            // A number the app rejects as a Discover card; the dialog is closed with the
            // platform's positive button below.
            Phone.Type("txtCardNumber", "6011111111111117");
            Assert.Contains("Discover cards are not supported.", Phone.Screen());
            Phone.Tap("android:button1");
            // With "13" typed as the expiry, Save is expected to be disabled.
            Phone.Type("txtCardExpiry", "13");
            Assert.Contains("btnSave: \"Save\" (disabled)", Phone.Screen());

            // Both rejected values are cleared before EnterCard fills the form with a card the
            // gateway accepts.
            Phone.Type("txtCardNumber", "");
            Phone.Type("txtCardExpiry", "");
            EnterCard("Personal", true);
            // Selecting the saved card should show payment as "Card" with a registered-card row,
            // and the driver value entered earlier should still be there.
            Phone.Tap("btnSelect");
            var screen = Phone.Screen();
            // Carriage returns are stripped so the "\n" in the expected text matches whatever line
            // ending Screen produces.
            Assert.Contains("txtTitle: \"Payment\"\n      txtValue: \"Card\"", screen.Replace("\r", ""));
            Assert.Contains("txtTitle: \"Registered credit card\"", screen);
            Assert.Contains("txtTitle: \"Driver\"\n      txtValue: \"12\"", screen.Replace("\r", ""));
            Assert.Equal(new[] { "Personal" }, CardNames(customer));
        }

        [Fact]
        public void ChooseAndRemoveRegisteredCards()
        {
            var customer = BookingsJobTests.SignInAsNewCustomer(_app);
            BookingsJobTests.AddCardInSettings("Personal");
            Phone.Menu("m_settings");
            Phone.Item("rvHomeSettings", 5);
            // The second card goes in through the list's Add button, because AddCardInSettings has
            // already registered "Personal".
            Phone.Tap("btnAdd");
            EnterCard("Work", true);
            Assert.Contains("lblCardName: \"Work\"", Phone.Screen());

            // Tapping row 1, the "Work" card, makes it the default, as the store check below
            // confirms.
            Phone.Item("rvCards", 1);
            lock (_app.Store)
            {
                Assert.True((bool)customer.Cards[0].Single(card => (string)card["CardName"] == "Work")["IsDefault"]);
            }
            // Removing a card by swipe also runs with the gateway accepting, and is reset in
            // finally just as in EnterCard.
            Gateways.Accept = true;
            try
            {
                // Row 0 is "Personal"; after the swipe one row remains and the store keeps only
                // "Work".
                Phone.Swipe("rvCards", 0);
            }
            finally
            {
                Gateways.Accept = false;
            }
            var screen = Phone.Screen();
            Assert.Contains("rvCards (1 items)", screen);
            Assert.DoesNotContain("\"Personal\"", screen);
            Assert.Equal(new[] { "Work" }, CardNames(customer));
        }

        /// <summary>
        /// Save checks the card number again, though editing the other fields enables it; a
        /// hyphenated holder name is taken.
        /// </summary>
        [Fact]
        public void SaveChecksTheNumberAndTakesAHyphenatedName()
        {
            var customer = BookingsJobTests.SignInAsNewCustomer(_app);
            Phone.Menu("m_settings");
            Phone.Item("rvHomeSettings", 5);
            // A short number; the other fields are still filled, so the rejection below must come
            // from Save itself.
            Phone.Type("txtCardNumber", "4111");
            Phone.Type("txtCardExpiry", "1230");
            Phone.Type("txtCVV", "123");
            Phone.Type("txtCardHolderName", "Mary Smith-Jones");
            Phone.Type("txtCardProfileName", "Personal");
            Gateways.Accept = true;
            try
            {
                Phone.Tap("btnSave");
                Assert.Contains("Enter a valid card number.", Phone.Screen());
                Phone.Tap("android:button1");
                // After the dialog is dismissed, the full number is entered and Save succeeds with
                // the same hyphenated holder name, leaving exactly one stored card.
                Phone.Type("txtCardNumber", "4111111111111111");
                Phone.Tap("btnSave");
            }
            finally
            {
                Gateways.Accept = false;
            }
            Assert.Equal(new[] { "Personal" }, CardNames(customer));
        }

        /// <summary>
        /// The gateway refuses the card: the user is told and nothing is registered.
        /// </summary>
        [Fact]
        public void RefusedCardRegistrationIsReportedToTheUser()
        {
            var customer = BookingsJobTests.SignInAsNewCustomer(_app);
            Phone.Menu("m_settings");
            Phone.Item("rvHomeSettings", 5);
            // Passing false leaves the gateway refusing the save.
            EnterCard("Personal", false);
            var screen = Phone.Screen();
            Assert.Contains("\"Card registration failed\"", screen);
            // The expected text ends right after "Save", so the button must not carry "(disabled)"
            // and the user can retry.
            Assert.Contains("btnSave: \"Save\"\n", screen.Replace("\r", ""));
            Assert.Empty(CardNames(customer));
        }
    }
}
