/*
 * Wraps HttpClient as nine lazily created shared clients and sends JSON requests through them.
 * Each client has its own base URL taken from GlobalBookerModel.Instance: host or service, home or
 * roaming, each with and without the image flag, plus one default. Callers pick an instance
 * through a static property and call SendRequest with a path relative to that instance's base URL.
 * The parameters object is serialized with Newtonsoft.Json as the request body. The reply comes
 * back through callbacks, as text or as raw bytes depending on which overload the success callback
 * selects.
 */
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Utils;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace NordeRo.GlobalBooker.Networking.GlobalBookerWebAPI
{
    /// <summary>
    /// Subclasses HttpClient so the inherited PostAsync, PutAsync and GetAsync run on each shared
    /// instance; the private constructor means instances come only from the static properties.
    /// </summary>
    public class GlobalBookerWebAPIClient : HttpClient
    {
        #region private & protected fields
        /// <summary>
        /// Ends with "/" because every factory appends one when it is missing, so a base ending in
        /// .../api becomes .../api/ and a relativeURL of bookings gives .../api/bookings.
        /// </summary>
        private string _baseURL;
        private bool _isImageResponse;
        #endregion


        #region static HttpClient members
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the client once even when several threads ask
        /// at the same time. The URL is read from the model only at that moment, so changing
        /// HostHomeURL later does not move an existing client. If the URL is null then, EndsWith
        /// throws and the Lazy caches that exception for later accesses.
        /// </summary>
        private static readonly Lazy<GlobalBookerWebAPIClient> LazyHostHomeInstanceWithoutImage = new Lazy<GlobalBookerWebAPIClient>(() => {
            return new GlobalBookerWebAPIClient((GlobalBookerModel.Instance.HostHomeURL.EndsWith("/") == true ? GlobalBookerModel.Instance.HostHomeURL : GlobalBookerModel.Instance.HostHomeURL + "/"), false);
        });

        private static readonly Lazy<GlobalBookerWebAPIClient> LazyHostHomeInstanceWithImage = new Lazy<GlobalBookerWebAPIClient>(() => {
            return new GlobalBookerWebAPIClient((GlobalBookerModel.Instance.HostHomeURL.EndsWith("/") == true ? GlobalBookerModel.Instance.HostHomeURL : GlobalBookerModel.Instance.HostHomeURL + "/"), true);
        });

        private static readonly Lazy<GlobalBookerWebAPIClient> LazyServiceHomeInstanceWithoutImage = new Lazy<GlobalBookerWebAPIClient>(() => {
            return new GlobalBookerWebAPIClient((GlobalBookerModel.Instance.ServiceHomeURL.EndsWith("/") == true ? GlobalBookerModel.Instance.ServiceHomeURL : GlobalBookerModel.Instance.ServiceHomeURL + "/"), false);
        });

        private static readonly Lazy<GlobalBookerWebAPIClient> LazyServiceHomeInstanceWithImage = new Lazy<GlobalBookerWebAPIClient>(() => {
            return new GlobalBookerWebAPIClient((GlobalBookerModel.Instance.ServiceHomeURL.EndsWith("/") == true ? GlobalBookerModel.Instance.ServiceHomeURL : GlobalBookerModel.Instance.ServiceHomeURL + "/"), true);
        });

        private static readonly Lazy<GlobalBookerWebAPIClient> LazyHostRoamingInstanceWithoutImage = new Lazy<GlobalBookerWebAPIClient>(() => {
            return new GlobalBookerWebAPIClient((GlobalBookerModel.Instance.HostRoamingURL.EndsWith("/") == true ? GlobalBookerModel.Instance.HostRoamingURL : GlobalBookerModel.Instance.HostRoamingURL + "/"), false);
        });

        private static readonly Lazy<GlobalBookerWebAPIClient> LazyHostRoamingInstanceWithImage = new Lazy<GlobalBookerWebAPIClient>(() => {
            return new GlobalBookerWebAPIClient((GlobalBookerModel.Instance.HostRoamingURL.EndsWith("/") == true ? GlobalBookerModel.Instance.HostRoamingURL : GlobalBookerModel.Instance.HostRoamingURL + "/"), true);
        });

        private static readonly Lazy<GlobalBookerWebAPIClient> LazyServiceRoamingInstanceWithoutImage = new Lazy<GlobalBookerWebAPIClient>(() => {
            return new GlobalBookerWebAPIClient((GlobalBookerModel.Instance.ServiceRoamingURL.EndsWith("/") == true ? GlobalBookerModel.Instance.ServiceRoamingURL : GlobalBookerModel.Instance.ServiceRoamingURL + "/"), false);
        });

        private static readonly Lazy<GlobalBookerWebAPIClient> LazyServiceRoamingInstanceWithImage = new Lazy<GlobalBookerWebAPIClient>(() => {
            return new GlobalBookerWebAPIClient((GlobalBookerModel.Instance.ServiceRoamingURL.EndsWith("/") == true ? GlobalBookerModel.Instance.ServiceRoamingURL : GlobalBookerModel.Instance.ServiceRoamingURL + "/"), true);
        });

        /// <summary>
        /// Unlike the other base URLs, the default one has only one client, created with the image
        /// flag false.
        /// </summary>
        private static readonly Lazy<GlobalBookerWebAPIClient> LazyDefaultInstance = new Lazy<GlobalBookerWebAPIClient>(() => {
            return new GlobalBookerWebAPIClient((GlobalBookerModel.Instance.DefaultURL.EndsWith("/") == true ? GlobalBookerModel.Instance.DefaultURL : GlobalBookerModel.Instance.DefaultURL + "/"), false);
        });
        #endregion


        #region public static properties
        public static GlobalBookerWebAPIClient HostHomeInstanceWithoutImage
        {
            get { return LazyHostHomeInstanceWithoutImage.Value; }
        }

        public static GlobalBookerWebAPIClient HostHomeInstanceWithImage
        {
            get { return LazyHostHomeInstanceWithImage.Value; }
        }

        public static GlobalBookerWebAPIClient ServiceHomeInstanceWithoutImage
        {
            get { return LazyServiceHomeInstanceWithoutImage.Value; }
        }

        public static GlobalBookerWebAPIClient ServiceHomeInstanceWithImage
        {
            get { return LazyServiceHomeInstanceWithImage.Value; }
        }

        public static GlobalBookerWebAPIClient HostRoamingInstanceWithoutImage
        {
            get { return LazyHostRoamingInstanceWithoutImage.Value; }
        }

        public static GlobalBookerWebAPIClient HostRoamingInstanceWithImage
        {
            get { return LazyHostRoamingInstanceWithImage.Value; }
        }

        public static GlobalBookerWebAPIClient ServiceRoamingInstanceWithoutImage
        {
            get { return LazyServiceRoamingInstanceWithoutImage.Value; }
        }

        public static GlobalBookerWebAPIClient ServiceRoamingInstanceWithImage
        {
            get { return LazyServiceRoamingInstanceWithImage.Value; }
        }

        public static GlobalBookerWebAPIClient DefaultInstance
        {
            get { return LazyDefaultInstance.Value; }
        }
        #endregion


        #region constrcutors
        /// <summary>
        /// Each construction replaces the process-wide certificate callback, since
        /// ServicePointManager is static.
        /// </summary>
        private GlobalBookerWebAPIClient(string baseURL, bool isImageResponse)
        {
            // The callback accepts a server certificate only when the platform reports no policy
            // errors, such as a name mismatch, chain errors or a missing certificate.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                (object a, X509Certificate b, X509Chain c, SslPolicyErrors e) => {
                    return e == SslPolicyErrors.None;
                });

            _baseURL = baseURL;
            // A client that has sent a request refuses any change to its Timeout, so each
            // SendRequest applies its own, 20 seconds when the caller passes none.
            Timeout = System.Threading.Timeout.InfiniteTimeSpan;
            _isImageResponse = isImageResponse;

            // Every request from this instance asks for JSON, including those sent through the
            // byte-array overload.
            DefaultRequestHeaders.Accept.Clear();
            DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }
        #endregion


        #region public methods
        /// <summary>
        /// Builds the URL, serializes parameters, sends with the chosen verb and runs at most one
        /// callback. Only status 200 counts as success; other 2xx codes such as 201 or 204 take the
        /// error path. A timeout or network failure throws out of the awaited call rather than
        /// reaching onErrorAction.
        /// </summary>
        public async Task SendRequest(string relativeURL, HttpMethod method, object parameters, Action<string> onSuccessAction = null, Action<bool> onErrorAction = null, TimeSpan? timeOut = null)
        {
            // The timeout is this call's own, so a value passed by one call leaves other callers
            // of this shared instance at theirs.
            using var timeoutSource = new CancellationTokenSource(timeOut ?? new TimeSpan(0, 0, 0, 20));

            // Plain concatenation: relativeURL is appended exactly as given after the trailing
            // slash of _baseURL.
            var fullURL = _baseURL + relativeURL;

            // Nulls are left out of the body, and dates are written as ISO 8601 in UTC.
            // FloatParseHandling and DateParseHandling act only when reading JSON, so they do not
            // change the request text.
            var serializerSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = Formatting.None,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                FloatParseHandling = FloatParseHandling.Decimal,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                DateParseHandling = DateParseHandling.DateTime,
            };

            // The body is built even for GET, where it is never sent; a null parameters object
            // serializes to the text null.
            var content = new StringContent(JsonConvert.SerializeObject(parameters, serializerSettings), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;

            // Only POST, PUT and GET are sent. Any other verb, such as DELETE, sends no request,
            // leaves response null and ends in onErrorAction(false).
            if (method.Equals(HttpMethod.Post))
            {
                response = await PostAsync(fullURL, content, timeoutSource.Token);
            }
            else if (method.Equals(HttpMethod.Put))
            {
                response = await PutAsync(fullURL, content, timeoutSource.Token);
            }
            else if (method.Equals(HttpMethod.Get))
            {
                response = await GetAsync(fullURL, timeoutSource.Token);
            }

            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                // When the content is null, neither callback runs.
                if(response.Content != null)
                {
                    var responseStringResult = await response.Content.ReadAsStringAsync();
                    onSuccessAction?.Invoke(responseStringResult);
                }
            }
            else
            {
                // The flag is true only for a received 408 or 504. && binds tighter than ||, and
                // ?. makes the right side compare null to 504. So a null response gives false, as
                // does a 500.
                onErrorAction?.Invoke(response != null && response.StatusCode == HttpStatusCode.RequestTimeout || response?.StatusCode == HttpStatusCode.GatewayTimeout);
            }
        }

        /// <summary>
        /// Same flow as the text overload, but hands the body to onSuccessAction as bytes. A call
        /// that passes neither callback, or only untyped nulls, matches both overloads equally and
        /// does not compile.
        /// </summary>
        public async Task SendRequest(string relativeURL, HttpMethod method, object parameters, Action<byte[]> onSuccessAction = null, Action<bool> onErrorAction = null, TimeSpan? timeOut = null)
        {
            // As in the text overload, the timeout is this call's own.
            using var timeoutSource = new CancellationTokenSource(timeOut ?? new TimeSpan(0, 0, 0, 20));

            var fullURL = _baseURL + relativeURL;

            var serializerSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = Formatting.None,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                FloatParseHandling = FloatParseHandling.Decimal,
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                DateParseHandling = DateParseHandling.DateTime,
            };

            var content = new StringContent(JsonConvert.SerializeObject(parameters, serializerSettings), Encoding.UTF8, "application/json");
            HttpResponseMessage response = null;

            if (method.Equals(HttpMethod.Post))
            {
                response = await PostAsync(fullURL, content, timeoutSource.Token);
            }
            else if (method.Equals(HttpMethod.Put))
            {
                response = await PutAsync(fullURL, content, timeoutSource.Token);
            }
            else if (method.Equals(HttpMethod.Get))
            {
                response = await GetAsync(fullURL, timeoutSource.Token);
            }

            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                if (response.Content != null)
                {
                    // The whole body is read into one array before the callback runs.
                    var responseStringResult = await response.Content.ReadAsByteArrayAsync();
                    onSuccessAction?.Invoke(responseStringResult);
                }
            }
            else
            {
                // Same rule as the text overload: true only for a received 408 or 504.
                onErrorAction?.Invoke(response != null && response.StatusCode == HttpStatusCode.RequestTimeout || response?.StatusCode == HttpStatusCode.GatewayTimeout);
            }
        }
        #endregion
    }
}
