using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Soil test sample names in the signed-in user's database.
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class SoilTestSampleNameRepository_Desktop : ISoilTestSampleNameRepository
    {
        private readonly CRDataContext _dataContext;

        public SoilTestSampleNameRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public ISoilTestSampleNameProperties GetByID(Guid id)
        {
            return new SoilTestSampleName(_dataContext.UserDBInfo, id);
        }

        /// <summary>
        /// The match SoilTest_Manager.GetSampleName finds (found, or found more than once), or none.
        /// </summary>
        public List<SampleNameMatch> FindMatchingSampleNames(ICompany company, string soilTestSampleNameRaw)
        {
            var match = SoilTest_Manager.GetSampleName(_dataContext.UserDBInfo, soilTestSampleNameRaw);
            return match.result == SampleNameSearchStatus.NotFound ? new List<SampleNameMatch>() : new List<SampleNameMatch> { match };
        }
    }
}
