/*
 * Describes a fleet's car types, payment methods, payment facilities and defaults. The second
 * constructor narrows a fleet to a requested list of car type ids. GetFleetDetailsResponse and
 * Clone build copies in which car types and facilities are cloned, while payment methods are added
 * as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models {
	public class FleetDetails : ICloneable {
		public string Identifier { get; set; }

		public string Name { get; set; }

		public List<CarType> CarTypes { get; set;  }

		public List<BookingPaymentMethod> PaymentMethods { get; set; }

		public BookingPaymentMethod DefaultPaymentMethod { get; set; }
		public string DefaultCarTypeID { get; set; }

		[JsonIgnore]
		public CarType DefaultCarType => this.CarTypes?.FirstOrDefault(ct => string.CompareOrdinal(ct.Identifier, this.DefaultCarTypeID) == 0) ?? (this.CarTypes?.Count > 0 ? this.CarTypes[0] : null);

		public bool PriceQuoteEnabled { get; set; }

		public bool IsDefault { get; set; }
		public List<BookingPaymentFacility> BookingPaymentFacilities { get; set; }

		public FleetDetails() { }

		/// <summary>
		/// Car types are taken from fleet.CarTypes in the order of the carTypes argument, as the
		/// fleet's own instances rather than clones. Ids not found are skipped, and a repeated id
		/// adds the same car type twice.
		/// </summary>
		public FleetDetails(FleetDetails fleet, IList<string> carTypes) {
			this.Name = fleet.Name?.Clone() as string;
			this.Identifier = fleet.Identifier?.Clone() as string;
			this.CarTypes = new List<CarType>();
			this.PaymentMethods = new List<BookingPaymentMethod>();
			this.DefaultCarTypeID = fleet.DefaultCarTypeID?.Clone() as string;
			this.PriceQuoteEnabled = fleet.PriceQuoteEnabled;
			this.IsDefault = fleet.IsDefault;
			this.BookingPaymentFacilities = new List<BookingPaymentFacility>();

			foreach (var carType in carTypes) {
				var selectedCarType = fleet.CarTypes.FirstOrDefault(ct => string.CompareOrdinal(ct.Identifier, carType) == 0);
				if (selectedCarType != null) this.CarTypes.Add(selectedCarType);
			}

			// A null source list yields an empty list here rather than null.
			foreach (var paymentMethod in fleet.PaymentMethods ?? new List<BookingPaymentMethod>()) {
				this.PaymentMethods.Add(paymentMethod);
			}


			foreach (var paymentFacility in fleet.BookingPaymentFacilities ?? new List<BookingPaymentFacility>()) {
				this.BookingPaymentFacilities.Add(paymentFacility?.Clone() as BookingPaymentFacility);
			}
		}


		/// <summary>
		/// Iterates CarTypes, PaymentMethods and BookingPaymentFacilities directly, so each must be
		/// non-null or this throws.
		/// </summary>
		public FleetDetailsResponse GetFleetDetailsResponse() {
			var fleetDetails = new FleetDetailsResponse();

			fleetDetails.Name = this.Name?.Clone() as string;
			fleetDetails.Identifier = this.Identifier?.Clone() as string;
			fleetDetails.CarTypes = new List<CarType>();
			fleetDetails.PaymentMethods = new List<BookingPaymentMethod>();
			fleetDetails.DefaultCarTypeID = this.DefaultCarTypeID?.Clone() as string;
			fleetDetails.PriceQuoteEnabled = this.PriceQuoteEnabled;
			fleetDetails.IsDefault = this.IsDefault;
			fleetDetails.BookingPaymentFacilities = new List<BookingPaymentFacility>();

			foreach (var carType in this.CarTypes) {
				fleetDetails.CarTypes.Add(carType.Clone() as CarType);
			}

			foreach (var paymentMethod in this.PaymentMethods) {
				fleetDetails.PaymentMethods.Add(paymentMethod);
			}

			foreach (var paymentFacility in this.BookingPaymentFacilities) {
				fleetDetails.BookingPaymentFacilities.Add(paymentFacility?.Clone() as BookingPaymentFacility);
			}

			return fleetDetails;
		}

		/// <summary>
		/// A null list gives null, and null entries are passed over by ct?.Identifier. A null
		/// carTypeId matches an entry whose Identifier is also null, since CompareOrdinal treats
		/// two nulls as equal.
		/// </summary>
		public CarType FindCarType(string carTypeId) {
			return this.CarTypes?.FirstOrDefault(ct => string.CompareOrdinal(carTypeId, ct?.Identifier) == 0);
		}

		/// <summary>
		/// Performs the same copy as GetFleetDetailsResponse but returns a FleetDetails. It has the
		/// same non-null list requirement.
		/// </summary>
		public object Clone() {
 			var fleetDetails = new FleetDetails();

			fleetDetails.Name = this.Name?.Clone() as string;
			fleetDetails.Identifier = this.Identifier?.Clone() as string;
			fleetDetails.CarTypes = new List<CarType>();
			fleetDetails.PaymentMethods = new List<BookingPaymentMethod>();
			fleetDetails.DefaultCarTypeID = this.DefaultCarTypeID?.Clone() as string;
			fleetDetails.PriceQuoteEnabled = this.PriceQuoteEnabled;
			fleetDetails.IsDefault = this.IsDefault;
			fleetDetails.BookingPaymentFacilities = new List<BookingPaymentFacility>();

			foreach (var carType in this.CarTypes) {
				fleetDetails.CarTypes.Add(carType.Clone() as CarType);
			}

			foreach (var paymentMethod in this.PaymentMethods) {
				fleetDetails.PaymentMethods.Add(paymentMethod);
			}

			foreach (var paymentFacility in this.BookingPaymentFacilities) {
				fleetDetails.BookingPaymentFacilities.Add(paymentFacility?.Clone() as BookingPaymentFacility);
			}

			return fleetDetails;
		}

	}

	/// <summary>
	/// Carries the same data as FleetDetails without its methods. It is filled by
	/// GetFleetDetailsResponse.
	/// </summary>
	public class FleetDetailsResponse {
		public string Identifier { get; set; }

		public string Name { get; set; }

		public List<CarType> CarTypes { get; set; }

		public List<BookingPaymentMethod> PaymentMethods { get; set; }

		public BookingPaymentMethod DefaultPaymentMethod { get; set; }
		public string DefaultCarTypeID { get; set; }
		public bool PriceQuoteEnabled { get; set; }
		public bool IsDefault { get; set; }
		public List<BookingPaymentFacility> BookingPaymentFacilities { get; set; }
	}


}
