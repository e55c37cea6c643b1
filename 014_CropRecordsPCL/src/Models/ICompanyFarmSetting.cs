/*
 * Company settings for one farm: a sales region link and a numeric farm number.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmSetting {
        Guid CompanyFarmSettingID { get; set; }

        Guid CompanyID { get; set; }

        Guid CompanySalesRegionID { get; set; }

        Guid FarmID { get; set; }

        long FarmNumber { get; set; }

        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid CompanyFarmSettingIDToLoad);

        bool Reload();

        Guid RowID();

        /// <summary>
        /// Unlike several similar models, Save and both Delete overloads return a bool result.
        /// </summary>
        bool Save();
    }
}
