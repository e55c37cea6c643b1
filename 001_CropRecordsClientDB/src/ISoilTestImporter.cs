/*
 * Contract for importing soil tests. It offers a bulk async import that reports success, and a
 * try-style builder that turns one import's column headers and item strings into a SoilTest
 * through an out parameter.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public interface ISoilTestImporter
    {
        System.Threading.Tasks.Task<bool> ImportSoilTestsAsync();
        bool TryCreateSoilTestFromImportData(DBInfo dbinfo, CropRecordsPCL.Models.IClientDeviceUser clientDeviceUser, string importFileName, string importType, DateTime reportDateUTC, 
            string importDescription, string useForNYear, List<CropRecordsPCL.Models.SoilTestFormatColumnHeader> columnHeaderList, List<string> soilTestItems, CropRecordsPCL.Models.SampleNameMatch sampleNameMatch, 
            DateTime importDate, out SoilTest soilTest);
    }
}
