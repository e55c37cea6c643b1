using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.SoilSampling
{
    /// <summary>
    /// Extension helpers used by the soil sampling responsibilities screen.
    /// </summary>
    public static class SoilSampling_Extensions
    {
        /// <summary>
        /// Obsolete. Use <see cref="GetCompanyFarmIds(MELLAREXServerConnection, Company)"/> instead.
        /// Adds the company farm and partner farms ids to be sampled.
        /// <para>
        /// This is used for the SoilSampling Module in which the companyFarmIds acts as a filter
        /// to show the list of farms that the farm responsibilities can be assigned to.
        /// </para>
        /// </summary>
        /// <param name="serverConnection">Server's connection.</param>
        /// <param name="company">Target company for farm responsibility.</param>
        /// <returns>A list of ID's containing the company farm and the partner farms.</returns>
        /// <exception cref="NotImplementedException">Throws an exception when executed.</exception>
        [Obsolete("This method is obsolete, you can use GetCompanyFarmIds instead")]
        public static async Task<List<Guid>> AddCompanyFarmAndPartnerFarmsIdsToBeSampled(
            MELLAREXServerConnection serverConnection, Company company)
        {
            // Always throws, so any caller fails at run time; the Obsolete attribute only gives a
            // warning at compile time.
            throw new NotImplementedException("This method is obsolete, you can use GetCompanyFarmIds instead");
        }
    }
}
