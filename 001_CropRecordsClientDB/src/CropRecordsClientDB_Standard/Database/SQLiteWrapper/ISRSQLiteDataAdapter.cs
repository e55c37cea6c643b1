/*
 * Contract for filling a DataTable from a query and returning the adapter's row count.
 */
using System.Data;

namespace CropRecordsClientDB_Standard.Database.SQLiteWrapper
{
    public interface ISRSQLiteDataAdapter
    {
        int Fill(DataTable dataTable);
    }
}
