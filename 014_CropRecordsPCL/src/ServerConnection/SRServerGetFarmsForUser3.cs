/*
 * Fetches the farms linked to a contact: GetFarmsForUser3 wraps the contact ID in a request DTO,
 * awaits the connection's SimpleServerRequest and returns the result only on transport success,
 * otherwise null. The result has no Success flag; its Errors flag and the Farms list, which starts
 * empty, carry the outcome.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using System.Collections.Generic;

using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.GetFarmsForUser;

namespace CropRecordsPCL.ServerConnection {
    public static class GetFarmsForUser3Request {
        public static async Task<GetFarmsForUser3ResultDTO> GetFarmsForUser3(
            this MELLAREXServerConnection serverConnection,
            Guid contactID
        ) {

			var requestDTO = new GetFarmsForUser3RequestDTO() {
                ContactID = contactID
			};

			var response = await serverConnection.SimpleServerRequest<
					GetFarmsForUser3RequestDTO,
					GetFarmsForUser3ResultDTO
				>(requestDTO).ConfigureAwait(false);

			if (!response.Success)
				return null;

			return response.Result;
		}
    }

    public class GetFarmsForUser3RequestDTO {
        public Guid ContactID { get; set; } = Guid.Empty;
    }

    public class GetFarmsForUser3ResultDTO {
        public bool Errors { get; set; }
        public List<Farm_V2> Farms { get; set; } = new List<Farm_V2>();
    }
}
