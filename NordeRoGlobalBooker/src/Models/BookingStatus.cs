/*
 * Holds the live state of one booking and merges later snapshots into itself. Clone builds an
 * independent copy: nested objects use their own Clone, and the split payment list is copied by
 * round-tripping it through JSON. Update copies a newer snapshot field by field and updates nested
 * objects that already exist in place instead of replacing them. Split payments are merged by the
 * payer's Mobile, so entries already held keep their identity. DisplayStatusText turns the
 * separately set DisplayStatus into user text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.App;
using NordeRo.GlobalBooker.Utils;
using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Models
{
	public class BookingStatus : ICloneable
	{
		public BookingIdentifier Identifier { get; set; }
		public DispatchStatus Status { get; set; }
		public string StatusText { get; set; }
		public string StatusDetail { get; set; }
		public string DriverContactNumber { get; set; }
		public VehicleDetails Vehicle { get; set; }
		public bool ShowInARushWidget { get; set; }
		public Driver Driver { get; set; }
		public BookingFare BookingFare { get; set; }
		public bool IsWidePickup { get; set; }
		public List<SplitPayment> SplitPayments { get; set; }
		/// <summary>
		/// When a payload has no BookingOwner key, Json.NET fills in true on deserialization
		/// because of the default-value attributes.
		/// </summary>
		[DefaultValue(true)]
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
		public bool BookingOwner { get; set; }
		public bool IsSplitPayment { get; set; }
		public DateTime? CompletedDateUTC { get; set; }
		public BookingLocation Destination { get; set; }
		public string RouteStaticMapUrl { get; set; }

		/// <summary>
		/// This is not serialized and is independent of Status. DisplayStatusText reads only this
		/// value and never reads Status.
		/// </summary>
		[JsonIgnore]
		public DispatchStatus DisplayStatus { get; set; }
		[JsonIgnore]
		public string DisplayStatusText
		{
			get
			{
				// For Pending through New, a non-blank StatusText wins over the built-in resource
				// text. Creating, Cancelling, Future and Past always use the resource text and
				// ignore StatusText. Pending, Dispatched and Future all map to the same booked
				// string.
				switch (DisplayStatus) {

				case DispatchStatus.Pending:
					return !string.IsNullOrWhiteSpace(StatusText) ? StatusText : Application.Context.GetString (Resource.String.status_booked);

				case DispatchStatus.PickedUp:
					return !string.IsNullOrWhiteSpace(StatusText) ? StatusText : Application.Context.GetString (Resource.String.status_picked_up);

				case DispatchStatus.Completed:
					return !string.IsNullOrWhiteSpace(StatusText) ? StatusText : Application.Context.GetString (Resource.String.status_completed);

				case DispatchStatus.Cancelled:
					return !string.IsNullOrWhiteSpace(StatusText) ? StatusText : Application.Context.GetString (Resource.String.status_cancelled);

				case DispatchStatus.NoPickup:
					return !string.IsNullOrWhiteSpace(StatusText) ? StatusText : Application.Context.GetString (Resource.String.status_no_pickup);

				case DispatchStatus.Accepted:
					return !string.IsNullOrWhiteSpace(StatusText) ? StatusText : Application.Context.GetString (Resource.String.status_accepted);

				case DispatchStatus.Dispatched:
					return !string.IsNullOrWhiteSpace(StatusText) ? StatusText : Application.Context.GetString (Resource.String.status_booked);

				case DispatchStatus.AutoDiscard:
					return !string.IsNullOrWhiteSpace(StatusText) ? StatusText : Application.Context.GetString (Resource.String.status_auto_discard);

				case DispatchStatus.New:
					return !string.IsNullOrWhiteSpace(StatusText) ? StatusText : Application.Context.GetString (Resource.String.status_new);

				case DispatchStatus.Creating:
					return Application.Context.GetString (Resource.String.status_creating);

				case DispatchStatus.Cancelling:
					return Application.Context.GetString (Resource.String.status_cancelling);

				case DispatchStatus.Future:
					return Application.Context.GetString (Resource.String.status_booked);

				case DispatchStatus.Past:
					return Application.Context.GetString (Resource.String.status_past);

				default:
					return Application.Context.GetString (Resource.String.status_unknown);
				}
			}
		}

		/// <summary>
		/// Nested objects are copied through their own Clone, and split payments are copied by
		/// serializing and deserializing the list. An empty split list comes back as null.
		/// DisplayStatus is not carried over, so the copy starts with its default.
		/// </summary>
		public object Clone()
		{
			List<SplitPayment> splitPayments = null;

			if (SplitPayments != null && SplitPayments.Count > 0) {
				string reserialize = JsonConvert.SerializeObject(SplitPayments);
				splitPayments = JsonConvert.DeserializeObject<List<SplitPayment>>(reserialize);
			}

			return new BookingStatus
			{
				Identifier = Identifier?.Clone() as BookingIdentifier,
				Status = Status,
				StatusText = StatusText?.Clone() as string,
				StatusDetail = StatusDetail?.Clone() as string,
				DriverContactNumber = DriverContactNumber?.Clone() as string,
				Vehicle = Vehicle?.Clone() as VehicleDetails,
				ShowInARushWidget = ShowInARushWidget,
				Driver = Driver?.Clone() as Driver,
				BookingFare = BookingFare?.Clone() as BookingFare,
				IsWidePickup = IsWidePickup,
				CompletedDateUTC = CompletedDateUTC,
				Destination = Destination?.Clone() as BookingLocation,
				RouteStaticMapUrl = RouteStaticMapUrl?.Clone() as string,
				BookingOwner = BookingOwner,
				IsSplitPayment = IsSplitPayment,
				SplitPayments = splitPayments
			};
		}
		/// <summary>
		/// A null argument leaves everything unchanged. Each nested object follows one pattern. If
		/// it exists both here and in the snapshot, it is updated in place, so references to it
		/// held elsewhere stay current. If the snapshot lacks it, it becomes null. If none exists
		/// here, a clone of the snapshot's object is taken.
		/// </summary>
		public void Update(BookingStatus bookingStatus)
		{
			if (bookingStatus == null) return;

			if (Identifier != null)
			{
				if (bookingStatus.Identifier != null)
				{
					Identifier.Update(bookingStatus.Identifier);
				}
				else
				{
					Identifier = null;
				}
			}
			else
			{
				Identifier = bookingStatus.Identifier?.Clone() as BookingIdentifier;
			}

			Status = bookingStatus.Status;
			StatusText = bookingStatus.StatusText?.Clone() as string;
			StatusDetail = bookingStatus.StatusDetail?.Clone() as string;
			DriverContactNumber = bookingStatus.DriverContactNumber?.Clone() as string;
			if (Vehicle != null)
			{
				if (bookingStatus.Vehicle != null)
				{
					Vehicle.Update(bookingStatus.Vehicle);
				}
				else
				{
					Vehicle = null;
				}
			}
			else
			{
				Vehicle = bookingStatus.Vehicle?.Clone() as VehicleDetails;
			}
			ShowInARushWidget = bookingStatus.ShowInARushWidget;
			if (Driver != null)
			{
				if (bookingStatus.Driver != null)
				{
					Driver.Update(bookingStatus.Driver);
				}
				else
				{
					Driver = null;
				}
			}
			else
			{
				Driver = bookingStatus.Driver?.Clone() as Driver;
			}
			if (BookingFare != null)
			{
				if (bookingStatus.BookingFare != null)
				{
					BookingFare.Update(bookingStatus.BookingFare);
				}
				else
				{
					BookingFare = null;
				}
			}
			else
			{
				BookingFare = bookingStatus.BookingFare?.Clone() as BookingFare;
			}
			IsWidePickup = bookingStatus.IsWidePickup;
			CompletedDateUTC = bookingStatus.CompletedDateUTC;
			if (Destination != null)
			{
				if (bookingStatus.Destination != null)
				{
					Destination.Update(bookingStatus.Destination);
				}
				else
				{
					Destination = null;
				}
			}
			else
			{
				Destination = bookingStatus.Destination?.Clone() as BookingLocation;
			}
			RouteStaticMapUrl = bookingStatus.RouteStaticMapUrl?.Clone() as string;
			BookingOwner = bookingStatus.BookingOwner;
			IsSplitPayment = bookingStatus.IsSplitPayment;

			// When nothing is held yet, a JSON copy of the incoming list is taken. The test null
			// != 0 is true, so a null incoming list also lands here and leaves SplitPayments null.
			// An empty incoming list matches neither branch, so any held splits are kept.
			if ((SplitPayments == null || SplitPayments.Count == 0)
				&& bookingStatus.SplitPayments?.Count != 0)
			{
				// take new splits instead
				string reserialize = JsonConvert.SerializeObject(bookingStatus.SplitPayments);
				SplitPayments = JsonConvert.DeserializeObject<List<SplitPayment>>(reserialize);
			}
			else if (SplitPayments != null
				&& SplitPayments.Count != 0
				&& bookingStatus.SplitPayments?.Count != 0)
			{
				// Status was already overwritten from the snapshot above, so this tests the new
				// status and not the previous one.
				if (Status == DispatchStatus.Completed)
				{
					// completed booking overrides all splits
					string reserialize = JsonConvert.SerializeObject(bookingStatus.SplitPayments);
					SplitPayments = JsonConvert.DeserializeObject<List<SplitPayment>>(reserialize);
				}
				else
				{
					// find any non-matching old splits 
					List<SplitPayment> toRemove = new List<SplitPayment>();
					// Each held split is matched to incoming ones by ordinal comparison of Mobile.
					// The first match supplies Token, RequestStatus and AuthorisedAmount, and a
					// held split with no match is queued for removal. If the incoming list is
					// null, every held split ends up queued.
					foreach (var oldSplit in SplitPayments)
					{
						List<SplitPayment> newSplits =
							bookingStatus.SplitPayments?.FindAll(payment =>
								string.CompareOrdinal(payment.Mobile, oldSplit.Mobile) == 0);
						if (newSplits?.Count >= 1)
						{
							// update old split
							SplitPayment aSplit = newSplits.First();
							if (string.CompareOrdinal(oldSplit.Token, aSplit.Token) != 0)
							{
								oldSplit.Token = aSplit.Token?.Clone() as string;
							}

							if (oldSplit.RequestStatus != aSplit.RequestStatus)
							{
								oldSplit.RequestStatus = aSplit.RequestStatus;
							}

							if (oldSplit.AuthorisedAmount != aSplit.AuthorisedAmount)
							{
								oldSplit.AuthorisedAmount = aSplit.AuthorisedAmount;
							}
						}
						else
						{
							toRemove.Add(oldSplit);
						}
					}

					// remove old splits
					if (toRemove?.Count > 0)
					{
						// Removal runs in a separate loop because changing SplitPayments while the
						// foreach above enumerates it would throw.
						foreach (var spl in toRemove)
						{
							SplitPayments?.Remove(spl);
						}
					}

					// find any new splits not in old splits
					var splitsToAdd = bookingStatus.SplitPayments
						?.Where(sp => SplitPayments.All(p => string.CompareOrdinal(p.Mobile, sp.Mobile) != 0))
						.ToList();

					// New splits are the incoming ones whose Mobile matches no remaining held
					// split. They are added as the snapshot's own instances, not copies. The list
					// is then sorted by Mobile in descending ordinal order, so 0411 and 0499 end
					// up as 0499 then 0411; an empty Mobile on either side counts as equal.
					if (splitsToAdd?.Count > 0)
					{
						SplitPayments.AddRange(splitsToAdd);
						SplitPayments.Sort((a, b) =>
							string.IsNullOrEmpty(b.Mobile) ? 0 :
							string.IsNullOrEmpty(a.Mobile) ? 0 : string.CompareOrdinal(b.Mobile, a.Mobile));
					}
				}
			}
		}
	}
}
