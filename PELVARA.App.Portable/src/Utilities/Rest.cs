/*
 * Sends JSON REST calls through one shared static HttpClient and turns their outcomes into the
 * app's exception types. Every request method gets the client from GetClient, sends the request
 * and, on a non-success status, tries to read the body as a RawBackendError and throw
 * BackendErrorException. If that fails, it falls back to a status-code error that ends up as
 * ServiceCallFailedException. Cancellation is rethrown as OperationCanceledException carrying the
 * URI. The client is built lazily, rebuilt when MarkHttpClientToReset is set, and replaced by a
 * plain client if building fails.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using ARSoft.Tools.Net.Dns;
using LazyCache;
using Newtonsoft.Json;
using PELVARA.App.Portable.Errors;
using PELVARA.App.Portable.Helpers;
using PELVARA.App.Portable.Services;
using PELVARA.Api.DTO.Error;

namespace PELVARA.App.Portable.Utilities
{
    internal class Rest
    {
        /// <summary>
        /// Applied as HttpClient.Timeout on both client variants; a request that runs past it
        /// surfaces as a TaskCanceledException, which is caught as OperationCanceledException
        /// below.
        /// </summary>
        private const int HTTP_TIMEOUT = 30; // [s]
        private const string DEVICE_ID_HEADER = "X-DeviceId";

        /// <summary>
        /// Set by other code to make the next GetClient call build a fresh client and ask for a new
        /// handler; GetClient clears it again in its finally block.
        /// </summary>
        public static bool MarkHttpClientToReset = false;

        /// <summary>
        /// Single client reused by all requests; null until the first call to GetClient.
        /// </summary>
        private static HttpClient? _client = null;

        /// <summary>
        /// Fire-and-forget GET: the body of a successful response is ignored and only failures
        /// matter.
        /// </summary>
        internal static async Task GetAsync(string uri, CancellationToken ct = default)
        {
            try
            {
                var requestMessage = new HttpRequestMessage(HttpMethod.Get, uri);

                // Awaits GetClient inside the try, so a failure while building the client is also
                // wrapped as ServiceCallFailedException.
                var response = await (await GetClient()).SendAsync(requestMessage, ct).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    try
                    {
                        // Reads the error body in the hope that the backend sent its JSON error
                        // shape.
                        string errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        RawBackendError? backendError = JsonConvert.DeserializeObject<RawBackendError>(errorBody);
                        var error = new BackendError(backendError !);

                        // Thrown inside the inner try on purpose, so that the next catch can tell
                        // it apart from parse failures and rethrow it unchanged.
                        throw new BackendErrorException(error);
                    }
                    catch (BackendErrorException)
                    {
                        throw;
                    }
                    catch
                    {
                        // Reached when the body is not the expected JSON or building BackendError
                        // throws. EnsureSuccessStatusCode then throws HttpRequestException for the
                        // status, for example a 502 with an HTML page, and the outer catch wraps
                        // it.
                        response.EnsureSuccessStatusCode();
                    }
                }
            }
            catch (OperationCanceledException oce)
            {
                // The URI becomes the message, so callers can see which call was cancelled or
                // timed out; the original exception is kept as the inner one.
                throw new OperationCanceledException(uri, oce);
            }
            catch (BackendErrorException)
            {
                // Listed before the general catch so backend errors are not rewrapped as
                // ServiceCallFailedException.
                throw;
            }
            catch (Exception e)
            {
                throw new ServiceCallFailedException(uri, e);
            }
        }

        /// <summary>
        /// Same error handling as the untyped GetAsync, plus JSON deserialisation of a successful
        /// body into T.
        /// </summary>
        internal static async Task<T> GetAsync<T>(string uri, CancellationToken ct = default)
        {
            try
            {
                var requestMessage = new HttpRequestMessage(HttpMethod.Get, uri);

                var response = await (await GetClient()).SendAsync(requestMessage, ct).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    try
                    {
                        string errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        RawBackendError? backendError = JsonConvert.DeserializeObject<RawBackendError>(errorBody);
                        var error = new BackendError(backendError !);

                        throw new BackendErrorException(error);
                    }
                    catch (BackendErrorException)
                    {
                        throw;
                    }
                    catch
                    {
                        response.EnsureSuccessStatusCode();
                    }
                }

                var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                // The null-forgiving operator only silences the compiler; a body of "null" still
                // returns null for a reference T, and malformed JSON ends up as
                // ServiceCallFailedException.
                return JsonConvert.DeserializeObject<T>(responseBody) !;
            }
            catch (OperationCanceledException oce)
            {
                throw new OperationCanceledException(uri, oce);
            }
            catch (BackendErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ServiceCallFailedException(uri, e);
            }
        }


        /// <summary>
        /// Same error handling as GetAsync, but returns the raw response bytes with no JSON step.
        /// </summary>
        internal static async Task<byte[]> GetBytesAsync(string uri, CancellationToken ct = default)
        {
            try
            {
                var requestMessage = new HttpRequestMessage(HttpMethod.Get, uri);

                var response = await (await GetClient()).SendAsync(requestMessage, ct).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    try
                    {
                        string errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        RawBackendError? backendError = JsonConvert.DeserializeObject<RawBackendError>(errorBody);
                        var error = new BackendError(backendError !);

                        throw new BackendErrorException(error);
                    }
                    catch (BackendErrorException)
                    {
                        throw;
                    }
                    catch
                    {
                        response.EnsureSuccessStatusCode();
                    }
                }

                return await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            }
            catch (OperationCanceledException oce)
            {
                throw new OperationCanceledException(uri, oce);
            }
            catch (BackendErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ServiceCallFailedException(uri, e);
            }
        }

        /// <summary>
        /// POST with a JSON body; the response body is ignored on success.
        /// </summary>
        internal static async Task PostAsync(string uri, object? data = null, CancellationToken ct = default)
        {
            try
            {
                var requestMessage = new HttpRequestMessage(HttpMethod.Post, uri);
                // A null payload is sent as the JSON string "" rather than an empty body.
                requestMessage.Content = new StringContent(JsonConvert.SerializeObject(data ?? string.Empty));
                // Replaces the default text/plain content type that StringContent sets.
                requestMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                var response = await (await GetClient()).SendAsync(requestMessage, ct).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    try
                    {
                        string errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        RawBackendError? backendError = JsonConvert.DeserializeObject<RawBackendError>(errorBody);
                        var error = new BackendError(backendError !);

                        throw new BackendErrorException(error);
                    }
                    catch (BackendErrorException)
                    {
                        throw;
                    }
                    catch
                    {
                        response.EnsureSuccessStatusCode();
                    }
                }
            }
            catch (OperationCanceledException oce)
            {
                throw new OperationCanceledException(uri, oce);
            }
            catch (BackendErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ServiceCallFailedException(uri, e);
            }
        }

        internal static async Task<T> PostAsync<T>(string uri, object? data = null, CancellationToken ct = default)
        {
            // Serialised before the try, so a serialisation error reaches the caller unwrapped
            // instead of as ServiceCallFailedException.
            var json = JsonConvert.SerializeObject(data ?? string.Empty);
            try
            {
                var requestMessage = new HttpRequestMessage(HttpMethod.Post, uri);
                requestMessage.Content = new StringContent(json);
                requestMessage.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

                var response = await (await GetClient()).SendAsync(requestMessage, ct).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    try
                    {
                        string errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        RawBackendError? backendError = JsonConvert.DeserializeObject<RawBackendError>(errorBody);
                        var error = new BackendError(backendError !);

                        throw new BackendErrorException(error);
                    }
                    catch (BackendErrorException)
                    {
                        throw;
                    }
                    catch
                    {
                        response.EnsureSuccessStatusCode();
                    }
                }

                var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                return JsonConvert.DeserializeObject<T>(responseBody) !;
            }
            catch (OperationCanceledException oce)
            {
                throw new OperationCanceledException(uri, oce);
            }
            catch (BackendErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ServiceCallFailedException(uri, e);
            }
        }

        internal static async Task DeleteAsync(string uri, CancellationToken ct = default)
        {
            try
            {
                // Uses the client's DeleteAsync shortcut instead of a hand-built request message;
                // the error mapping is the same as in the other methods.
                var response = await (await GetClient()).DeleteAsync(uri, ct).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    try
                    {
                        string errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        RawBackendError? backendError = JsonConvert.DeserializeObject<RawBackendError>(errorBody);
                        var error = new BackendError(backendError !);

                        throw new BackendErrorException(error);
                    }
                    catch (BackendErrorException)
                    {
                        throw;
                    }
                    catch
                    {
                        response.EnsureSuccessStatusCode();
                    }
                }
            }
            catch (OperationCanceledException oce)
            {
                throw new OperationCanceledException(uri, oce);
            }
            catch (BackendErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ServiceCallFailedException(uri, e);
            }
        }

        internal static async Task<T> DeleteAsync<T>(string uri, CancellationToken ct = default)
        {
            try
            {
                var response = await (await GetClient()).DeleteAsync(uri, ct).ConfigureAwait(false);

                if (!response.IsSuccessStatusCode)
                {
                    try
                    {
                        string errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                        RawBackendError? backendError = JsonConvert.DeserializeObject<RawBackendError>(errorBody);
                        var error = new BackendError(backendError !);

                        throw new BackendErrorException(error);
                    }
                    catch (BackendErrorException)
                    {
                        throw;
                    }
                    catch
                    {
                        response.EnsureSuccessStatusCode();
                    }
                }

                var responseBody = await response.Content.ReadAsStringAsync();

                // A successful DELETE body is deserialised into T in the same way as in
                // GetAsync<T>.
                return JsonConvert.DeserializeObject<T>(responseBody) !;
            }
            catch (OperationCanceledException oce)
            {
                throw new OperationCanceledException(uri, oce);
            }
            catch (BackendErrorException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ServiceCallFailedException(uri, e);
            }
        }

        /// <summary>
        /// Returns the shared client, creating or replacing it first when needed.
        /// </summary>
        private static async Task<HttpClient> GetClient()
        {
            try
            {
                // The reset flag is passed on so that the handler source can hand out a new
                // handler together with the new client.
                if (_client == null || MarkHttpClientToReset)
                    _client = await GetNewHttpClient(MarkHttpClientToReset);
            }
            catch (Exception ex)
            {
                // there seem to be some rare exceptions occur within TlsaCertificateValidation or logging or wherever that make the custom client creation fail... Use a default client without our validation then.
                AnalyticsHelper.Instance.SendException(typeof(Rest), "Get or init new client",
                    new FailedToCreateTimeDiffClientException(null, ex), platform: "GetClient");
                // Fallback client without the handler from TimeDifferenceHelper; if this also
                // throws, the finally block still runs and the exception leaves through the
                // caller's ServiceCallFailedException wrapping.
                _client = await GetNewHttpClientWithoutTimeDiff();
            }
            finally
            {
                // Cleared on success and on failure alike, so one reset request leads to at most
                // one rebuild attempt.
                MarkHttpClientToReset = false;
            }

            return _client;
        }

        private static async Task<HttpClient> GetNewHttpClient(bool createNewHandler)
        {
            // The handler comes from TimeDifferenceHelper; decompression is switched on for it
            // here.
            var httpClientHandler = TimeDifferenceHelper.HttpClientHandler(createNewHandler);
            httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            // The false argument leaves the handler undisposed when this client is disposed, since
            // the handler comes from TimeDifferenceHelper. Accept-Language is the two-letter UI
            // language, for example "de".
            HttpClient client = new HttpClient(httpClientHandler, false)
            {
                Timeout = TimeSpan.FromSeconds(HTTP_TIMEOUT),
                DefaultRequestHeaders =
                {
                    AcceptLanguage =
                    {
                        StringWithQualityHeaderValue.Parse(
                            System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                    }
                },
            };

            //Send the device ID so that we can globally identify what app is calling us, mostly for sentry distinct identification
            client.DefaultRequestHeaders.Add(DEVICE_ID_HEADER, (await DeviceMetaDataService.Instance.GetDeviceIDAsync()).ToString());

            return client;
        }
        private static async Task<HttpClient> GetNewHttpClientWithoutTimeDiff()
        {
            // A plain handler with the same decompression; the client made with it below owns this
            // handler.
            var handler = new HttpClientHandler
            {
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
            };

            HttpClient client = new HttpClient(handler)
            {
                Timeout = TimeSpan.FromSeconds(HTTP_TIMEOUT),
                DefaultRequestHeaders =
                {
                    AcceptLanguage =
                    {
                        StringWithQualityHeaderValue.Parse(
                            System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                    }
                },
            };

            //Send the device ID so that we can globally identify what app is calling us, mostly for sentry distinct identification
            client.DefaultRequestHeaders.Add(DEVICE_ID_HEADER, (await DeviceMetaDataService.Instance.GetDeviceIDAsync()).ToString());

            return client;
        }

        /// <summary>
        /// Has the signature of HttpClientHandler.ServerCertificateCustomValidationCallback and
        /// adds a DNS-based TLSA check on top of the normal certificate checks.
        /// </summary>
        private static bool CustomTlsaValidation(
            HttpRequestMessage requestMessage,
            X509Certificate2? certificate,
            X509Chain? chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Any normal TLS policy error rejects the certificate before any DNS lookup.
            if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None) return false;

            // Starts as true, so an exception inside the TLSA check is reported and the connection
            // is still accepted.
            var valid = true;
            try
            {
                valid = TlsaCertificateValidation.ValidateRequest(requestMessage, certificate, chain);
            }
            catch (Exception e)
            {
                AnalyticsHelper.Instance.SendException(typeof(Rest), "Could not veify TlSA", e, platform: "CustomTlsaValidation");
            }

            return valid;
        }
    }
}
