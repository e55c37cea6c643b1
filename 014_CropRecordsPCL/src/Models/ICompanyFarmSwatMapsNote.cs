/*
 * A SWAT maps note for one company, farm and season, with load, reload, save and delete.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmSwatMapsNote {
        Guid CompanyFarmSwatMapsNoteID { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmID { get; set; }
        string Note { get; set; }
        string Season { get; set; }

        /// <summary>
        /// Delete always takes a sourceScreen Guid. Save also has a plain form.
        /// </summary>
        void Delete(bool AddRevision, Guid sourceScreen);

        void Delete(Guid sourceScreen);

        bool Load(Guid CompanyFarmSwatMapsNoteIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();

        void Save(Guid sourceScreen);
    }
}
