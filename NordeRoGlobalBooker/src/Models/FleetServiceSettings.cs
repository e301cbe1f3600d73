/*
 * Holds a fleet's booking and payment options as a Realm object that is also serialized with
 * Json.NET. Payment methods are stored as integers behind enum-typed properties that convert on
 * each access. The integer members are hidden from JSON and the enum list is hidden from Realm, so
 * both views share one store. Clone builds a new copy, Update overwrites this one from another,
 * and PaymentMethodDescription prefers a fleet-supplied label over Android string resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using Realms;

namespace NordeRo.GlobalBooker.Models
{
	[Preserve(AllMembers = true)]
	public class FleetServiceSettings : RealmObject, ICloneable
    {
		[Preserve]
		public FleetServiceSettings()
		{
            // The three lists are get-only, so they are created once here and afterwards only
            // cleared and refilled; the PaymentMethods setter and Clone add to them without null
            // checks.
            PaymentMethodsInt = new List<int>();
            CarTypeIdentifiers = new List<string>();
            BookingPaymentFacilities = new List<BookingPaymentFacility>();
		}

        #region Properties
		[JsonIgnore]
        [Preserve]
		public int ParentHash { get; set; }

		[Preserve]
		public string Name { get; set; }

        [Preserve]
		public string Identifier { get; set; }

        [Preserve]
        public bool PreferredServiceEnabled { get; set; }

        [Preserve]
        public string PreferredServiceMessage { get; set; }

        [Preserve]
        public float? PreferredServiceMinimumFare { get; set; }

        [Preserve]
        public bool FixedPriceBidEnabled { get; set; }

        [Preserve]
        public int? FixedPriceBidRange { get; set; }

		[JsonIgnore]
		public List<int> PaymentMethodsInt { get; }

        /// <summary>
        /// Realm ignores this view. Each read builds a new list, so edits to it are lost, and an
        /// empty store reads as null; assigning replaces the whole store, and null or empty just
        /// clears it.
        /// </summary>
        [Ignored]
		public List<BookingPaymentMethod> PaymentMethods 
		{
			get => PaymentMethodsInt?.Count > 0
				? new List<BookingPaymentMethod>(PaymentMethodsInt.ConvertAll(i => (BookingPaymentMethod)i))
				: null;
			set
			{
                PaymentMethodsInt.Clear();

                if (value?.Count > 0)
					PaymentMethodsInt.AddRange(value.ConvertAll(bpm=>(int)bpm));
			}
		}

        /// <summary>
        /// Integer backing, hidden from JSON; the enum property below is what gets serialized and
        /// casts on each access, so any stored integer round-trips.
        /// </summary>
        [JsonIgnore]
        [Preserve]
		public int DefaultPaymentMethodInt { get; set; }

		public BookingPaymentMethod DefaultPaymentMethod 
		{
			get => (BookingPaymentMethod)(int)DefaultPaymentMethodInt; 
			set => DefaultPaymentMethodInt = (int)value; 
		}
 
        [Preserve]
        public bool TipsEnabled { get; set; }

        public List<string> CarTypeIdentifiers { get; }
        
		public List<BookingPaymentFacility> BookingPaymentFacilities { get; }

        [Preserve]
        public bool OutloadTargetSelectionEnabled { get; set; }
        #endregion

        /// <summary>
        /// A matching facility's label wins; otherwise Android string resources are used, with None
        /// and any unlisted value read as cash.
        /// </summary>
        public string PaymentMethodDescription(BookingPaymentMethod paymentMethod)
		{
			var bookingPaymentFacility = BookingPaymentFacilities?.FirstOrDefault (pf=>pf.PaymentFacility == paymentMethod);
			if (bookingPaymentFacility != null)
				return bookingPaymentFacility.Label;

			switch (paymentMethod)
			{
			case BookingPaymentMethod.None:
			case BookingPaymentMethod.Cash:
				return Android.App.Application.Context.GetString (Resource.String.cash);
			case BookingPaymentMethod.Account:
				return Android.App.Application.Context.GetString (Resource.String.account);
			case BookingPaymentMethod.Card:
				return Android.App.Application.Context.GetString (Resource.String.card);
			case BookingPaymentMethod.Other:
				return Android.App.Application.Context.GetString (Resource.String.other);
			default:
				return Android.App.Application.Context.GetString (Resource.String.cash);
			}
		}

		/// <summary>
		/// String Clone returns the same instance, so strings are shared. Car type identifiers go
		/// into the copy's own list, but payment facilities are added as the same objects, and
		/// ParentHash is not carried over.
		/// </summary>
		public object Clone()
		{
			var fleetServiceSettings = new FleetServiceSettings
            {
			    Name = (Name?.Clone() as string),
                Identifier = (Identifier?.Clone() as string),
                PreferredServiceEnabled = PreferredServiceEnabled,
                PreferredServiceMessage = (PreferredServiceMessage?.Clone() as string),
                PreferredServiceMinimumFare = PreferredServiceMinimumFare,
                FixedPriceBidEnabled = FixedPriceBidEnabled,
                FixedPriceBidRange = FixedPriceBidRange,
                DefaultPaymentMethod = DefaultPaymentMethod,
                TipsEnabled = TipsEnabled,
				OutloadTargetSelectionEnabled = OutloadTargetSelectionEnabled
            };

            if(CarTypeIdentifiers?.Count > 0)
			{
                foreach(var carTypeIdentifier in CarTypeIdentifiers)
				{
					fleetServiceSettings.CarTypeIdentifiers?.Add(carTypeIdentifier);
				}
			}

	        if (BookingPaymentFacilities?.Count > 0)
	        {
		        foreach (var bookingPaymentFacility in BookingPaymentFacilities)
		        {
			        fleetServiceSettings.BookingPaymentFacilities.Add(bookingPaymentFacility);
		        }
	        }

			// Payment methods come last because this return skips them when the store is empty,
			// leaving the copy's fresh empty list.
			if (!(PaymentMethods?.Count > 0))
				return fleetServiceSettings;
			
			foreach (var paymentMethod in PaymentMethodsInt)
			{
				fleetServiceSettings.PaymentMethodsInt.Add(paymentMethod);
			}

			return fleetServiceSettings;
		}

        /// <summary>
        /// A null source leaves this instance unchanged. Otherwise scalars and strings are
        /// replaced, and car type identifiers and payment facilities are cleared and refilled, the
        /// facilities with their own clones.
        /// </summary>
        public void Update(FleetServiceSettings fleetServiceSettings)
		{
			if(fleetServiceSettings == null)
				return;

			Name = fleetServiceSettings.Name?.Clone() as string;
			Identifier = fleetServiceSettings.Identifier?.Clone() as string;
			PreferredServiceEnabled = fleetServiceSettings.PreferredServiceEnabled;
			PreferredServiceMessage = fleetServiceSettings.PreferredServiceMessage?.Clone() as string;
			PreferredServiceMinimumFare = fleetServiceSettings.PreferredServiceMinimumFare;
			FixedPriceBidEnabled = fleetServiceSettings.FixedPriceBidEnabled;
			FixedPriceBidRange = fleetServiceSettings.FixedPriceBidRange;


			// Incoming methods are appended to the integer store, which is not cleared beforehand,
			// so entries already present remain alongside them.
			foreach (var paymentMethod in fleetServiceSettings.PaymentMethods ?? new List<BookingPaymentMethod>())
			{
				if (PaymentMethods == null)
					PaymentMethods = new List<BookingPaymentMethod>();

				PaymentMethodsInt.Add((int)paymentMethod);
			}

			DefaultPaymentMethod = fleetServiceSettings.DefaultPaymentMethod;
			TipsEnabled = fleetServiceSettings.TipsEnabled;

			CarTypeIdentifiers?.Clear();
            foreach (var carTypeIdentifier in fleetServiceSettings.CarTypeIdentifiers)
				CarTypeIdentifiers?.Add(carTypeIdentifier?.Clone() as string);
            
			BookingPaymentFacilities?.Clear();
			foreach (var bookingPaymentFacility in fleetServiceSettings?.BookingPaymentFacilities)
				BookingPaymentFacilities?.Add(bookingPaymentFacility?.Clone() as BookingPaymentFacility);

            OutloadTargetSelectionEnabled = fleetServiceSettings.OutloadTargetSelectionEnabled;
		}
	}
}
