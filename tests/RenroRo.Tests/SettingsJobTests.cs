/*
 * Drives the settings and profile screens as a user would, then checks each saved change in the
 * customer record held by the fixture's Store, read under its lock, and, where the app keeps a
 * copy, in AppFixture.Model. SignInAsNewCustomer is shared with the other test classes. It creates
 * a verified customer who has accepted the terms and has the password secret123, then starts the
 * app signed in as that customer.
 */
using System;
using System.Text.Json.Nodes;
using Android.Host;
using BookingServer;
using Xunit;

namespace RenroRo.Tests
{
    /// <summary>
    /// Booking defaults, notification settings, the business account, the profile and
    /// the password, from the app's drawer as a user does them.
    /// </summary>
    [Collection("app")]
    public class SettingsJobTests
    {
        private readonly AppFixture _app;

        public SettingsJobTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Adds a new verified customer to the server and opens the app signed in as them, so what
        /// a test changes for its customer touches no other test: the home map, the disclaimer
        /// closed.
        /// </summary>
        internal static StoredCustomer SignInAsNewCustomer(AppFixture app)
        {
            // Ten hex characters of a new Guid give each call its own email, so customers made by
            // different tests do not share an address in the shared store.
            var email = "f" + Guid.NewGuid().ToString("N")[..10] + "@example.com";
            StoredCustomer customer;
            lock (app.Store)
            {
                customer = app.Store.AddCustomer(new JsonObject
                {
                    ["FirstName"] = "Sam", ["LastName"] = "Tester", ["Email"] = email, ["ContactNumber"] = "0871112222",
                    ["IsVerified"] = true, ["TAndCAccepted"] = true
                }, "secret123");
            }
            app.StartSignedIn(email);
            return customer;
        }

        [Fact]
        public void SaveTheHomeAndRoamingBookingDefaults()
        {
            var customer = SignInAsNewCustomer(_app);
            Phone.Menu("m_settings");
            // Row 3 holds the preferred driver number, as the later check of PreferredDriverNumber
            // = 12 shows.
            Phone.Item("rvHomeSettings", 3);
            Phone.Type("txtValue", "abc");
            Phone.Tap("btnOk");
            // Non-numeric input is not taken.
            Assert.DoesNotContain("\"abc\"", Phone.Screen());
            Phone.Item("rvHomeSettings", 3);
            Phone.Type("txtValue", "12");
            Phone.Tap("btnOk");
            Phone.Item("rvHomeSettings", 1);
            Phone.Type("npCarTypes", "RenroRo Taxis - Estate");
            Phone.Tap("btnSelect");
            Phone.Tap("btnSave");
            Assert.Contains("Your settings have been saved.", Phone.Screen());
            Phone.Tap("android:button1");
            // 34 is entered after the save and never saved, so both the stored value and the model
            // value stay 12.
            Phone.Item("rvHomeSettings", 3);
            Phone.Type("txtValue", "34");
            Phone.Tap("btnOk");

            Phone.Tap("roaming_settings");
            // Roaming row 0 selects a fleet; the roaming default becomes NRK-TAXI while the home
            // default keeps NRC-TAXI.
            Phone.Item("rvRoamingSettings", 0);
            Phone.Tap("btnSelect");
            Phone.Tap("btnSave");
            Assert.Contains("Your settings have been saved.", Phone.Screen());
            lock (_app.Store)
            {
                // Defaults[0] holds the home defaults and Defaults[1] the roaming ones.
                Assert.Equal("NRC-TAXI", (string)customer.Defaults[0]["FleetID"]);
                Assert.Equal("ESTATE", (string)customer.Defaults[0]["CarTypeID"]);
                Assert.Equal(12, (int)customer.Defaults[0]["PreferredDriverNumber"]);
                Assert.Equal("NRK-TAXI", (string)customer.Defaults[1]["FleetID"]);
            }
            Assert.Equal("ESTATE", AppFixture.Model.HomeBookingDefaults.CarTypeID);
            Assert.Equal(12, AppFixture.Model.HomeBookingDefaults.PreferredDriverNumber);
            Assert.Equal("NRK-TAXI", AppFixture.Model.RoamingBookingDefaults.FleetID);
        }

        [Fact]
        public void SaveTheNotificationSettings()
        {
            var customer = SignInAsNewCustomer(_app);
            Phone.Menu("m_settings");
            Phone.Tap("btnNotificationSettings");
            // Taps rows 1 and 2 of the notification list before saving; the asserts below give the
            // stored values that result.
            Phone.Item("rvNotificationSettings", 1);
            Phone.Item("rvNotificationSettings", 2);
            Phone.Tap("btnSave");
            Assert.Contains("Your settings have been saved.", Phone.Screen());
            lock (_app.Store)
            {
                Assert.True((bool)customer.Details["Settings"]["EmailOnApproach"]);
                Assert.False((bool)customer.Details["Settings"]["SMSOnApproach"]);
                Assert.True((bool)customer.Details["Settings"]["SoundOnAccept"]);
            }
        }

        [Fact]
        public void LinkABusinessAccountWithACostCentre()
        {
            var customer = SignInAsNewCustomer(_app);
            Phone.Menu("m_settings");
            // Row 4 opens the business account form.
            Phone.Item("rvHomeSettings", 4);
            Phone.Item("rvAccount", 0);
            Phone.Type("txtValue", "100200");
            Phone.Tap("btnOk");
            Phone.Item("rvAccount", 1);
            // 1111 is the wrong PIN for account 100200; the right one, 4321, is entered after the
            // failure.
            Phone.Type("txtValue", "1111");
            Phone.Tap("btnOk");
            Phone.Item("rvAccount", 2);
            // Cost centre row 2 is the one stored as Engineering.
            Phone.Item("rvCostCentres", 2);
            Phone.Tap("btnDone");
            Assert.Contains("The account number or PIN is not correct.", Phone.Screen());
            lock (_app.Store)
                Assert.Null(customer.Account);

            Phone.Tap("android:button1");
            // Only the PIN is re-entered; the account number and cost centre chosen earlier are
            // kept, as the stored values prove.
            Phone.Item("rvAccount", 1);
            Phone.Type("txtValue", "4321");
            Phone.Tap("btnOk");
            Phone.Tap("btnDone");
            var screen = Phone.Screen();
            // A successful link returns to settings, showing the account number.
            Assert.Contains("[SettingsActivity]", screen);
            Assert.Contains("txtValue: \"100200\"", screen);
            lock (_app.Store)
            {
                Assert.Equal("100200", (string)customer.Account["AccountNumber"]);
                Assert.Equal("Engineering", (string)customer.Account["CostCentreName"]);
            }
        }

        [Fact]
        public void EditTheProfile()
        {
            var customer = SignInAsNewCustomer(_app);
            Phone.Menu("m_profile");
            // An empty first name is refused before anything is saved.
            Phone.Type("txtFirstName", "");
            Phone.Tap("btnSaveDetails");
            Assert.Contains("Please enter a valid first name.", Phone.Screen());
            Phone.Tap("android:button1");

            Phone.Type("txtFirstName", "Samuel");
            Phone.Tap("btnSaveDetails");
            Assert.Contains("Your settings have been saved.", Phone.Screen());
            lock (_app.Store)
                Assert.Equal("Samuel", (string)customer.Details["FirstName"]);
            // The app's model takes the new name as well as the server.
            Assert.Equal("Samuel", AppFixture.Model.Customer.FirstName);
        }

        [Fact]
        public void ChangeThePassword()
        {
            var customer = SignInAsNewCustomer(_app);
            Phone.Menu("m_profile");
            Phone.Type("txtCurrentPassword", "secret123");
            Phone.Type("txtPasswordNew", "newpass456");
            // The confirmation differs from the new password in its last character.
            Phone.Type("txtPasswordConfirm", "newpass457");
            Phone.Tap("btnUpdatePassword");
            Assert.Contains("The passwords do not match.", Phone.Screen());
            Phone.Tap("android:button1");

            Phone.Type("txtPasswordConfirm", "newpass456");
            Phone.Tap("btnUpdatePassword");
            Assert.Contains("Your settings have been saved.", Phone.Screen());
            lock (_app.Store)
                Assert.Equal("newpass456", customer.Password);
            // The app keeps the new password for logging in again by itself.
            Assert.Equal("newpass456", AppFixture.Model.LocalSettings.Password);
        }
    }
}
