/*
 * In-memory implementation of ICompany that holds a company's profile, location, file-sync
 * directory names and soil-testing defaults as plain settable properties, with no behavior of its
 * own.
 */
namespace CropRecordsPCL.Models.FileSync
{
    using System;
    using System.ComponentModel;
    using CropRecordsPCL.Helper;

    public partial class CompanyMock : ICompany
    {
        /// <summary>
        /// FullName is get-only and has no initializer, so it stays null on every instance.
        /// </summary>
        public string FullName { get; }

        public bool ExistsInDatabase { get; set; }

        public IFileReference ILogoFileReference { get; set; }


        /// <summary>
        /// Defaults to Guid.Empty until a caller assigns an ID.
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;

        public string CompanyName { get; set; }
        public string Description { get; set; }
        public string Website { get; set; }
        public string CompanyType { get; set; }
        public Guid LogoFileReferenceID { get; set; }
        public string FileSyncDirectoryName { get; set; }
        /// <summary>
        /// ParsedPath2 in IFileSyncTopic_Manager reads this value to replace the
        /// {CompanyFilesDirectory} token.
        /// </summary>
        public string FileSyncRootDirectoryName { get; set; }
        public string VRSoilTestFormat { get; set; }
        public int SoilSamplingNotificationDaysThreshold { get; set; }
        public long SoilTestSampleDepth0 { get; set; }
        public long SoilTestSampleDepth1 { get; set; }
        public string SoilTestSampleUnit { get; set; }
        public string DefaultPlantStandUnit { get; set; }
        public string AcresUnit { get; set; }

        public string Country { get; set; }
        public string Province { get; set; }
        public string City { get; set; }

        public double PolygridSoilTestAreaPerSampleDefault { get; set; }
        /// <summary>
        /// Unlike the other string properties, this one starts as an empty string rather than null.
        /// </summary>
        public string PolygridSoilTestSampleLocationSelectionStrategyDefault { get; set; } = string.Empty;
    }



}
