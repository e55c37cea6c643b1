/*
 * Lists the prescription groups that belong to one variable rate map report. It queries the local
 * SQLite database named by the data context's user DBInfo, filters on report ID and the deleted
 * flag, and builds a VariableRateMapReportPrescriptionGroup from each matching group ID.
 */
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    /// <summary>
    /// The data context is supplied through the constructor and kept for the repository's lifetime;
    /// each query opens its own connection from the context's current UserDBInfo.
    /// </summary>
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public class VariableRateMapReportPrescriptionGroupRepository : IVariableRateMapReportPrescriptionGroupRepository
    {
        private readonly CRDataContext _crDataContext;

        public VariableRateMapReportPrescriptionGroupRepository(CRDataContext crDataContext)
        {
            _crDataContext = crDataContext;
        }


        public async Task<IEnumerable<IVariableRateMapReportPrescriptionGroupProperties>> GetForMapReport(Guid variableRateMapReportId, bool deleted = false, CancellationToken? cancellationToken = null)
        {
            DBInfo dbi = _crDataContext.UserDBInfo;
            var items = new List<IVariableRateMapReportPrescriptionGroupProperties>();

            // An empty report ID returns the empty list without opening a connection.
            if (variableRateMapReportId.Equals(Guid.Empty)) { return items; }

            var queryString = "SELECT * FROM variableratemapreportprescriptiongroups WHERE variableratemapreportid=@variableratemapreportid and deleted=@deleted";

            await using var connection = new SQLiteConnection(dbi.ConnectionString);
            connection.Open();
            await using var cmd = new SQLiteCommand(queryString, connection);
            cmd.Parameters.AddWithValue("@variableratemapreportid", variableRateMapReportId);
            // With the default deleted=false, only live groups are returned; passing true returns
            // only soft-deleted ones.
            cmd.Parameters.AddWithValue("@deleted", deleted);

            using var oData = new DataTable();

            using var da = new SQLiteDataAdapter(cmd);

            da.Fill(oData);

            foreach (DataRow row in oData.Rows)
            {
                // Only the ID column is read from each row; the object is then constructed from
                // the DBInfo and that ID.
                Guid variableRateMapReportPrescriptionGroupId = (Guid)row["variableratemapreportprescriptiongroupid"];
                var variableRateMapReportPrescriptionGroup = new VariableRateMapReportPrescriptionGroup(dbi, variableRateMapReportPrescriptionGroupId);
                items.Add(variableRateMapReportPrescriptionGroup);
            }

            connection.Close();
            return items;
        }
    }
}
