/*
 * Request naming the login configuration to delete by its login id; the id is passed in rather
 * than generated.
 */
using System;

namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser
{
    public class GeoprospectorsDeleteUserConfigRequest
    {
        public Guid GeoprospectorsLoginId { get; set; } = Guid.Empty;

        public GeoprospectorsDeleteUserConfigRequest(Guid loginId)
        {
            GeoprospectorsLoginId = loginId;
        }
    }
}
