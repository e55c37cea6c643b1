/*
 * Request and reply shapes for device report data over a date span: a string serial and two
 * DateTime bounds in, a list of data points out that starts empty.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection
{
    public class QualeVexAdminGetIOTDeviceReportDataRequestDTO
    {
        public string Serial { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class QualeVexAdminGetIOTDeviceReportDataResultDTO
    {
        public List<QualeVexIOTDeviceReportDataDTO> DataPoints { get; set; } = new List<QualeVexIOTDeviceReportDataDTO>();
    }
}
