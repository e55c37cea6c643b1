/*
 * Signs requests with HMAC-SHA256 and sends HTTP requests synchronously. The signature covers the
 * method, the URI, an HTTP-format UTC date and the public key, and uses the private key as its
 * key. The date string is returned with the hex digest so the caller can send both with the
 * request. The nested GoogleGps class builds map links from coordinates.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace CropRecordsPCL.Helper.WebHelper
{
    public abstract class WebHelper
    {

        // https://stackoverflow.com/questions/44711319/how-can-i-generate-an-hmac-sha256-signature-for-a-restful-web-service-request
        // Digest=HMAC-SHA256(Http-Method + Http-Url + Http-Date + Public-Key, api-secret);

        public static (string httpUTCDate, string hMac) ComputeHmacAuthorizationHeader(
            string method,
            string requestUri,
            string publicKey,
            string privateKey)
        {

            DateTimeOffset utcNow = DateTimeOffset.UtcNow;
            // Uses en-US so day and month names stay English, as in "Mon, 05 Jan 2015 14:03:09
            // GMT". The server must get this same string, because it is part of the signed
            // payload.
            string httpUTCDate = utcNow.ToString("ddd, dd MMM yyyy HH:mm:ss 'GMT'", new System.Globalization.CultureInfo("en-us"));

            // The parts are joined with no separators, so their order and exact text must match
            // what the verifier rebuilds.
            string hmacStringPayload = $"{method}{requestUri}{httpUTCDate}{publicKey}";

            // With ASCII encoding, any non-ASCII character in the key or payload is encoded as
            // '?', so keys and payloads are expected to be ASCII.
            ASCIIEncoding encoding = new ASCIIEncoding();


            // A null private key throws ArgumentNullException before any hashing.
            byte[] secretKeyBytes = encoding.GetBytes(privateKey ?? throw new ArgumentNullException(nameof(privateKey)));


            byte[] signatureBytes = encoding.GetBytes(hmacStringPayload);

            using (HMACSHA256 hmac = new HMACSHA256(secretKeyBytes))
            {
                byte[] hmacBytes = hmac.ComputeHash(signatureBytes);

                StringBuilder hex = new StringBuilder();

                // Each of the 32 hash bytes becomes two lowercase hex digits, which gives a
                // 64-character string.
                for (int i = 0; i <= hmacBytes.Length - 1; i++)
                {
                    hex.Append(hmacBytes[i].ToString("x2"));
                }
                return (httpUTCDate, hmac: hex.ToString());
            }
        }

        /// <summary>
        /// Builds a fresh client and request for each call and blocks until the response arrives.
        /// The returned response is the caller's to read and dispose.
        /// </summary>
        public static HttpResponseMessage SendHttpRequest(string url, HttpMethod method, Dictionary<string, string>? headers, string json)
        {
            using (HttpClient client = new HttpClient())
            {

                using (HttpRequestMessage request = new HttpRequestMessage(method, url))
                {

                    // A null dictionary or an empty one adds no headers.
                    if (headers?.Count > 0)
                    {
                        foreach (KeyValuePair<string, string> header in headers)
                        {
                            request.Headers.Add(header.Key, header.Value);
                        }
                    }


                    // A null json sends no body; otherwise StringContent sends the text as
                    // text/plain in UTF-8.
                    if (json != null)
                    {
                        request.Content = new StringContent(json);
                    }

                    return client.Send(request);
                }
            }
        }

        public static class GoogleGps
        {
            /// <summary>
            /// FormattableString.Invariant keeps a dot as the decimal mark in any culture; a null
            /// coordinate becomes empty text in the link.
            /// </summary>
            public static string GoogleMapsLink(double? latitude, double? longitude) => FormattableString.Invariant($"https://maps.google.com/maps?t=k&q=loc:{latitude}+{longitude}");
            public static string GoogleEarthLink(double? latitude, double? longitude) => FormattableString.Invariant($"https://earth.google.com/web/search/{latitude},{longitude}/");
            public static string GoogleMapsLinkShowingFromAndTo(double fromLatitude, double fromLongitude, double toLatitude, double toLongitude) => FormattableString.Invariant($"https://www.google.ca/maps/dir/'{fromLatitude},{fromLongitude}'/'{toLatitude},{toLongitude}'/");


        }


    }
}
