/*
 * Lists the work-order links of a spray report. GetWorkOrders queries sprayreportworkorders for
 * the report's non-deleted rows in sortorder order. It then loads each one as a
 * SprayReportWorkOrder from the user database of the injected CRDataContext.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB;

[CropRecordsPCL.SRDISingletonAsInterfaces]
public class SprayReportRepository : ISprayReportRepository
{
    private CRDataContext _dataContext;


    public SprayReportRepository(CRDataContext dataContext)
    {

        _dataContext = dataContext;
    }

    /// <summary>
    /// Returns an empty list when the report has no live rows. Each row's ID goes to the
    /// SprayReportWorkOrder constructor, which reloads the full row and takes the same lock again.
    /// C# locks are re-entrant on one thread, so this nested lock does not block, though a second
    /// connection is opened while the first is still open.
    /// </summary>
    public List<ISprayReportWorkOrder> GetWorkOrders(ISprayReport sprayReport)
    {
        var ReturnValue = new List<ISprayReportWorkOrder>();

        {
            var strSQL = "SELECT sprayreportworkorders.sprayreportworkorderid FROM sprayreportworkorders " +
                "WHERE (sprayreportworkorders.deleted=0) and (sprayreportworkorders.sprayreportid=@sprayreportid) ORDER BY sprayreportworkorders.sortorder;";
            lock (typeof(DatabaseLocker))
            {

                using (SQLiteConnection conn = new SQLiteConnection(_dataContext.UserDBInfo.ConnectionString))
                {
                    conn.Open();
                    using (SQLiteCommand cmdSQL = new SQLiteCommand(strSQL, conn))
                    {


                        cmdSQL.Parameters.AddWithValue("@sprayreportid", sprayReport.SprayReportID);


                        using (var dt = new DataTable())

                        using (var ada = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmdSQL, null))
                        {

                            ada.Fill(dt);

                            if ((dt != null) && (dt.Rows.Count > 0))
                            {
                                foreach (var row in dt.Rows)
                                {
                                    var drow = (DataRow)row;
                                    var reportWorkOrder = (Guid)drow["sprayreportworkorderid"];
                                    ReturnValue.Add(new SprayReportWorkOrder(_dataContext.UserDBInfo, reportWorkOrder));
                                }

                            }
                        }
                    }
                    conn.Close();

                }
            }
        }
        return ReturnValue;
    }
}
