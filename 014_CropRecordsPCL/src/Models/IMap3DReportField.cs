/*
 * Declares a record that ties a Map3D ID and a report ID together, holding the IMap3D itself and
 * exposing save, delete and reload.
 */
using System;

namespace CropRecordsPCL.Models
{
    public interface IMap3DReportField
    {
        System.Guid Map3DID { get; set; }
        IMap3D IMap3D { get; set; }
        System.Guid Map3DReportFieldID { get; set; }
        System.Guid Map3DReportID { get; set; }

        void Delete();
        void Delete(bool AddRevision);
        bool Reload();
        System.Guid RowID();
        void Save();
    }
}
