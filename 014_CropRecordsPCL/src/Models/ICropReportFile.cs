/*
 * Declares a link between a crop report and a file reference, with Guid-keyed Load and Boolean
 * persistence calls.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropReportFile
    {
        System.Guid CropReportFileID { get; set; }
        System.Guid CropReportID { get; set; }
        System.Guid FileReferenceID { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropReportFileIDToLoad);
        System.Guid RowID();
        System.Boolean Save();
    }
}
