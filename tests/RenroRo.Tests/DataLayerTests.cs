/*
 * Checks ValidationManager's shared instance and the Address line properties directly, with no
 * screens and no server. The class is not in the "app" collection, so it needs no running app.
 * Each rule is tried with inputs it must accept and inputs it must reject. The card checks return
 * their results through out parameters, and the tests compare these as one tuple.
 */
using System;
using System.Linq;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;
using Xunit;

namespace RenroRo.Tests
{
    /// <summary>
    /// The rules of the data layer: field checks, card rules, address lines.
    /// </summary>
    public class DataLayerTests
    {
        private static readonly ValidationManager Validation = ValidationManager.Instance;

        [Fact]
        public void FieldChecksFollowTheirRules()
        {
            Assert.True(Validation.IsEmailValid("jane@example.com"));
            Assert.False(Validation.IsEmailValid("jane@"));
            Assert.False(Validation.IsEmailValid(" "));
            Assert.True(Validation.IsNameValid("O'Neill-Smith"));
            Assert.False(Validation.IsNameValid("Jane 2"));
            // A short password padded with spaces must fail, while the seven-character "secret1"
            // passes.
            Assert.False(Validation.IsPasswordValid("  abc  "));
            Assert.True(Validation.IsPasswordValid("secret1"));
            // A mobile number written with spaces passes, but five digits fail.
            Assert.True(Validation.IsMobileNumberValid("0412 345 678"));
            Assert.False(Validation.IsMobileNumberValid("12345"));
            Assert.False(Validation.IsCardHolderNameValid("Alex"));
        }

        [Fact]
        public void CardNumberIsTypedSizedFormattedAndLuhnChecked()
        {
            Validation.ValidateCardNumber("4111111111111111", null, out var type, out var formatted, out var max, out var valid, out var complete, out var masked, out var unaccepted);
            // A 16-digit Visa number is grouped in fours, and the masked form keeps only the last
            // four digits. Passing no accepted list means it cannot be reported as unaccepted.
            Assert.Equal(("Visa", "4111 1111 1111 1111", 16, true, true, "**** **** **** 1111", false), (type, formatted, max, valid, complete, masked, unaccepted));

            // Changing the last digit fails the Luhn check, but the number still counts as
            // complete.
            Validation.ValidateCardNumber("4111111111111112", null, out _, out _, out _, out valid, out complete, out _, out _);
            Assert.False(valid);
            Assert.True(complete);

            Validation.ValidateCardNumber("3782822463", null, out type, out formatted, out max, out valid, out complete, out _, out _);
            // Ten digits starting with 37 are typed as AmEx with room for 15 and grouped 4 then 6.
            // They are valid so far but not complete.
            Assert.Equal(("AmEx", "3782 822463", 15, true, false), (type, formatted, max, valid, complete));

            Validation.ValidateCardNumber("5500000000000004", new[] { "visa", "amex" }.ToList(), out type, out formatted, out max, out valid, out _, out _, out unaccepted);
            // The type is still found when its brand is not in the accepted list, but formatting,
            // length and validity are not given, and unaccepted is set.
            Assert.Equal(("MasterCard", string.Empty, 0, false, true), (type, formatted, max, valid, unaccepted));

            // The CVV length follows the card: 4 for the AmEx number, so "1234" passes, and 3 for
            // the Visa number, so it fails.
            Assert.True(Validation.IsValidCVV("1234", "3782 822463 10005", out var cvvLength));
            Assert.Equal(4, cvvLength);
            Assert.False(Validation.IsValidCVV("1234", "4111 1111 1111 1111", out cvvLength));
            Assert.Equal(3, cvvLength);
        }

        [Fact]
        public void CardExpiryIsFormattedAndMustNotBePast()
        {
            Validation.ValidateCardExpiry("3", out var formatted, out _, out _, out var valid, out var complete);
            // A single digit for the month is padded to "03" and accepted, but it is not complete.
            Assert.Equal(("03", true, false), (formatted, valid, complete));

            var next = DateTime.Now.AddYears(1);
            // A date a year ahead can never be in the past, and its "MMyy" digits are formatted as
            // "MM / yy".
            Validation.ValidateCardExpiry($"{next:MM}{next:yy}", out formatted, out var month, out var year, out valid, out complete);
            Assert.Equal(($"{next:MM} / {next:yy}", $"{next:MM}", $"{next:yy}", true, true), (formatted, month, year, valid, complete));

            // An expiry in a past year fails, and so does month 13 in any year.
            Assert.False(Validation.IsValidExpiry("01", "20"));
            Assert.False(Validation.IsValidExpiry("13", next.ToString("yy")));
        }

        [Fact]
        public void AddressLinesPreferThePlaceThenTheStreetThenTheLocality()
        {
            var place = new Address { Place = "Central Station", FullTextAddress = "Central Station, Amiens St, Dublin", Locality1 = "Dublin" };
            Assert.Equal(("Central Station", "Amiens St, Dublin"), (place.AddressLine1, place.AddressLine2));
            Assert.Equal("Central Station\nAmiens St, Dublin", place.HomeScreenAddress);

            var street = new Address { Unit = "2", Number = "14", StreetName = "High St", Locality1 = "Rathmines", AdminLevel1 = "Dublin", AdminLevel2 = "Leinster" };
            Assert.Equal(("2/14 High St", "Rathmines Dublin"), (street.AddressLine1, street.AddressLine2));

            var locality = new Address { Locality1 = "Howth", AdminLevel2 = "Fingal" };
            Assert.Equal(("Howth", "Fingal"), (locality.AddressLine1, locality.AddressLine2));
            Assert.Equal("Howth, Fingal", locality.InfoWindowAddress);
        }
    }
}
