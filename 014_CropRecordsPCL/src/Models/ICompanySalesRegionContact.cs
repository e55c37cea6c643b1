/*
 * Assigns a contact a responsibility within a company sales region, with load, reload, save and
 * delete.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface ICompanySalesRegionContact
    {
        Guid CompanySalesRegionContactID { get; set; }

        Guid CompanySalesRegionID { get; set; }

        Guid ContactID { get; set; }

        string Responsibility { get; set; }

        void Delete();

        /// <summary>
        /// This overload lets the caller choose whether the delete adds a revision entry.
        /// </summary>
        void Delete(bool AddRevision);

        bool Load(Guid CompanySalesRegionContactIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();
    }
}
