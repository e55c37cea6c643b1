/*
 * Result with a success flag and the login configurations found for a company; the list starts out
 * empty.
 */
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.Geoprospectors.GeoprospectorsUser
{
    public class GeoprospectorsGetUserByCompanyResult
    {
        public bool Success { get; set; }
        public List<GeoprospectorsUserDto> UserConfigs { get; set; } = new List<GeoprospectorsUserDto>();
    }
}
