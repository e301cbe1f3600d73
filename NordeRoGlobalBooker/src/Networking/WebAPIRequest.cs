using System;
using System.Net.Http;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Networking.GlobalBookerWebAPI;

namespace NordeRo.GlobalBooker.Networking
{
    /// <summary>
    /// A call to the booking service: POST or PUT of {"Header", "Data"} to
    /// Controller/Action[/identifier] on the address its RequestType names. The reply is decoded by
    /// the class of the same name ending in Response, in the same namespace. The events are raised
    /// on the context Execute was called on.
    /// </summary>
    public abstract class WebAPIRequest
    {
        private readonly string _controller;
        private readonly string _identifier;
        private readonly HttpMethod _method;
        private readonly string _action;
        private bool _cancelled;

        protected WebAPIRequest(RequestType requestType, string controller, string identifier, HttpMethod method, string action)
        {
            RequestType = requestType;
            _controller = controller;
            _identifier = identifier;
            _method = method;
            _action = action;
        }

        public event Action<WebAPIRequest, WebAPIResponse> OnSuccess;

        public event Action<WebAPIRequest> OnFailed;

        public RequestType RequestType { get; }

        public object RequestObject { get; protected set; }

        public IWebAPIRequest Delegate { get; set; }

        public bool SendWhenLoggedOut { get; set; }

        /// <summary>
        /// The number of replies received.
        /// </summary>
        public int ExecutionCount { get; private set; }

        /// <summary>
        /// The number of failed sends.
        /// </summary>
        public int RetryCount { get; private set; }

        /// <summary>
        /// Sends the request; with checkCanProcess the Delegate first decides whether it may go now
        /// (login requests always go), and the replay of requests the Delegate held back passes false.
        /// </summary>
        public void Execute(bool checkCanProcess = true)
        {
            if (checkCanProcess && RequestType != RequestType.Login && Delegate?.OnCheckCanProcessRequest(this) == false)
                return;

            Send();
        }

        /// <summary>
        /// No event is raised for this request after it is cancelled.
        /// </summary>
        public void Cancel()
        {
            _cancelled = true;
        }

        private async void Send()
        {
            string relativeURL = _controller + "/" + _action + (_identifier != null ? "/" + _identifier : string.Empty);
            var body = new { Header = new RequestHeader(), Data = RequestObject };
            string typeName = GetType().FullName;
            Type responseType = GetType().Assembly.GetType(typeName.Substring(0, typeName.Length - "Request".Length) + "Response");
            object reply = null;
            WebAPIResponse response = null;

            // A refused connection, a timeout, a status other than 200 or a reply that does not
            // decode all count as a failed send.
            try
            {
                if (responseType.GetConstructor(new[] { typeof(byte[]) }) != null)
                    await Client(true).SendRequest(relativeURL, _method, body, (byte[] bytes) => reply = bytes);
                else
                    await Client(false).SendRequest(relativeURL, _method, body, (string json) => reply = json);

                if (reply != null)
                    response = (WebAPIResponse)Activator.CreateInstance(responseType, new[] { reply });
            }
            catch (Exception)
            {
            }

            if (_cancelled)
                return;

            if (response == null)
            {
                RetryCount++;
                if (Delegate?.OnCheckCanRetryRequest(this) == true)
                {
                    Send();
                    return;
                }

                Delegate?.OnFailWithError(this);
                OnFailed?.Invoke(this);
                return;
            }

            ExecutionCount++;
            if (Delegate?.OnCanProcessResponse(response, this) == false)
                return;

            OnSuccess?.Invoke(this, response);
        }

        private GlobalBookerWebAPIClient Client(bool isImageResponse)
        {
            switch (RequestType)
            {
                case RequestType.HostHome:
                case RequestType.NewBooking:
                    return isImageResponse ? GlobalBookerWebAPIClient.HostHomeInstanceWithImage : GlobalBookerWebAPIClient.HostHomeInstanceWithoutImage;
                case RequestType.HostRoaming:
                case RequestType.HostAlternate:
                    return isImageResponse ? GlobalBookerWebAPIClient.HostRoamingInstanceWithImage : GlobalBookerWebAPIClient.HostRoamingInstanceWithoutImage;
                default:
                    return GlobalBookerWebAPIClient.DefaultInstance;
            }
        }
    }
}
