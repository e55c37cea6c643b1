/*
 * Provides a custom NLog target that appends each log event as one JSON line to a local text file,
 * plus process-wide settings and a small message helper. NLog sets FolderName from configuration;
 * the setter resolves the local application data placeholder and copies the result to
 * CRLogging.LoggingFolderName. For each event, WriteAsyncTask renders the configured Layout, which
 * must produce JSON that fits ErrorTemplate. LogTheMessageLocally then stamps machineid and
 * apptype from CRLogging and appends the object to a file per process and per minute.
 */
using NLog;
using NLog.Config;
using NLog.Targets;

namespace CropRecords.Logging
{
    public static class CRLogging
    {
        public static string LoggingFolderName = "";
        public static string AppType = "Unknown";
        /// <summary>
        /// Gets a fresh GUID when the class is first initialized, so it differs for each process
        /// unless assigned.
        /// </summary>
        public static string MachineID = Guid.NewGuid().ToString();
        public static Guid processID = Guid.NewGuid();
    }

    [Target("CRLoggingTarget")]
    public sealed class CRLoggingTarget : AsyncTaskTarget
    {
        //This needs to be configured in the config file.

        private string folderName = "";


        //change this string to change where logs get dumped locally.
        [RequiredParameter]
        public string FolderName
        {
            set
            {
                if (value.Contains("${specialfolder:folder=LocalApplicationData}"))
                {
                    // Swaps the placeholder for the real local application data path and turns
                    // every forward slash into a backslash, so
                    // "${specialfolder:folder=LocalApplicationData}/logs" becomes that folder
                    // followed by "\logs".
                    folderName = value.Replace("${specialfolder:folder=LocalApplicationData}", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)).Replace("/", "\\");
                }
                else
                {
                    folderName = value;
                }
                CRLogging.LoggingFolderName = folderName;
            }
            get { return folderName; }
        }

        public CRLoggingTarget() : base()
        {
            IncludeEventProperties = true;
            Host = "localhost";

        }
        [RequiredParameter]
        public string Host { get; set; }

        protected override Task WriteAsyncTask(LogEventInfo logEvent, CancellationToken cancellationToken)
        {
            string message = RenderLogEvent(Layout, logEvent);

            var properties = GetAllProperties(logEvent);
            //We don't have to do weird async stuff since it's handled as the file get's generated.


            return LogTheMessageLocally(Host, message, properties);
        }
        //This method logs the message locally in a predefined location.
        private async Task LogTheMessageLocally(string host, string message, IDictionary<string, object> properties)
        {
            // An empty folder name turns local logging off, and events are dropped without error.
            if (FolderName == "")
                return;

            // Ensure the folder exists
            if (!Directory.Exists(FolderName))
            {
                Directory.CreateDirectory(FolderName);
            }
            DateTime start = DateTime.UtcNow;
            // Names have minute resolution, so events at 14:05:10 and 14:05:59 UTC share one file
            // while 14:06:00 starts a new one.
            string timestamp = $"{start:yyyyMMddHHmm}";
            string fileName = $"crlog_{CRLogging.processID}_{timestamp}.txt";

            // Combine folder and filename
            string filePath = Path.Combine(FolderName, fileName);

            // Append log entry
            using (var sw = new StreamWriter(filePath, append: true))
            {
                // The rendered message is parsed back into ErrorTemplate so both identity fields
                // can be overwritten before it is written again as a single JSON line.
                var thingToSend = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorTemplate>(message);
                thingToSend.machineid = CRLogging.MachineID;
                thingToSend.apptype = CRLogging.AppType;
                await sw.WriteLineAsync(Newtonsoft.Json.JsonConvert.SerializeObject(thingToSend)).ConfigureAwait(continueOnCapturedContext: false);
            }
        }
    }

    internal class ErrorTemplate
    {
        public string? machineid { get; set; } = "";
        public string? apptype { get; set; } = "";
        public string? time { get; set; } = "";
        public string? level { get; set; } = "";
        public string message { get; set; } = "";
    }

    public static class LogUtil
    {
        /// <summary>
        /// Joins the parts with "::", so Merge("FirstLoginAttempt", "x") gives
        /// "FirstLoginAttempt::x", and no arguments give an empty string.
        /// </summary>
        public static string Merge(params string[] messages)
        {
            return string.Join("::", messages);
        }

        public static class Prefix
        {
            public const string UnauthorizedRequest = "UnauthorizedRequest";

            public const string FirstLoginAttempt = "FirstLoginAttempt";
        }
    }
}
