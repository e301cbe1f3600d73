/*
 * Exercises the favourites screen through Phone and checks the server's stored list after each
 * change. OpenTwoFavourites seeds two favourites into the new customer's record, through the
 * callback passed to BookingsJobTests.SignInAsNewCustomer, before opening the favourites menu.
 * Favourites flattens the stored list into "NAME @ Place" strings, read under the Store lock, so a
 * whole list can be compared in one assert. EnterFavourite assumes the add or edit screen is
 * already open.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Android.Host;
using BookingServer;
using Xunit;

namespace RenroRo.Tests
{
    /// <summary>
    /// List, add, edit and delete favourites.
    /// </summary>
    [Collection("app")]
    public class FavouriteJobTests
    {
        private readonly AppFixture _app;

        public FavouriteJobTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// On the open favourite screen: names the favourite, finds the address and saves it.
        /// </summary>
        private static void EnterFavourite(string name, string search)
        {
            Phone.Item("rvFavourite", 0);
            Phone.Type("txtValue", name);
            Phone.Tap("btnOk");
            Phone.Item("rvFavourite", 1);
            Phone.Type("txtSearchAddress", search);
            // The matches list fills in after typing, so the helper waits for exactly one match
            // before picking it.
            Phone.WaitFor(s => s.Contains("rvMatchingAddresses (1 items)"));
            Phone.Item("rvMatchingAddresses", 0);
            Phone.Tap("btnSave");
        }

        private string[] Favourites(StoredCustomer customer)
        {
            lock (_app.Store)
            {
                // Only the list at index 0 is read; each entry becomes its Name, " @ ", then its
                // Address's Place.
                return customer.Favourites[0].Select(f => (string)f["Name"] + " @ " + (string)f["Address"]["Place"]).ToArray();
            }
        }

        /// <summary>
        /// A new customer with the favourites GYM at Croke Park and WORK at Heuston Station on
        /// the server, on the favourites screen.
        /// </summary>
        private StoredCustomer OpenTwoFavourites()
        {
            var customer = BookingsJobTests.SignInAsNewCustomer(_app, c =>
            {
                foreach (var (name, place) in new[] { ("GYM", "1010"), ("WORK", "1003") })
                {
                    // Each entry gets a fresh id from the store and a deep copy of the stored
                    // address, because a System.Text.Json node can belong to only one parent.
                    c.Favourites[0].Add(new JsonObject { ["Identifier"] = _app.Store.NextId(), ["Name"] = name, ["IsHome"] = true, ["Address"] = _app.Store.Address(place).DeepClone() });
                }
            });
            Phone.Menu("m_favorites");
            return customer;
        }

        [Fact]
        public void ListTheFavourites()
        {
            OpenTwoFavourites();
            var screen = Phone.Screen();
            Assert.Contains("rvFavourites (2 items)", screen);
            // Carriage returns are removed so that the name and address lines match across a plain
            // newline.
            Assert.Contains("lblAddressLine1: \"GYM\"\n      lblAddressLine2: \"Croke Park", screen.Replace("\r", ""));
            Assert.Contains("lblAddressLine1: \"WORK\"\n      lblAddressLine2: \"Heuston Station", screen.Replace("\r", ""));
        }

        [Fact]
        public void AddAFavourite()
        {
            var customer = BookingsJobTests.SignInAsNewCustomer(_app);
            Phone.Menu("m_favorites");
            Assert.Contains("You have no favourites yet.", Phone.Screen());
            Phone.Tap("btnAdd");
            // Saving with no name is refused.
            Phone.Tap("btnSave");
            Assert.Contains("Please enter a name for this favourite.", Phone.Screen());
            Phone.Tap("android:button1");
            EnterFavourite("Gym", "Croke");
            Phone.Tap("btnAdd");
            // The lower-case "gym" clashes with the saved "GYM": names are compared without regard
            // to case, and the assert below shows they are stored in upper case.
            EnterFavourite("gym", "Heuston");
            Assert.Contains("A favourite with this name already exists.", Phone.Screen());
            Phone.Tap("android:button1");
            Phone.Back();

            Assert.Contains("lblAddressLine1: \"GYM\"", Phone.Screen());
            // Only the first favourite was saved; the duplicate left nothing behind.
            Assert.Equal(new[] { "GYM @ Croke Park" }, Favourites(customer));
        }

        [Fact]
        public void EditAFavourite()
        {
            var customer = OpenTwoFavourites();
            Phone.Item("rvFavourites", 0);
            Assert.Contains("\"Edit favourite\"", Phone.Screen());
            EnterFavourite("Office", "Dundrum");
            Assert.Contains("lblAddressLine1: \"OFFICE\"", Phone.Screen());
            // Editing row 0 replaces both its name and its address while keeping its place in the
            // list.
            Assert.Equal(new[] { "OFFICE @ Dundrum Town Centre", "WORK @ Heuston Station" }, Favourites(customer));
        }

        [Fact]
        public void DeleteAFavourite()
        {
            var customer = OpenTwoFavourites();
            // Swiping row 1 deletes WORK at once, with no confirmation step.
            Phone.Swipe("rvFavourites", 1);
            var screen = Phone.Screen();
            Assert.Contains("rvFavourites (1 items)", screen);
            Assert.DoesNotContain("\"WORK\"", screen);
            Assert.Equal(new[] { "GYM @ Croke Park" }, Favourites(customer));
        }
    }
}
