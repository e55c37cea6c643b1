/*
 * Fetches a company map setting by ID, or creates a new one.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyMapSettingRepository {
        ICompanyMapSetting GetByID(Guid id);

        ICompanyMapSetting CreateNew();
    }
}
