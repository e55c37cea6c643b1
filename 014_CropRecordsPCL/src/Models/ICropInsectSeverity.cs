/*
 * Declares a severity level under a CropInsectID, with an Obsolete flag and a display order.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface ICropInsectSeverity
    {
        System.Guid CropInsectID { get; set; }
        System.Guid CropInsectSeverityID { get; set; }
        System.Boolean Obsolete { get; set; }
        System.String Severity { get; set; }
        /// <summary>
        /// SortOrder is Int64. Every call here returns a Boolean except RowID, which returns the
        /// Guid.
        /// </summary>
        System.Int64 SortOrder { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropInsectSeverityIDToLoad);
        System.Boolean Reload();
        System.Guid RowID();
        System.Boolean Save();
    }
}
