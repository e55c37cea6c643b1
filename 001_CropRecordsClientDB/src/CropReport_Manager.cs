using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Extension helpers for a crop report that read the local database named by the report's
    /// DBInfo.
    /// </summary>
    public static class CropReport_Manager
    {
        /// <summary>
        /// The live (not deleted) fields of this report, ordered by field name in natural numeric
        /// order; report fields whose field row is gone are left out.
        /// </summary>
        public static List<CropReportField> CropReportFields(this CropReport cropReport)
        {
            List<CropReportField> Result = new List<CropReportField>();

            string SqlSelect = "SELECT cropreportfields.cropreportfieldid, fields.fieldname FROM cropreportfields INNER JOIN fields on cropreportfields.fieldid = fields.fieldid WHERE (cropreportfields.deleted=0) and (cropreportfields.cropreportid=@cropreportid);";
            using (SQLiteConnection conn = new SQLiteConnection(cropReport.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(SqlSelect, conn))
                {
                    cmd.Parameters.AddWithValue("@cropreportid", cropReport.CropReportID);
                    using (DataTable dt = new DataTable())
                    {
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(cmd, cropReport.TimingLogger))
                        {
                            da.Fill(dt);
                            using (DataTable dt2 = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(dt, "fieldname"))
                            {
                                foreach (DataRow dr in dt2.Rows)
                                {
                                    Result.Add(new CropReportField(cropReport.DBInfo, (Guid)dr["cropreportfieldid"]));
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }

            return Result;
        }

        /// <summary>
        /// Fields planted in the farm's most recent crop year that are not yet on this report.
        /// </summary>
        public static List<Field> FieldsAvailable(this CropReport cropReport)
        {
            List<Field> Result = new List<Field>();

            List<Guid> listOfFieldIDs = new List<Guid>();
            foreach (CropReportField cropReportField in cropReport.CropReportFields())
            {
                if (!listOfFieldIDs.Contains(cropReportField.FieldID))
                {
                    listOfFieldIDs.Add(cropReportField.FieldID);
                }
            }

            Farm_Desktop farm = cropReport.Farm;
            int cropyear = Farm_Manager.MostRecentCropYear(farm);

            foreach (Field field in Farm_Manager.FieldsPlanted(farm, cropyear, true))
            {
                if (!listOfFieldIDs.Contains(field.FieldID))
                {
                    Result.Add(field);
                }
            }

            return Result;
        }

        /// <summary>
        /// Write access follows the report's farm.
        /// </summary>
        public static bool UserHasWriteAccess(this CropReport cropReport, Contact contact)
        {
            return Farm_Manager.UserHasWriteAccess(cropReport.Farm, contact);
        }
    }
}
