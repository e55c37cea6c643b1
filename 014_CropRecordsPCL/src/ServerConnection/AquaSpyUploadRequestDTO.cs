/*
 * Defines the upload request that wraps one details model, and the result that reports rows
 * imported, success and error flags, and an error message.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class UploadAquaSpyRequestDTO
    {
        public CropRecordsPCL.Models.AquaSpy_V01 Details { get; set; }
    }

    public class UploadAquaSpyResultDTO
    {
        public int RowsImported { get; set; }
        public bool Success { get; set; }
        public bool Errors { get; set; }
        public string ErrorMessage { get; set; } = "";
    }
}
