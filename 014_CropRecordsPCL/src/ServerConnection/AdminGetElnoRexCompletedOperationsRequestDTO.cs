/*
 * The request holds one date that defaults to DateTime.MinValue, and the result reuses
 * BaseResultDTO typed to a list of admin operation rows.
 */
namespace CropRecordsPCL.ServerConnection
{
    public class AdminGetElnoRexCompletedOperationsRequestDTO
    {
        public DateTime RequestDate { get; set; } = DateTime.MinValue;
    }

    public class AdminGetElnoRexCompletedOperationsResultDTO : BaseResultDTO<List<ServerSync_Admin_ElnoRex_ElnoRexOperation>>
    {
    }
}
