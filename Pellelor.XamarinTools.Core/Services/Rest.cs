/*
 * Sends GET, PUT and POST requests to a fixed base address through an HttpClient owned by each
 * instance. Request bodies are serialized to JSON and successful responses are deserialized with
 * Json.NET. The constructors differ only in the Authorization header they put on the client: none,
 * Bearer or Basic. Each call builds the full URI, leaves a breadcrumb, awaits the response, and
 * then either returns the parsed body or throws HttpResponseMessageException. Exceptions raised by
 * HttpClient itself are not caught.
 */
using Pellelor.XamarinTools.Core.Exceptions;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;


namespace Pellelor.XamarinTools.Core.Services
{
    public class Rest : IRest
    {
        private readonly string _baseAddress;
        /// <summary>
        /// Each Rest keeps its own client and reporter, so a later construction leaves an earlier
        /// instance's authorization and buffer size as they were.
        /// </summary>
        private readonly HttpClient _client;
        private readonly ICrittercism _crittercism;

        /// <summary>
        /// Constructor without credentials. crittercism may be null, and every breadcrumb call in
        /// this class checks for that first.
        /// </summary>
        public Rest(string baseAddress, ICrittercism crittercism, long maxResponseContentBufferSize = 256000)
        {
            _baseAddress = baseAddress;
            _crittercism = crittercism;
            if (_crittercism != null) _crittercism.LeaveBreadcrumb("Rest.ctor(string, ICrittercism, long)");
            _client = new HttpClient();
            // Response bodies are buffered in memory up to this many bytes, 256000 by default; a
            // larger body makes the request fail.
            _client.MaxResponseContentBufferSize = maxResponseContentBufferSize;
        }

        public Rest(string baseAddress, string bearer, ICrittercism crittercism, long maxResponseContentBufferSize = 256000)
        {
            _baseAddress = baseAddress;
            _crittercism = crittercism;
            if (_crittercism != null) _crittercism.LeaveBreadcrumb("Rest.ctor(string, string, ICrittercism, long)");
            _client = new HttpClient();
            _client.MaxResponseContentBufferSize = maxResponseContentBufferSize;

            // A null, empty or whitespace bearer leaves the header unset, so requests go out
            // without authorization.
            if (!string.IsNullOrWhiteSpace(bearer)) {
                _client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Bearer", bearer);
            }
        }

        public Rest(string baseAddress, string username, string password, ICrittercism crittercism, long maxResponseContentBufferSize = 256000)
        {
            _baseAddress = baseAddress;
            _crittercism = crittercism;
            if (_crittercism != null) _crittercism.LeaveBreadcrumb("Rest.ctor(string, string, string, ICrittercism, long)");
            _client = new HttpClient();
            _client.MaxResponseContentBufferSize = maxResponseContentBufferSize;

            // Both values must be non-blank, otherwise no header is set. The pair is joined with a
            // colon, UTF-8 encoded and then Base64 encoded: username "u" with password "p" gives
            // "u:p", which is sent as "Basic dTpw".
            if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(password)) {
                var credentialString = string.Format ("{0}:{1}", username, password);
                var encodedCredentials = Convert.ToBase64String (Encoding.UTF8.GetBytes (credentialString));                
                _client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue("Basic", encodedCredentials);
            }

        }


        public async Task<TResponse> GetAsync<TResponse>(string requestUri) 
        {
            // The strings are joined with nothing between them, so one of them must supply the
            // slash: a base ending in "/api" with "items" gives ".../apiitems". The result must be
            // an absolute URI, or the Uri constructor throws before any request is sent.
            var resource = new Uri(string.Format("{0}{1}", _baseAddress, requestUri));

            if(_crittercism != null) _crittercism.LeaveBreadcrumb(string.Format("Invoking GET on {0}{1}", _baseAddress, requestUri ));
            var response = await _client.GetAsync(resource);
            if(response.IsSuccessStatusCode)
            {
                if(_crittercism != null) _crittercism.LeaveBreadcrumb("Server response was successfull - reading and converting response...");
                // The body is read as a string and converted to TResponse; a body that Json.NET
                // cannot convert makes the call throw.
                return JsonConvert.DeserializeObject<TResponse>(await response.Content.ReadAsStringAsync());
            } else 
            {
                if(_crittercism != null) _crittercism.LeaveBreadcrumb(string.Format("Server response NOT successfull - StatusCode: {0}", response.StatusCode));
                // Every non-2xx status ends here, after a breadcrumb with the status code. The
                // response is passed to the exception undisposed, so its status and content can
                // still be read.
                throw new HttpResponseMessageException(response);
            }
        }


        public async Task PutAsync(string requestUri, object request)
        {
            var resource = new Uri(string.Format("{0}{1}", _baseAddress, requestUri));
            if(_crittercism != null) _crittercism.LeaveBreadcrumb(string.Format("Invoking PUT on {0}{1}", _baseAddress, requestUri ));
            // The request object is serialized with Json.NET default settings and sent as UTF-8
            // text with content type application/json.
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            var response = await _client.PutAsync(resource, content);
            if(response.IsSuccessStatusCode)
            {
                if(_crittercism != null) _crittercism.LeaveBreadcrumb("Server response was successfull...");
                // PUT ignores any response body; success means only a 2xx status.
                return;
            } else 
            {
                if(_crittercism != null) _crittercism.LeaveBreadcrumb(string.Format("Server response NOT successfull - StatusCode: {0}", response.StatusCode));
                throw new HttpResponseMessageException(response);
            }
        }

        public async Task<TResponse> PostAsync<TResponse>(string requestUri, object request)
        {
            var resource = new Uri(string.Format("{0}{1}", _baseAddress, requestUri));
            if(_crittercism != null) _crittercism.LeaveBreadcrumb(string.Format("Invoking POST on {0}{1}", _baseAddress, requestUri ));
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            var response = await _client.PostAsync(resource, content);
            if(response.IsSuccessStatusCode)
            {
                if(_crittercism != null) _crittercism.LeaveBreadcrumb("Server response was successfull - reading and converting response...");
                // The same handling as GetAsync applies: a successful body is converted to
                // TResponse, and a failed status throws below.
                return JsonConvert.DeserializeObject<TResponse>(await response.Content.ReadAsStringAsync());
            } else 
            {
                if(_crittercism != null) _crittercism.LeaveBreadcrumb(string.Format("Server response NOT successfull - StatusCode: {0}", response.StatusCode));
                throw new HttpResponseMessageException(response);
            }
        }
    }

}
