/*
 * Stores a tracking record with a mobile number and PIN, and derives normalized phone forms for
 * matching; the derived values and UserName are kept out of JSON.
 */
using Newtonsoft.Json;
using System;
using System.Text.RegularExpressions;

namespace NordeRo.GlobalBooker.Models
{
	public class TrackMyTaxiData : ICloneable
	{
		public int ID { get; set; }
		public string Mobile { get; set; }
		public int PIN { get; set; }

		public int FailedDeleteAttempt { get; set; }

		[JsonIgnore]
		public string MatchingPhoneNumber { 
			get
			{
				if (string.IsNullOrWhiteSpace(Mobile))
				{
					return string.Empty;
				}

				// A leading plus is kept and every other non-digit is dropped, so "+44 (20) 1234"
				// becomes "+44201234".
				bool withPlus = Mobile.StartsWith("+");
				string numeric = Regex.Replace(Mobile, "[^0-9]", "");
				
				if(string.IsNullOrWhiteSpace(numeric))
				{
					return "";
				}
				return withPlus ? "+" + numeric : numeric;
			}
		}

		[JsonIgnore]
		public string MatchingPhoneNumberEx
		{
			get
			{
				// Keeps the last nine characters: "+44201234567" gives "201234567", while a number
				// shorter than nine gives an empty string.
				return MatchingPhoneNumber?.Length >= 9 ? MatchingPhoneNumber.Substring(Math.Max(MatchingPhoneNumber.Length - 9, 0)) : "";
			}
		}

		[JsonIgnore]
		public string UserName { get; set; }

		public object Clone()
		{
			// FailedDeleteAttempt is not copied, so the clone starts at zero.
			TrackMyTaxiData clone = new TrackMyTaxiData();
			clone.ID = this.ID;
			clone.Mobile = this.Mobile?.Clone() as string;
			clone.PIN = this.PIN;
			clone.UserName = this.UserName?.Clone() as string;

			return clone;
		}
	}
}
