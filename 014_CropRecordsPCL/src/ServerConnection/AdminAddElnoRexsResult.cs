/*
 * Request and result shapes for the admin add call: one quantity goes in, and two status flags
 * come back.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminAddElnoRexsRequestDTO
    {
        public int QuantityToAdd { get; set; }
    }

    public class AdminAddElnoRexsResultDTO
    {
        public bool Errors { get; set; }
        public bool Success { get; set; }
    }
}
