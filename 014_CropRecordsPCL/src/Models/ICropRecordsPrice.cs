/*
 * Declares a described price with a unit. It loads from a DataRow or by Reload, both with Boolean
 * results, and has void Save and Delete.
 */
using System;
using System.Data;


namespace CropRecordsPCL.Models
{
    public interface ICropRecordsPrice
    {
        System.Guid CropRecordsPriceID { get; set; }
        System.String Description { get; set; }
        System.Double Price { get; set; }
        System.String PriceUnit { get; set; }

        void Delete();
        void Delete(System.Boolean AddRevision);
        System.Boolean LoadFromDataRow(System.Data.DataRow dr1);
        System.Boolean Reload();
        System.Guid RowID();
        void Save();
    }
}
