/*
 * A saveable Rx operation and its operation type for one company, farm and season.
 */
using System;
using System.Data;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmRxOperation {
        Guid CompanyFarmRxOperationID { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmID { get; set; }
        string Operation { get; set; }
        string OperationType { get; set; }
        string Season { get; set; }

        /// <summary>
        /// Both Delete overloads require a sourceScreen Guid. This one also chooses whether to add
        /// a revision.
        /// </summary>
        void Delete(bool AddRevision, Guid sourceScreen);

        void Delete(Guid sourceScreen);

        bool Load(Guid CompanyFarmRxOperationIDToLoad);

        /// <summary>
        /// Fills the object from a System.Data DataRow as an alternative to Load by ID.
        /// </summary>
        bool LoadFromDataRow(DataRow dr1);

        bool Reload();

        Guid RowID();

        void Save();

        void Save(Guid sourceScreen);
    }
}
