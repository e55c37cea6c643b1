/*
 * Defines the dashboard request, which holds a serial number and a date defaulting to
 * DateTime.MinValue, and a result typed on the dashboard data through BaseResultDTO.
 */
using System;
using CropRecordsPCL.Models.QualeVex.QualeVexIOT;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexIOTGetDashboardRequestDto : BaseRequestDTO
    {
        public int SystemSerialNumber { get; set; }
        public DateTime Date { get; set; } = DateTime.MinValue;
    }

    public class QualeVexIOTGetDashboardResultDto : BaseResultDTO<QualeVexIOTDashboardData>
    {
    }
}
