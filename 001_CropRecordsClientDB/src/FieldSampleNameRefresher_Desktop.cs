/*
 * Re-reads soil sample point locations from a field's shapefile and copies them onto the matching
 * soil test sample names. RefreshSampleNames finds the field's topic folder and looks for a fixed
 * shapefile in its MobileApp subfolder. It builds a name prefix from the farm prefix and the field
 * number, and any missing piece makes it return without changes. Each point number is appended to
 * that prefix, and UpdateSampleLocation saves a sample name only when it exists and its stored
 * locations differ.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class FieldSampleNameRefresher_Desktop : IFieldSampleNameRefresher
    {
        private readonly ISoilTestSampleNameRepository _soilTestSampleNameRepository;

        public FieldSampleNameRefresher_Desktop(ISoilTestSampleNameRepository soilTestSampleNameRepository)
        {
            _soilTestSampleNameRepository = soilTestSampleNameRepository;
        }

        public async Task RefreshSampleNames(IField iField, IFarm iFarm, IClientDeviceUser clientDeviceUser)
        {
            // The casts need the desktop types; any other implementation throws
            // InvalidCastException.
            var field = (Field)iField;
            var farm = (Farm_Desktop)iFarm;
            var gkFieldTopic = await FieldManager.GKFieldTopic(field, farm, (ClientDeviceUser)clientDeviceUser).ConfigureAwait(false);
            if (gkFieldTopic == null || !gkFieldTopic.FolderPathOwner)
                return;
            var shapeFolder = Path.Combine(gkFieldTopic.FolderPath.ToString(), "MobileApp");
            if (!Directory.Exists(shapeFolder))
                return;
            var sampleShapeFilePath = Path.Combine(shapeFolder, "SWAT Samples.shp");
            if (!File.Exists(sampleShapeFilePath))
                return;
            var sampleLocationsByPointNumber = SoilTestSampleNameShapeImporter.ImportSampleLocations(sampleShapeFilePath);
            int fieldNumber = 0;
            // Without a field number no prefix can be built, so nothing is refreshed.
            if (!IField_Manager.TryExtractFieldNumber(field, out fieldNumber))
                return;
            var soilSamplingPrefix = SoilTestHelper.CreateSwatGridsSoilTestSampleNamePrefix(farm.SoilTestPrefix, fieldNumber);
            foreach (var sampleLocation in sampleLocationsByPointNumber)
            {
                UpdateSampleLocation(farm, soilSamplingPrefix, sampleLocation);
            }
        }

        private void UpdateSampleLocation(Farm_Desktop farm, string soilSamplingPrefix, KeyValuePair<int, List<CRPointD2>> sampleLocation)
        {
            // Example: a prefix P and point number 12 give the name P12.
            string sampleName = soilSamplingPrefix + sampleLocation.Key.ToString();
            var sampleNameMatch = SoilTest_Manager.GetSampleName(farm.DBInfo, sampleName);
            if (sampleNameMatch.SoilTestSampleNameID == Guid.Empty)
                return;
            var soilTestSampleName = new SoilTestSampleName(farm.DBInfo, sampleNameMatch.SoilTestSampleNameID);
            if (!soilTestSampleName.ExistsInDatabase)
                return;
            // Equal lists skip the save, so unchanged samples are not written again.
            if (ListHelper.AreListsEqual(soilTestSampleName.Locations, sampleLocation.Value))
                return;
            soilTestSampleName.Locations = sampleLocation.Value;
            soilTestSampleName.Save();
        }


    }
}
