/*
 * Carries a success flag and an error message that defaults to empty.
 */
namespace CropRecordsClientDB
{
    public class ProcessRevisionResult
    {
        public bool Success { get; set; }

        public string ErrorMessage { get; set; } = "";


    }
}
