/*
 * Serializable address record that only stores strings: unit, street number, street, two free-form
 * lines, suburb, state, postcode and country. It has no behaviour of its own.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Models
{
	[Serializable]
	public class AVSDetails
    {
		public string Unit { get; set; }
		public string Number { get; set; }
		public string Street { get; set; }
		public string AddressLine1 { get; set; }
		public string AddressLine2 { get; set; }
		public string Suburb { get; set; }
		public string State { get; set; }
		public string PostCode { get; set; }
		public string Country { get; set; }
	
	}
}
