using System;
using System.ComponentModel;

namespace NordeRo.GlobalBooker.BPointGateway
{
    /// <summary>
    /// The end of Service.AddTokenAsync: the stored card with its token, and the gateway's
    /// response. Both rethrow the call's error when it failed.
    /// </summary>
    public class AddTokenCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] _results;

        internal AddTokenCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            _results = results;
        }

        public DVToken Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (DVToken)_results[0];
            }
        }

        public ServiceResponse response
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (ServiceResponse)_results[1];
            }
        }
    }
}
