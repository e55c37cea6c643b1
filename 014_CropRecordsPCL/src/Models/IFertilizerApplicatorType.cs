/*
 * Applicator type lookup entry with an obsolete flag; Save and Delete return nothing and no Load
 * is declared.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFertilizerApplicatorType
    {
        string ApplicatorType { get; set; }
        Guid FertilizerApplicatorTypeID { get; set; }
        bool Obsolete { get; set; }
        void Delete();

        void Delete(bool AddRevision);
        Guid RowID();
        void Save();
    }
}
