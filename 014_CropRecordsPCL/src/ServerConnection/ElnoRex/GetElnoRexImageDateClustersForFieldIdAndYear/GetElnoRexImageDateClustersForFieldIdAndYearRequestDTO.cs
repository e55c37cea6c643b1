/*
 * Request for one field's image date clusters within a year, given as an int.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex.GetElnoRexImageDateClustersForFieldIdAndYear;

public class GetElnoRexImageDateClustersForFieldIdAndYearRequestDTO
{
    public Guid FieldId;
    public int Year;
}
