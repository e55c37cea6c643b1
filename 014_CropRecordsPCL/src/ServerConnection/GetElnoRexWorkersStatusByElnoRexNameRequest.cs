/*
 * Asks the server for the status of the workers belonging to one named ElnoRex, returning the
 * reply or null when the call fails. The name is sent as given, with no check for null or empty,
 * and the reply's payload is a list of ElnoRexWorker records.
 */
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetElnoRexWorkersStatusByElnoRexNameRequest
    {
        public static async Task<GetElnoRexWorkerStatusByElnoRexNameResultDTO> GetElnoRexWorkersStatusByElnoRexName(this MELLAREXServerConnection serverConnection, string elnoRexName)
        {
            var request = new GetElnoRexWorkersStatusByElnoRexNameRequestDTO() { ElnoRexName = elnoRexName };

            var result = await serverConnection.SimpleServerRequest<GetElnoRexWorkersStatusByElnoRexNameRequestDTO, GetElnoRexWorkerStatusByElnoRexNameResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class GetElnoRexWorkersStatusByElnoRexNameRequestDTO
    {
        public string ElnoRexName { get; set; }
    }

    public class GetElnoRexWorkerStatusByElnoRexNameResultDTO : BaseResultDTO<List<ElnoRexWorker>>
    {
    }
}
