/*
 * Texts a booking detail view reads, one per item. Only the ETA is a SpannableString so it can
 * carry styling, and HideDetailsViewVisible is a flag rather than text.
 */
using Android.Text;

namespace NordeRo.GlobalBooker.Interfaces
{
    public interface IBookingDetails
    {
        bool HideDetailsViewVisible { get; }

        SpannableString EtaDescription { get; }

        string PickupTimeDescription { get; }

        string BookingNumberDescription { get; }

        string BookingSplitPaymentDescription { get; }

        string PaymentDescription { get; }

        string ParentTrackerDescription { get; }

        string CarTypeDescription { get; }

        string TipDescription { get; }

        string RemarksDescription { get; }

        string BidDescription { get; }

        string QuoteDescription { get; }

        string PreferredServiceDescription { get; }

        string PreferredDriverDescription { get; }

        string PromoCodeDescription { get; }
    }
}
