/*
 * Declares a severity level under a CropDiseaseID with its own SortOrder and Obsolete flag.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropDiseaseSeverity
    {
        Guid CropDiseaseID { get; set; }
        Guid CropDiseaseSeverityID { get; set; }
        Boolean Obsolete { get; set; }
        string Severity { get; set; }
        long SortOrder { get; set; }

        Boolean Delete();
        Boolean Delete(Boolean AddRevision);
        Boolean Load(Guid CropDiseaseSeverityIDToLoad);
        /// <summary>
        /// Reload returns void here, so unlike Load it reports no outcome.
        /// </summary>
        void Reload();
        Guid RowID();
        Boolean Save();
    }
}
