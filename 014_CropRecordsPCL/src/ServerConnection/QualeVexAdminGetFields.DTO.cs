/*
 * DTOs for a list of fields with their farm and map-request count; the Fields list starts empty
 * rather than null, and ids and names default to Guid.Empty and empty strings.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexAdminGetFieldsResultDTO
    {
        public List<QualeVexAdminGetFields_FieldDTO> Fields { get; set; } = new List<QualeVexAdminGetFields_FieldDTO>();
    }

    public class QualeVexAdminGetFields_FieldDTO
    {
        public Guid FieldID { get; set; } = Guid.Empty;
        public string FieldName { get; set; } = "";
        public Guid FarmID { get; set; } = Guid.Empty;
        public string FarmName { get; set; } = "";
        public long NumberOfMapRequests { get; set; }
    }
}
