/*
 * Asks the server for the ElnoRex operations in progress and returns the reply, or null when the
 * call fails. The request DTO has no fields. Through BaseResultDTO, the reply's payload is a list
 * of ServerSync_Admin_ElnoRex_ElnoRexOperation records.
 */
using CropRecordsPCL.Sync;

namespace CropRecordsPCL.ServerConnection
{
    public static class GetElnoRexOperationsInProgressForUserRequest
    {
        public static async Task<GetElnoRexOperationsInProgressForUserResultDTO> GetElnoRexOperationsInProgressForUser(this MELLAREXServerConnection serverConnection)
        {
            var request = new GetElnoRexOperationsInProgressForUserRequestDTO();
            var result = await serverConnection.SimpleServerRequest<GetElnoRexOperationsInProgressForUserRequestDTO, GetElnoRexOperationsInProgressForUserResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
            {
                return null;
            }

            return result.Result;
        }
    }

    public class GetElnoRexOperationsInProgressForUserRequestDTO
    {
    }

    public class GetElnoRexOperationsInProgressForUserResultDTO : BaseResultDTO<List<ServerSync_Admin_ElnoRex_ElnoRexOperation>>
    {
    }
}
