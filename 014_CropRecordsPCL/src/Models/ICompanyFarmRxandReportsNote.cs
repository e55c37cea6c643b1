/*
 * An Rx and reports note for one company, farm and season, with load, reload, save and delete.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmRxandReportsNote {
        Guid CompanyFarmRxandReportsNoteID { get; set; }
        Guid CompanyID { get; set; }
        Guid FarmID { get; set; }
        string Note { get; set; }
        string Season { get; set; }

        /// <summary>
        /// Note: For Desktop Client only
        /// </summary>
        void Delete(
            bool AddRevision,
            Guid sourceScreen);

        /// <summary>
        /// Note: For Desktop Client only
        /// </summary>
        void Delete(
            Guid sourceScreen);

        /// <summary>
        /// Loads the note by its own ID. Reload then refreshes the already loaded instance.
        /// </summary>
        bool Load(Guid CompanyFarmRxandReportsNoteIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();

        /// <summary>
        /// Save comes in a plain form and a form taking sourceScreen, whereas both Delete overloads
        /// above require sourceScreen.
        /// </summary>
        void Save(Guid sourceScreen);
    }
}
