/*
 * Carries one message from a variable-rate calculation: a title and text, an error flag, the
 * config screen it points to, and an arbitrary tag. Because serialization is opt-in, only members
 * marked JsonProperty are written, and all five are marked.
 */
using Newtonsoft.Json;

namespace CropRecordsClientDB.Models.VariableRate
{
    [JsonObject(MemberSerialization.OptIn)]
    public class VR_Calculation_Error
    {

        [JsonProperty]
        public string ErrorMessageTitle { get; set; }
        [JsonProperty]
        public string ErrorMessage { get; set; }
        [JsonProperty]
        public bool IsError { get; set; }
        [JsonProperty]
        public string TargetConfigScreen { get; set; }
        [JsonProperty]
        public object Tag { get; set; }

        /// <summary>
        /// A message built this way counts as an error by default; use the other constructor with
        /// false for a non-error note.
        /// </summary>
        public VR_Calculation_Error()
        {
            ErrorMessageTitle = "";
            ErrorMessage = "";
            IsError = true;
            TargetConfigScreen = "";
            Tag = null;
        }

        public VR_Calculation_Error(string errorMessageTitle, string errorMessage, bool isError, string targetConfigScreen, object tag)
        {
            this.ErrorMessageTitle = errorMessageTitle;
            this.ErrorMessage = errorMessage;
            this.IsError = isError;
            this.TargetConfigScreen = targetConfigScreen;
            this.Tag = tag;
        }
    }
}
