/*
 * A mapping note for one company, farm and season, with load, reload, save and delete.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmMappingNote {
        Guid CompanyFarmMappingNoteID { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmID { get; set; }
        string Note { get; set; }
        string Season { get; set; }

        /// <summary>
        /// Both Delete overloads take a sourceScreen Guid. This one also chooses whether to add a
        /// revision.
        /// </summary>
        void Delete(bool AddRevision, Guid sourceScreen);

        void Delete(Guid sourceScreen);

        bool Load(Guid CompanyFarmMappingNoteIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();

        void Save(Guid sourceScreen);
    }
}
