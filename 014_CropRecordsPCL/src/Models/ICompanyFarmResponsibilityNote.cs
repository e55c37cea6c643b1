/*
 * A responsibility note for one company, farm and season, with load, reload, save and delete.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmResponsibilityNote {
        Guid CompanyFarmResponsibilityNoteID { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmID { get; set; }
        string Note { get; set; }
        string Season { get; set; }

        /// <summary>
        /// Save and Delete each have an overload that takes a sourceScreen Guid. This Delete also
        /// takes the revision flag.
        /// </summary>
        void Delete(bool AddRevision, Guid sourceScreen);

        void Delete(Guid sourceScreen);

        bool Load(Guid CompanyFarmResponsibilityNoteIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();

        void Save(Guid sourceScreen);
    }
}
