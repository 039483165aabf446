/*
 * Fetches JSON from an HTTP endpoint and deserializes it into a caller-chosen reference type.
 * There is one GET method and two POST overloads, and the POST overloads differ only in how the
 * body is built. Each call checks that a network interface is up, creates its own HttpClient, adds
 * a Token header, marks the request no-cache, sends it and reads the body as a string. No state is
 * shared between calls, and every failure path ends in null, so callers must treat null as the
 * error signal.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;

namespace HRMS.ServiceClasses
{
    /// <summary>
    /// Holds only static helpers, so there is nothing to construct or configure before calling
    /// them.
    /// </summary>
    public class GetResponseFromWebService
    {
        /// <summary>
        /// Sends a GET with no body to URI and returns the deserialized object, or null when any of
        /// the checks below fails.
        /// </summary>
        public static async Task<T> GetResponse<T>(string URI) where T : class
        {
            // GetIsNetworkAvailable only reports whether some interface is up, not whether URI is
            // reachable; when it is false no request is attempted and null is returned at once.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                // Because each call gets a fresh client, no headers or connections carry over from
                // earlier requests.
                HttpClient Client = new HttpClient();
                // If-Modified-Since is left unset so the server always sends a body, and no-cache
                // below asks the server for a fresh body rather than a cached copy.
                Client.DefaultRequestHeaders.IfModifiedSince = null;
                // TryAddWithoutValidation skips header format checks, and the header is sent on
                // every request this client makes.
                Client.DefaultRequestHeaders.TryAddWithoutValidation("Token", "YOUR_API_TOKEN");

                var request = new HttpRequestMessage(HttpMethod.Get, URI);
                // A new request message has no Cache-Control header, so one is created here;
                // setting NoCache on the null value would throw.
                if (request.Headers.CacheControl == null)
                {
                    request.Headers.CacheControl = new CacheControlHeaderValue();
                }
                request.Headers.CacheControl.NoCache = true;
                try
                {
                    HttpResponseMessage response = await Client.SendAsync(request);
                    if (response != null)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            string Response = await response.Content.ReadAsStringAsync();
                            // A blank or whitespace-only body returns null instead of being passed
                            // to the deserializer.
                            if (!string.IsNullOrWhiteSpace(Response))
                            {
                                // Newtonsoft matches JSON properties to T by name; a body that
                                // cannot be read as T throws and is handled by the catch below.
                                return JsonConvert.DeserializeObject<T>(Response);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Send failures, timeouts and deserialization errors are all written to the
                    // console and swallowed, so the caller only sees null.
                    System.Console.WriteLine(ex.Message);
                }
            }
            return null;
        }
        /// <summary>
        /// Posts the key/value pairs as form data and handles the reply the same way GetResponse
        /// does.
        /// </summary>
        public static async Task<T> GetResponsePostData<T>(string URI, List<KeyValuePair<string, string>> values) where T : class
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                HttpClient Client = new HttpClient();
                // Unlike GetResponse, this sends If-Modified-Since set to the current time; a 304
                // Not Modified reply is not a success status, so it yields null.
                Client.DefaultRequestHeaders.IfModifiedSince = DateTimeOffset.Now;
                Client.DefaultRequestHeaders.TryAddWithoutValidation("Token", "YOUR_API_TOKEN");

                var request = new HttpRequestMessage(HttpMethod.Post, URI);
                if (request.Headers.CacheControl == null)
                {
                    request.Headers.CacheControl = new CacheControlHeaderValue();
                }
                request.Headers.CacheControl.NoCache = true;
                // FormUrlEncodedContent URL-encodes the pairs and joins them, so ("EmpCd","101")
                // and ("Month","5") are sent as EmpCd=101&Month=5 with the
                // application/x-www-form-urlencoded type.
                request.Content = new FormUrlEncodedContent(values);
                try
                {
                    HttpResponseMessage response = await Client.SendAsync(request);
                    if (response != null)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            string Response = await response.Content.ReadAsStringAsync();
                            if (!string.IsNullOrWhiteSpace(Response))
                            {
                                return JsonConvert.DeserializeObject<T>(Response);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                }
            }
            return null;
        }
        /// <summary>
        /// Posts a raw string body instead of form pairs; apart from that it matches the form
        /// overload, including the If-Modified-Since header.
        /// </summary>
        public static async Task<T> GetResponsePostData<T>(string URI, string values) where T : class
        {
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                HttpClient Client = new HttpClient();
                Client.DefaultRequestHeaders.IfModifiedSince = DateTimeOffset.Now;
                Client.DefaultRequestHeaders.TryAddWithoutValidation("Token", "YOUR_API_TOKEN");

                var request = new HttpRequestMessage(HttpMethod.Post, URI);
                if (request.Headers.CacheControl == null)
                {
                    request.Headers.CacheControl = new CacheControlHeaderValue();
                }
                request.Headers.CacheControl.NoCache = true;
                // StringContent given only an encoding labels the body text/plain; charset=utf-8,
                // so a JSON string is sent without a JSON media type.
                request.Content = new StringContent(values, Encoding.UTF8);
                try
                {
                    HttpResponseMessage response = await Client.SendAsync(request);
                    if (response != null)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            string Response = await response.Content.ReadAsStringAsync();
                            if (!string.IsNullOrWhiteSpace(Response))
                            {
                                return JsonConvert.DeserializeObject<T>(Response);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                }
            }
            return null;
        }
    }
}
