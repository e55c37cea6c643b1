/*
 * Extends WebClient with a one-shot timer that cancels any pending asynchronous operation after
 * the given number of seconds.
 */
using System.Net;

namespace CropRecordsClientDB.Http
{
    // https://stackoverflow.com/questions/8689970/setting-timeout-for-webclient-downloadfileasync
    public class CRWebClient : WebClient
    {
        private int _timeoutMilliseconds;

        public CRWebClient(int timeoutSeconds)
        {
            _timeoutMilliseconds = timeoutSeconds * 1000;

            // The timer starts counting at construction, not when a download begins; for
            // timeoutSeconds 30 it fires after 30000 ms.
            System.Timers.Timer t = new System.Timers.Timer(_timeoutMilliseconds);
            System.Timers.ElapsedEventHandler elapsedEventHandler = null;
            elapsedEventHandler = (sender, args) =>
            {
                t.Elapsed -= elapsedEventHandler;

                CancelAsync();
            };
            t.Elapsed += elapsedEventHandler;

            t.Enabled = true;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest w = base.GetWebRequest(uri);
            // Each request also gets a fixed 1,200,000 ms (20 minute) timeout, whatever the
            // constructor argument.
            w.Timeout = 20 * 60 * 1000;
            return w;
        }
    }
}
