/*
 * Company properties shared by CompanyDto and its extension methods. ToDto, FromDto and
 * PropertyEquality each handle every member, so a new member needs changes in all three.
 */
using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Incompleted  companies (done so far)
    /// </summary>
    public interface ICompanyProperties
    {
        Guid CompanyID { get; set; }
        string CompanyName { get; set; }
        string Description { get; set; }
        string Website { get; set; }
        /// <summary>
        /// Holds the string literal from CompanyType, such as "Consultant Group", not the enum
        /// number.
        /// </summary>
        string CompanyType { get; set; }
        Guid LogoFileReferenceID { get; set; }
        string FileSyncDirectoryName { get; set; }
        string FileSyncRootDirectoryName { get; set; }
        string VRSoilTestFormat { get; set; }

        int SoilSamplingNotificationDaysThreshold { get; set; }
        long SoilTestSampleDepth0 { get; set; }
        long SoilTestSampleDepth1 { get; set; }
        string SoilTestSampleUnit { get; set; }
        double PolygridSoilTestAreaPerSampleDefault { get; set; }
        string PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; }

        string DefaultPlantStandUnit { get; set; }

        string AcresUnit { get; set; }

        /// <summary>
        /// Country, Province and City are nullable on CompanyDto, so implementations should expect
        /// null in these.
        /// </summary>
        string Country { get; set; }
        string Province { get; set; }
        string City { get; set; }
    }
}
