/*
 * Result whose Data maps each date to a long count for the requested field and year.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.ElnoRex.GetElnoRexImageDateClustersForFieldIdAndYear;

public class GetElnoRexImageDateClustersForFieldIdAndYearResultDTO : BaseResultDTO<Dictionary<DateTime, long>>
{
}
