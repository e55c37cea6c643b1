using System;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// A Company Map Setting is to allow Companies to override default map settings when viewing map data
    /// </summary>
    public interface ICompanyMapSetting {
        /// <summary>
        /// Keyed by CompanyID, so there is one setting per company.
        /// </summary>
        Guid   CompanyID { get; set; }
        bool   ExistsInDatabase { get; set; }
        string MapSettingsJson { get; set; }

        /// <summary>
        /// Only persists if the Json accessor was used for the CompanyMapSettingData_V1
        /// </summary>
        bool Save();

        /// <summary>
        /// This is the typed view of MapSettingsJson.
        /// </summary>
        CompanyMapSettingData_V1 MapSettingDataV1 { get; set; }
    }
}
