/*
 * Contract for importing soil tests from XML text, returning success plus status messages and
 * parsed tests as out parameters.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    public interface ISoilTestImporter_Format_Modus
    {
        bool ImportSoilTests(string xmlData, DBInfo dbinfo, CropRecordsPCL.Models.IClientDeviceUser clientDeviceUser, string importFileName, DateTime reportDateUTC, 
            string importDescription, string useForNYear, 
            out List<string> statusMessages, out List<SoilTest> soilTests);
    }
}
