/*
 * Extension method that finds the live detail row linking a field to one company farm Rx
 * operation. It opens its own connection from the field's DBInfo, fills a DataTable through
 * SRSQLiteDataAdapter with the field's TimingLogger, and loads the first row into a new
 * CompanyFarmRxOperationFieldDetail.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsCore;
using CropRecordsPCL.Models;
using System;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class CompanyFarmRxOperationFieldDetail_Manager
    {
        public static CompanyFarmRxOperationFieldDetail GetCompanyFarmRxOperationFieldDetail(this global::CropRecordsClientDB.Field field, ICompany company, Guid companyFarmRxOperationID)
        {
            CompanyFarmRxOperationFieldDetail cf = null;
            // Deleted rows are excluded; with no ORDER BY, if several rows match, the one used is
            // whichever SQLite returns first.
            const string SQL = "SELECT * FROM companyfarmrxoperationfielddetails WHERE (deleted = 0) and companyfarmrxoperationid=@companyfarmrxoperationid and fieldid=@fieldid ";
            using (SQLiteConnection conn = new SQLiteConnection(field.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(SQL, conn))
                {
                    cmd.Parameters.AddWithValue("@companyfarmrxoperationid", companyFarmRxOperationID);
                    cmd.Parameters.AddWithValue("@fieldid", field.FieldID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, field.TimingLogger))
                        {
                            da.Fill(dt);

                            // Only row 0 is read; any further matches are ignored.
                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                DataRow dr = dt.Rows[0];

                                CompanyFarmRxOperationFieldDetail cff = new CompanyFarmRxOperationFieldDetail(field.DBInfo);
                                cff.LoadFromDataRow(dr);
                                cf = cff;
                            }
                        }
                    }
                }
                conn.Close();
            }
            // Null when no non-deleted row matches both the operation id and the field id.
            return cf;

        }
    }
}
