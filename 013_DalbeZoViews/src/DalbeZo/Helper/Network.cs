/*
 * Decides whether the internet is reachable by trying two probes in turn. An ICMP ping comes
 * first. If the ping fails or throws, an HTTP request to the records API heartbeat follows, and it
 * counts only when its body is a whole number. Every exception is swallowed, so the method returns
 * false instead of throwing.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;

namespace DalbeZo.Helper
{
    public class Network
    {
        public static bool InternetAvailable()
        {
            bool retVal = false;
            //see: https://msdn.microsoft.com/en-us/library/system.net.networkinformation.pingreply.status.aspx
            try
            {
                Ping p = new Ping();
                string host = "google.com";
                byte[] buffer = new byte[32];
                // The ping waits at most 2000 ms with a 32-byte payload, and any status other than
                // Success leaves the result false.
                int timeout = 2000;
                PingOptions pingOptions = new PingOptions();
                PingReply reply = p.Send(host, timeout, buffer, pingOptions);
                if (reply.Status == IPStatus.Success)
                {
                    retVal = true;
                }
            }
            catch { }
            //On some networks ICMP echo requests to destinations external to the network are blocked - so we have another
            //attempted test - use HeartBeat - which if we get even without auth token should be states bad request
            try
            {
                if (retVal == false)
                {
                    string url = "https://new.records-api.example/api1/Login/HeartBeat";
                    // When GlobalFlags.IsDebug() returns true, the test host is probed instead of
                    // the production one.
                    if (GlobalFlags.IsDebug())
                    {
                        url = "https://test7.records-api.example/api1/Login/HeartBeat";
                    }

                    HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
                    httpRequest.AutomaticDecompression = DecompressionMethods.GZip;
                    // 3000 ms limits how long the request waits for a response.
                    httpRequest.Timeout = 3000;
                    using (HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse())
                    using (Stream responseStream = httpResponse.GetResponseStream())
                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        string heartBeatUTC = reader.ReadToEnd();

                        long heartBeatUTCEpoch = 0;

                        // A body such as 12345 parses and counts as reachable, while a non-numeric
                        // body leaves the result false.
                        if (long.TryParse(heartBeatUTC, out heartBeatUTCEpoch))
                        {
                            DateTime heart = new DateTime(heartBeatUTCEpoch, DateTimeKind.Utc);

                            retVal = true;
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
            return retVal;
        }
    }
}
