using System;
using System.Data;

namespace CropRecordsPCL.Models {
    /// <summary>
    /// This is per-field detail for one Rx operation, and NotRequired marks fields left out of it.
    /// </summary>
    public interface ICompanyFarmRxOperationFieldDetail {
        Guid CompanyFarmRxOperationFieldDetailID { get; set; }
        Guid CompanyFarmRxOperationID { get; set; }
        Guid FieldID { get; set; }
        bool NotRequired { get; set; }

        /// <summary>
        /// Delete this object
        /// </summary>
        void Delete(bool AddRevision, Guid sourceScreen);

        /// <summary>
        /// Delete this object
        /// </summary>
        void Delete(Guid sourceScreen);

        /// <summary>
        /// Load object from database.
        /// </summary>
        bool Load(Guid CompanyFarmRxOperationFieldDetailIDToLoad);

        /// <summary>
        /// Initialize the object from a row in a data set, part of the whole data
        /// set loading scheme to make object loading faster.
        /// </summary>
        bool LoadFromDataRow(DataRow dr1);

        /// <summary>
        /// Reload Object from database.
        /// </summary>
        bool Reload();

        /// <summary>
        /// This returns the persisted key of the row.
        /// </summary>
        Guid RowID();

        void Save();

        /// <summary>
        /// This overload records the screen that saved the row.
        /// </summary>
        void Save(Guid sourceScreen);
    }
}
