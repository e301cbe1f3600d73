using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace NordeRo.GlobalBooker.Models
{
	/// <summary>
	/// Phone contact used when choosing who shares a booking.
	/// </summary>
	public class Contact : ICloneable
    {
		public string Name { get; set; }
		public string Identifier { get; set; }
		public string Company { get; set; }
		public string PhoneNumber { get; set; }

		/// <summary>
		/// Regex allows 'exact' matching phone numbers - except for Australian
		/// mobile numbers which have several prefixes e.g. 04, +61
		/// these will always have the same suffix - so we need to pass this to Dispatch to figure out
		/// </summary>
		public string MatchingPhoneNumber
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.PhoneNumber))
					return string.Empty;

				// A leading "+" is kept after all non-digits are stripped, e.g. "+61 (4) 12-345"
				// becomes "+61412345".
				var returnValue = PhoneNumber.StartsWith("+");
				string s2 = Regex.Replace(this.PhoneNumber, "[^0-9]", "");

				if (string.IsNullOrWhiteSpace(s2))
					return "";

				if(returnValue)
					return "+" + s2;

				return s2;
			}
		}

		/// <summary>
		/// last 9 digits of phone number
		/// </summary>
		public string MatchingPhoneNumberEx
		{
			// Only the last 9 characters, so local and international forms of the same number can
			// match; numbers shorter than 9 digits give "".
			get
			{
				// if any only includes the very last 9 digits
				if(MatchingPhoneNumber?.Length >= 9)
					return MatchingPhoneNumber.Substring(Math.Max(MatchingPhoneNumber.Length - 9, 0));
				else
					return "";
			}
		}

		public bool IsSelected { get; set; }

		/// <summary>
		/// IsSelected is not copied, so a clone always starts unselected.
		/// </summary>
		public object Clone()
		{
			return new Contact() {
				Name = this.Name?.Clone() as string,
				Identifier = this.Identifier?.Clone() as string,
				PhoneNumber = this.PhoneNumber?.Clone() as string,
				Company = this.Company?.Clone() as string
			};
		}
	}
}
