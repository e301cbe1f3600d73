using System;

namespace BookingServer
{
    /// <summary>
    /// A business error: the reply carries Success=false with this text and code.
    /// </summary>
    public class ApiError : Exception
    {
        /// <summary>
        /// Code 1 is Failed, 2 InvalidSessionToken, 3 InvalidOpenAuthUser, 4 ExternalVerificationFailed.
        /// </summary>
        public ApiError(string message, int code = 1) : base(message)
        {
            Code = code;
        }

        public int Code { get; }
    }
}
