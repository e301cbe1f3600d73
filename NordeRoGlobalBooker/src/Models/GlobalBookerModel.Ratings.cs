using System;
using System.Linq;
using Android.App;
using NordeRo.GlobalBooker.Networking.Booking;
using NordeRo.GlobalBooker.Networking.Customer;
using NordeRo.GlobalBooker.RequestData;
using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Models
{
    public partial class GlobalBookerModel
    {
        /// <summary>
        /// Sends the rating of a finished trip. On success the booking, and its copy in the booking
        /// history, are marked as rated. The callback gets the outcome and the server's message or
        /// error text.
        /// </summary>
        public void RateTrip(Booking booking, int rating, int? ratingIdentifier, string comments, Action<bool, string> callbackAction)
        {
            var requestData = new TripRatingRequestData
            {
                Identifier = booking.Identifier?.Clone() as BookingIdentifier,
                RatingIdentifier = ratingIdentifier,
                Rating = rating,
                Comments = comments
            };
            var request = new RateTripRequest(booking.Identifier?.IsRoaming == true ? RequestType.HostRoaming : RequestType.HostHome, requestData) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
            {
                if (response.Success)
                {
                    var historyBooking = BookingHistory?.Bookings?.FirstOrDefault(b => b.Identifier?.Equals(booking.Identifier) == true);
                    _customerRealm?.Write(() =>
                    {
                        booking.DriverRatingSubmitted = true;
                        if (historyBooking != null)
                        {
                            historyBooking.DriverRatingSubmitted = true;
                        }
                    });
                    StoreBooking(historyBooking ?? booking);
                }
                callbackAction?.Invoke(response.Success, response.Success ? (response.Response as MessageResponse)?.Message : response.ErrorMessage);
            };
            request.OnFailed += apiRequest => callbackAction?.Invoke(false, Application.Context.Resources.GetString(Resource.String.unable_to_process_request));
            request.Execute();
        }

        /// <summary>
        /// Sends the customer's rating of the app. The callback gets the outcome and the server's
        /// message or error text.
        /// </summary>
        public void CreateAppRating(int rating, string comments, Action<bool, string> callbackAction)
        {
            var request = new CreateAppRatingRequest(RequestType.HostHome, new CreateAppRatingRequestData { Rating = rating, Comments = comments }) { Delegate = this };
            request.OnSuccess += (apiRequest, response) =>
                callbackAction?.Invoke(response.Success, response.Success ? (response.Response as MessageResponse)?.Message : response.ErrorMessage);
            request.OnFailed += apiRequest => callbackAction?.Invoke(false, Application.Context.Resources.GetString(Resource.String.unable_to_process_request));
            request.Execute();
        }
    }
}
