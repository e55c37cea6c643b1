/*
 * Declares one field's entry in a crop report, holding annuals, restriction, perennial and notes
 * text. It links to the report and to the field by Guid, and to the field by navigation too.
 */
using System;
using System.Data;


namespace CropRecordsPCL.Models
{
    public interface ICropReportField
    {
        System.String Annuals { get; set; }
        System.Guid CropReportFieldID { get; set; }
        System.Guid CropReportID { get; set; }
        IField IField { get; set; }
        System.Guid FieldID { get; set; }
        System.String Notes { get; set; }
        System.String RecroppingRestrictions { get; set; }
        System.String WinterAnnualsPerennials { get; set; }

        System.Boolean Delete();
        System.Boolean Delete(System.Boolean AddRevision);
        System.Boolean Load(System.Guid CropReportFieldIDToLoad);
        /// <summary>
        /// This call fills the entry from a DataRow and returns void, unlike the Boolean Guid-keyed
        /// Load.
        /// </summary>
        void LoadFromDataRow(System.Data.DataRow dr1);
        System.Boolean Reload();
        System.Guid RowID();
        System.Boolean Save();
    }
}
