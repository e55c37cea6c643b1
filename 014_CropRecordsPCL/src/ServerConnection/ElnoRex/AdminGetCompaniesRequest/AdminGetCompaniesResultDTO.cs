/*
 * Result type whose payload is a list of company summaries, carried by the shared base result.
 */
using System.Collections.Generic;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.ServerConnection.ElnoRex.AdminGetCompaniesRequest
{
    public class AdminGetCompaniesResultDto : BaseResultDTO<List<CompanySummary>>
    {
    }
}
