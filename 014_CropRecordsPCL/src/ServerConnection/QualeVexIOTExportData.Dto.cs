/*
 * Export request for one integer serial over a date span, set only at construction; the result
 * wraps QualeVexIOTExportData.
 */
using System;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection;

public class QualeVexIOTExportDataRequestDto
{
    public int Serial { get; init; }
    public DateTime StartDate { get; init; }
    public DateTime EndDate { get; init; }
}

public class QualeVexIOTExportDataResultDto : BaseResultDTO<QualeVexIOTExportData>
{
}
