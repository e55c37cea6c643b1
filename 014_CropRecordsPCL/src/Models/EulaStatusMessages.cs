/*
 * Fixed user-facing texts for the EULA prompts: one asking for a server connection plus
 * acceptance, one each for acceptance before use and before sync, and a header.
 */
namespace CropRecordsPCL.Models
{
    public class EulaStatusMessages
    {
        public const string EulaConnectionErrorMessage =
            "Before you can use the app, please ensure you're connected to the internet with a valid server connection and accept the End User License Agreement (EULA).";

        public const string EulaNotAcceptedMessage =
            "Before you can use the app, please accept the End User License Agreement (EULA).";

        public const string EulaNotAcceptedOnSyncMessage =
            "Before you can sync the app, please accept the End User License Agreement (EULA).";

        public const string EulaErrorHeader = "Action Required";
    }
}
