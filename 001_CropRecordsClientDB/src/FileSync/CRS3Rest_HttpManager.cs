/*
 * Hands out one shared HttpClient, created on first request and reused by every later call.
 */
using System;
using CropRecordsPCL.Models;
using System.Net.Http;

namespace CropRecordsClientDB.FileSync
{
    public static class CRS3Rest_HttpManager
    {
        private static System.Net.Http.HttpClient _httpClient;
        public static System.Net.Http.HttpClient GetHttpClient()
        {
            if (_httpClient != null)
            {
                return _httpClient;
            }
            _httpClient = new System.Net.Http.HttpClient();
            // TimeSpan(1, 0, 0) is hours, minutes and seconds, giving a one-hour timeout.
            _httpClient.Timeout = new TimeSpan(1, 0, 0);
            return _httpClient;
        }

    }
}
