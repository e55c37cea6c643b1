/*
 * Result listing start and end date pairs; the tuple names exist only at compile time.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class GetElnoRexMapDatesResultDTO : BaseResultDTO<List<(DateTime start, DateTime end)>>
    {
        
    }
}
