/*
 * Creates, fetches, saves and deletes row spacing records, and returns a bare double spacing for a
 * company, farm, field and crop planting.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IRowSpacingRepository
    {
        IRowSpacing GetByID(Guid rowSpacingID);

        IRowSpacing CreateNew();

        bool Save(IRowSpacing rowSpacing);

        void DeleteByID(Guid rowSpacingId);

        void Delete(IRowSpacing rowSpacing);

        double GetRowSpacing(Guid companyID, Guid farmID, Guid fieldID, Guid cropPlantingID);
    }
}
