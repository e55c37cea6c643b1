/*
 * Empty request payload for the company list, with no members.
 */
using CropRecordsPCL.Models.Reports.LivingReports;

namespace CropRecordsPCL.ServerConnection
{
    public class GetLivingReportCompaniesRequestDTO
    {

    }
}
