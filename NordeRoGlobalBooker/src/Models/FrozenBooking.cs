/*
 * Captures a booking as a plain snapshot object, not a Realm object, serialized with Json.NET. The
 * copying constructor reads each listed member of a Booking once. It passes non-null reference
 * members through their Clone methods, leaves null ones null, and copies value types directly.
 * Split payments and tracking contacts are held as JSON strings and expanded into new lists on
 * every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models
{
	public class FrozenBooking
	{
		public FrozenBooking()
		{
			ExtraStops = new List<BookingLocation>();
            BookingStatus = new BookingStatus();
		}

		/// <summary>
		/// The booking must not be null: members use null-conditional access but the booking itself
		/// is dereferenced, so a null argument throws at the first line. Each ?.Clone() as T gives
		/// null when the member is null or its Clone returns another type.
		/// </summary>
		public FrozenBooking(Booking booking)
		{
			Fleet = (booking.Fleet?.Clone() as NameIdentifierPair);
			CarType = (booking.CarType?.Clone() as NameIdentifierPair);
			RequestedDateUTC = booking.RequestedDateUTC;
			RequestedDateLocal = booking.RequestedDateLocal;
			TimeZoneInfo = (booking.TimeZoneInfo?.Clone() as TimeZone);
			Pickup = (booking.Pickup?.Clone() as BookingLocation);
			Destination = (booking.Destination?.Clone() as BookingLocation);
			// ExtraStops has no setter, so it is created here and filled with a clone of each
			// source stop; a null entry stays null, and a null source list throws in the foreach.
			ExtraStops = new List<BookingLocation>();
			ExtraStops?.Clear ();
			foreach(var s in booking.ExtraStops)
				ExtraStops?.Add (s?.Clone () as BookingLocation);
			PaymentMethod = booking.PaymentMethod;
			Account = booking.Account?.Clone() as BookingAccount;
            AlternateAccount = booking.AlternateAccount?.Clone() as AlternateAccount;
			Card = booking.Card?.Clone () as CreditCardRegistration;
			Tip = (booking.Tip?.Clone() as TipInfo);
			IsPreferredService = booking.IsPreferredService;
			CurrencySymbol = (booking.CurrencySymbol?.Clone() as string);
			CurrencyCode = (booking.CurrencyCode?.Clone() as string);
			IsPreferredDriver = booking.IsPreferredDriver;
			RouteStaticMapUrl = (booking.RouteStaticMapUrl?.Clone() as string);
			CashOnlyEnabled = booking.CashOnlyEnabled;
			Options = (booking.Options?.Clone() as BookingOptions);
			CallOnApproachNumber = (booking.CallOnApproachNumber?.Clone() as string);
			PromoCode = (booking.PromoCode?.Clone() as string);
			Price = (booking.Price?.Clone() as BookingPrice);
			Driver = (booking.Driver?.Clone() as Driver);
			PreferredDriverNumber = (booking.PreferredDriverNumber?.Clone() as string);
			FixedPriceQuoteReference = (booking.FixedPriceQuoteReference?.Clone() as string);
			FixedPriceEnabled = booking.FixedPriceEnabled;
			ReturnTripBookingIdentifier = (booking.ReturnTripBookingIdentifier?.Clone() as BookingIdentifier);
			OriginalTripBookingIdentifier = (booking.OriginalTripBookingIdentifier?.Clone() as BookingIdentifier);
			CoPaymentMethod = booking.CoPaymentMethod;
			Identifier = (booking.Identifier?.Clone() as BookingIdentifier);
			TimeOffsetMinutes = booking.TimeOffsetMinutes;
			RCCISecurityCode = (booking.RCCISecurityCode?.Clone() as string);
			// SplitPaymentsJson is assigned directly while other strings go through Clone, which
			// for strings returns the same instance, so both paths share the string.
			Status = booking.Status;
			StatusText = (booking.StatusText?.Clone() as string);
			BookingOwner = booking.BookingOwner;
			IsSplitPayment = booking.IsSplitPayment;
			SplitPaymentsJson = booking.SplitPaymentsJson;
			CreatedDateUTC = booking.CreatedDateUTC;
			VehicleDescription = (booking.VehicleDescription?.Clone() as string);
			VehicleRegistration = (booking.VehicleRegistration?.Clone() as string);
			VehicleETAInMinutes = booking.VehicleETAInMinutes;
			DriverRatingSubmitted = booking.DriverRatingSubmitted;
			System = (booking.System?.Clone() as ServiceProvider);
			BookingFare = (booking.BookingFare?.Clone() as BookingFare);
			CompletedDateUTC = booking.CompletedDateUTC;
			Route = (booking?.Route?.Clone()as string);
			TrackingContactsJson = (booking?.TrackingContactsJson?.Clone() as string);
		}

		#region Properties
		public NameIdentifierPair Fleet { get; set; }

		public NameIdentifierPair CarType { get; set; }

		public DateTime? RequestedDateUTC { get; set; }

		public DateTime? RequestedDateLocal { get; set; }

		public TimeZone TimeZoneInfo { get; set; }

		public BookingLocation Pickup { get; set; }

		public BookingLocation Destination { get; set; }

		/// <summary>
		/// Get-only and created by both constructors, so it is never null on an instance they
		/// build.
		/// </summary>
		public List<BookingLocation> ExtraStops { get; }

		public BookingPaymentMethod PaymentMethod { get; set; }

		public BookingAccount Account { get; set; }

        public AlternateAccount AlternateAccount { get; set; }
		
		public CreditCardRegistration Card { get; set; }

		public TipInfo Tip { get; set; }
	 	
		public bool IsPreferredService { get; set; }

		public string CurrencySymbol { get; set; }

		public string CurrencyCode { get; set; }

		public bool IsPreferredDriver { get; set; }

		public string RouteStaticMapUrl { get; set; }

		public bool CashOnlyEnabled { get; set; }

		public BookingOptions Options { get; set; }

		public string CallOnApproachNumber { get; set; }

		public string PromoCode { get; set; }

		public BookingPrice Price { get; set; }

		public Driver Driver { get; set; }

		public string PreferredDriverNumber { get; set; }

		public string FixedPriceQuoteReference { get; set; }

		public bool FixedPriceEnabled { get; set; }

		public BookingIdentifier ReturnTripBookingIdentifier { get; set; }

		public BookingIdentifier OriginalTripBookingIdentifier { get; set; }

		/// <summary>
		/// Read and written under the JSON name PaymentMethod_CoPayment, not the property name.
		/// </summary>
		[JsonProperty( "PaymentMethod_CoPayment" )]
		public BookingPaymentMethod? CoPaymentMethod { get; set; }

		public BookingIdentifier Identifier { get; set; }

		public int TimeOffsetMinutes { get; set; }

		public string RCCISecurityCode { get; set; }

		public DispatchStatus Status { get; set; }

		public string StatusText { get; set; }

		public bool BookingOwner { get; set; }

		public bool IsSplitPayment { get; set; }

        /// <summary>
        /// Deserialized from SplitPaymentsJson on every read, so each access returns a new list and
        /// edits to it are not kept; null, empty or whitespace JSON yields an empty list. Change
        /// split payments by assigning SplitPaymentsJson.
        /// </summary>
        public List<SplitPayment> SplitPayments => string.IsNullOrWhiteSpace(SplitPaymentsJson)
				                                               ? new List<SplitPayment>()
				                                               : JsonConvert.DeserializeObject<SplitPayment[]>(SplitPaymentsJson).ToList();

		public string SplitPaymentsJson { get; set; }

		public DateTime? CreatedDateUTC { get; set; }

		public string VehicleDescription { get; set; }

		public string VehicleRegistration { get; set; }

		public double? VehicleETAInMinutes { get; set; }

		public bool DriverRatingSubmitted { get; set; }

		public ServiceProvider System { get; set; }

		public BookingFare BookingFare { get; set; }

		/// <summary>
		/// Unlike the other dates this one is not nullable, so an unset value reads as
		/// DateTime.MinValue.
		/// </summary>
		public DateTime CompletedDateUTC { get; set; }

		#endregion

		/// <summary>
		/// Only the parameterless constructor sets this; a snapshot built from a booking leaves it
		/// null.
		/// </summary>
		public BookingStatus BookingStatus { get; set; }

		public string Route { get; set; }

		/// <summary>
		/// Built from TrackingContactsJson the same way as SplitPayments: a new list on each read,
		/// empty when the JSON is blank.
		/// </summary>
		public List<TrackMyTaxiData> TrackingContacts => string.IsNullOrWhiteSpace(TrackingContactsJson)
																? new List<TrackMyTaxiData>()
																: JsonConvert.DeserializeObject<TrackMyTaxiData[]>(TrackingContactsJson).ToList();

		/// <summary>
		/// The only stored form of the tracking contacts; assign a new JSON string to change them.
		/// </summary>
		public string TrackingContactsJson { get; set; }
	}
}
