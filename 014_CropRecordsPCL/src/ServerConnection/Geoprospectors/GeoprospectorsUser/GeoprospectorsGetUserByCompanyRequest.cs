/*
 * Request naming the company whose login configurations are wanted.
 */
using System;

namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser
{
    public class GeoprospectorsGetUserByCompanyRequest
    {
        public Guid CompanyId { get; set; } = Guid.Empty;
    }
}
