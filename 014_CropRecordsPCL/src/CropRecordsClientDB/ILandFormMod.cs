/*
 * Contract for a stored LandFormMod record: descriptive fields and a CompanyID, an optional JSON
 * payload tagged with a version string, an obsolete flag, and Save, Reload and Delete calls, one
 * Delete taking an AddRevision flag.
 */
using System;

namespace CropRecordsClientDB
{
    public interface ILandFormMod
    {
        string? Category { get; set; }
        Guid CompanyID { get; set; }
        string Description { get; set; }
        string? JsonData { get; set; }
        string JsonVersion { get; set; }
        Guid LandFormModID { get; set; }
        bool Obsolete { get; set; }
        string? Region { get; set; }
        void Delete();
        void Delete(bool AddRevision);
        bool Reload();
        Guid RowID();
        void Save();
    }
}
