/*
 * Result DTO that adds an int NumUnprocessedRequests count on top of BaseResultDTO<int>.
 */
namespace CropRecordsPCL.ServerConnection.ElnoRex
{
    public class GetElnoRexUnprocessedRequestsResultDTO : BaseResultDTO<int>
    {
        public int NumUnprocessedRequests { get; set; }
    }
}
