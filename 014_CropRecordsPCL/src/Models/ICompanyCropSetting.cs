using System;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// These are the per-company options for a crop, including the short names used for
    /// variable-rate files.
    /// </summary>
    public interface ICompanyCropSetting {
        Guid CompanyCropSettingID { get; set; }
        Guid CompanyID { get; set; }
        Guid CropID { get; set; }
        bool Favorite { get; set; }
        /// <summary>
        /// This groups crops that share one fertilizer limit.
        /// </summary>
        string VRFertLimitGroup { get; set; }
        string VRPrescFileShortName { get; set; }
        string VRShortName { get; set; }

        /// <summary>
        /// Delete this object
        /// </summary>
        bool Delete();

        /// <summary>
        /// Delete Object, don't add to revision history
        /// </summary>
        /// <param name="AddRevision">If set to <c>true</c> add revision.</param>
        bool Delete(bool AddRevision);

        /// <summary>
        /// Load the company crop setting entry given a CompanyCropSettingIDToLoad
        /// </summary>
        /// <returns>The int.</returns>
        /// <param name="CompanyCropSettingIDToLoad">Company crop setting ID to load.</param>
        bool Load(Guid CompanyCropSettingIDToLoad);

        /// <summary>
        /// Reload Object from database.
        /// </summary>
        bool Reload();

        /// <summary>
        /// Row ID for this object
        /// </summary>
        /// <returns>The I.</returns>
        Guid RowID();

        /// <summary>
        /// Saves the object entry back to the database
        /// </summary>
        bool Save();
    }
}
