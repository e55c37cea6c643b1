/*
 * Stored columns describing a farm: names, location and time zone, acreage with its unit, UTM
 * zone, owning company and primary service provider IDs, directory-listing and test flags, and
 * soil test defaults. Both the farm object and the farm creation payload extend this interface, so
 * a property added here must be supplied by both.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFarmProperties
    {
        Guid FarmID { get; set; }
        string FarmName { get; set; }
        string SoilTestPrefix { get; set; }
        string Country { get; set; }
        Guid OwnedByCompanyID { get; set; }
        bool TestFarm { get; set; }
        string Location { get; set; }
        string Province { get; set; }
        string City { get; set; }
        bool ListInDirectory { get; set; }
        string TimeZone { get; set; }
        double Acres { get; set; }
        string AcresUnit { get; set; }
        string UTMZone { get; set; }
        long SoilTestSampleDepth0 { get; set; }
        long SoilTestSampleDepth1 { get; set; }
        string SoilTestSampleUnit { get; set; }
        double PolygridSoilTestAreaPerSampleDefault { get; set; }
        string PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; }
        Guid PrimaryServiceProviderID { get; set; }
        string FileSyncDirectoryName { get; set; }
        string ShortFarmName { get; set; }
    }
}
