/*
 * Request naming, by login id, the configuration whose access token should be checked.
 */
using System;

namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser
{
    public class GeoprospectorsIsTokenValidRequest
    {
        public Guid GeoprospectorsLoginId { get; set; } = Guid.Empty;

        public GeoprospectorsIsTokenValidRequest(Guid loginId)
        {
            GeoprospectorsLoginId = loginId;
        }
    }
}
