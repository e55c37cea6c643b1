/*
 * Wraps the remote service API with four POST calls that send their parameters in the query string
 * and deserialize the JSON reply. RequestToken takes a user name and password. The other three
 * take an access token string. Each call builds its own HttpClient, and a non-success status makes
 * EnsureSuccessStatusCode throw before any parsing happens.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace CropRecordsPCL.Geoprospectors.Api
{
    public class GeoprospectorsClient
    {
        /// <summary>
        /// Every request URL is built by appending a path and query to this base.
        /// </summary>
        public readonly string ApiUri = "https://service.geoprospectors.com:8091/API";

        public async Task<GeoprospectorsAccessToken> RequestToken(string userName, string password)
        {
            var httpClient = new HttpClient();
            // A null user name or password is sent as an empty value, and both are URL-encoded.
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, $"{ApiUri}/authenticate/requestToken?UserName={WebUtility.UrlEncode(userName ?? "")}&Password={WebUtility.UrlEncode(password ?? "")}");

            var responseMessage = await httpClient.SendAsync(requestMessage);

            responseMessage.EnsureSuccessStatusCode();

            var tokenJson = await responseMessage.Content.ReadAsStringAsync();
            var token = JsonConvert.DeserializeObject<GeoprospectorsAccessToken>(tokenJson);

            return token;
        }

        public async Task<List<GeoprospectorsJobList>> RequestJobList(string accessToken, string serialNumber)
        {
            var httpClient = new HttpClient();
            // The parameter name itself contains a space, "Access Token", and only the token value
            // is URL-encoded. The selector parameter is always sent empty.
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, ApiUri + "/ServiceOrder/requestJobList" + "?" +
                                                                         "Access Token=" + WebUtility.UrlEncode(accessToken ?? "") +
                                                                         "&SN=" + serialNumber +
                                                                         "&selector=");

            var responseMessage = await httpClient.SendAsync(requestMessage);

            responseMessage.EnsureSuccessStatusCode();

            var jsonString = await responseMessage.Content.ReadAsStringAsync();

            // The response is an array of JSON strings, each deserialized separately.
            var list = JsonConvert.DeserializeObject<string[]>(jsonString);
            // Each string in the array is itself JSON and becomes one GeoprospectorsJobList. The
            // list keeps the same order as the response.
            var gpJobList = list.Select(JsonConvert.DeserializeObject<GeoprospectorsJobList>).ToList();

            return gpJobList;
        }

        public async Task<List<GeoprospectorsEcData>> RequestEcData(string accessToken, string jobId)
        {
            var httpClient = new HttpClient();
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, ApiUri + "/ServiceOrder/requestECaData" + "?" +
                                                                         "Access Token=" + WebUtility.UrlEncode(accessToken ?? "") +
                                                                         "&JobID=" + jobId);

            var responseMessage = await httpClient.SendAsync(requestMessage);

            responseMessage.EnsureSuccessStatusCode();

            var jsonString = await responseMessage.Content.ReadAsStringAsync();

            // The response is an array of JSON strings, each deserialized separately.
            var list = JsonConvert.DeserializeObject<string[]>(jsonString);
            // Works like RequestJobList: one GeoprospectorsEcData is produced for each JSON string
            // returned for the job.
            var ecData = list.Select(JsonConvert.DeserializeObject<GeoprospectorsEcData>).ToList();

            return ecData;
        }

        /// <summary>
        /// Sends only the current token and parses the reply into the same token shape that
        /// RequestToken returns.
        /// </summary>
        public async Task<GeoprospectorsAccessToken> RefreshToken(string accessToken)
        {
            var httpClient = new HttpClient();
            var requestMessage = new HttpRequestMessage(HttpMethod.Post, ApiUri + "/authenticate/refreshToken" + "?" +
                                                                         "Access Token=" + WebUtility.UrlEncode(accessToken ?? ""));

            var responseMessage = await httpClient.SendAsync(requestMessage);

            responseMessage.EnsureSuccessStatusCode();

            var tokenJson = await responseMessage.Content.ReadAsStringAsync();
            var token = JsonConvert.DeserializeObject<GeoprospectorsAccessToken>(tokenJson);

            return token;
        }
    }
}
