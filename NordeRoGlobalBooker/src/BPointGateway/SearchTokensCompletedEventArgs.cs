using System;
using System.ComponentModel;

namespace NordeRo.GlobalBooker.BPointGateway
{
    /// <summary>
    /// The end of Service.SearchTokensAsync: the gateway's response, which rethrows the call's
    /// error when it failed.
    /// </summary>
    public class SearchTokensCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] _results;

        internal SearchTokensCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            _results = results;
        }

        public ServiceResponse response
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (ServiceResponse)_results[0];
            }
        }
    }
}
