/*
 * Ties a file reference to a field as a map, with a creation date and notes. IField and
 * IFileReference are get-only references beside their settable ID keys.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IFieldMap
    {
        DateTime DateCreated { get; set; }
        IField IField { get; }
        Guid FieldID { get; set; }
        Guid FieldMapID { get; set; }
        IFileReference IFileReference { get; }
        Guid FileReferenceID { get; set; }
        string Notes { get; set; }

        bool Delete();

        bool Delete(bool AddRevision);

        bool Load(Guid FieldMapIDToLoad);

        Guid RowID();

        bool Save();
    }
}
