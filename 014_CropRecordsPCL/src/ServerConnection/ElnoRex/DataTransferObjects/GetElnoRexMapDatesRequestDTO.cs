/*
 * Request naming the one field whose map dates are asked for.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class GetElnoRexMapDatesRequestDTO : BaseRequestDTO
    {
        public Guid FieldId;
    }
}
