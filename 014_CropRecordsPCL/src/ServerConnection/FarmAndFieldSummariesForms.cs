/*
 * Fetches summaries in two steps: farm summaries for a company, then field summaries for one farm
 * by its ID. Each call sends a one-field request DTO through SimpleServerRequest and returns the
 * result DTO, or null when the request fails.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CropRecordsPCL.ServerConnection
{
    #region Extensions
    public static class CompanyGetFarmsAndFieldsSummaries
    {
        /// <summary>
        /// Returns null when the request fails. On success, FarmSummaries holds whatever the server
        /// sent.
        /// </summary>
        public static async Task<GetFarmSummariesResultDTO> GetFarmsSummaries(this MELLAREXServerConnection serverConnection, Guid companyID)
        {
            var request = new GetFarmSummariesByCompanyIDRequestDTO
            {
                CompanyID = companyID,

            };

            var result = await serverConnection.SimpleServerRequest<GetFarmSummariesByCompanyIDRequestDTO, GetFarmSummariesResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }

        /// <summary>
        /// Looks up by farm ID, so callers typically take a farm ID from a GetFarmsSummaries result
        /// before calling this.
        /// </summary>
        public static async Task<GetFieldSummariesResultDTO> GetFieldsSummaries(this MELLAREXServerConnection serverConnection, Guid farmID)
        {
            var request = new GetFieldSummariesPerFarmIdRequestDTO
            {
                FarmID = farmID
            };

            var result = await serverConnection.SimpleServerRequest<GetFieldSummariesPerFarmIdRequestDTO, GetFieldSummariesResultDTO>(request).ConfigureAwait(false);

            if (!result.Success)
                return null;

            return result.Result;
        }
    }
    #endregion

    #region Get Farm Summaries
    public class GetFarmSummariesByCompanyIDRequestDTO
    {
        public Guid CompanyID { get; set; }
    }

    public class GetFarmSummariesResultDTO
    {
        /// <summary>
        /// This property has no initializer, unlike the lists in AccountForms, so a result built
        /// without it holds null. Check it before enumerating.
        /// </summary>
        public System.Collections.Generic.IEnumerable<FarmSummary> FarmSummaries { get; set; }
    }
    #endregion

    #region Get Field Summaries
    public class GetFieldSummariesPerFarmIdRequestDTO
    {
        public Guid FarmID { get; set; }
    }
    public class GetFieldSummariesResultDTO
    {
        /// <summary>
        /// This property has no initializer, so it holds null unless the result provides it.
        /// </summary>
        public System.Collections.Generic.IEnumerable<FieldSummary> FieldSummaries { get; set; }
    }
    #endregion
}
