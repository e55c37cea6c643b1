/*
 * A soil sampling note for one company, farm and season, also carrying a default sample type
 * string.
 */
using System;

namespace CropRecordsPCL.Models {
    public interface ICompanyFarmSoilSamplingNote {
        Guid CompanyFarmSoilSamplingNoteID { get; set; }
        Guid CompanyID { get; set; }
        string DefaultSampleType { get; set; }
        Guid FarmID { get; set; }
        string Note { get; set; }
        string Season { get; set; }

        /// <summary>
        /// Both Delete overloads need a sourceScreen Guid. Save also has a plain form.
        /// </summary>
        void Delete(bool AddRevision, Guid sourceScreen);

        void Delete(Guid sourceScreen);

        bool Load(Guid CompanyFarmSoilSamplingNoteIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();

        void Save(Guid sourceScreen);
    }
}
