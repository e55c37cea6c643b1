/*
 * Request naming one field and a start and end date for map data.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class ElnoRexMapsRequestDTO : BaseRequestDTO
    {
        public Guid FieldId;
        public DateTime StartDate;
        public DateTime EndDate;
    }
}
