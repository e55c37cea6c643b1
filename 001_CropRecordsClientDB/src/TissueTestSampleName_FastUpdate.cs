/*
 * Writes one sample name row into the SQLite table with an insert-or-replace, and can reuse a
 * prepared command across calls. Field values are held on the object. FastInsert2 binds them to
 * seven positional parameters on a command stored in the shared command wrapper, and CompareTo
 * orders such rows by table name.
 */
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public class TissueTestSampleName_FastUpdate : IBaseRow_FastUpdate
    {
        public Guid TissueTestSampleNameID = Guid.Empty;
        public Guid UniqueRowID { get { return TissueTestSampleNameID; } }
        public string SampleName = "";
        public bool Obsolete;
        public Guid FieldID = Guid.Empty;
        public Guid TissueTestFieldAreaID = Guid.Empty;
        public bool Deleted;
        /// <summary>
        /// Defaults to the creation time in ticks of 100 ns, so objects made later get larger
        /// values; two objects created 1 ms apart differ by 10,000.
        /// </summary>
        public long SortOrder = DateTime.UtcNow.Ticks;
        public string TableName { get; set; } = "tissuetestsamplenames";
        /// <summary>
        /// Passing ReuseCommand = false builds a fresh command; passing true only rebinds values. A
        /// reused Cmd1 must already hold this statement with these seven parameters in this order,
        /// because values are set by index.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast throws InvalidCastException for any other wrapper type.
            var commandwrapper = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cmd1 = commandwrapper.Cmd1;
            if (!ReuseCommand)
            {
                if (commandwrapper.Cmd1 == null)
                {
                    commandwrapper.Cmd1 = commandwrapper.Connection.CreateCommand();
                }
                else
                {
                    // The previous command, which may have been prepared for another table, is
                    // disposed before the wrapper gets a new one.
                    commandwrapper.Cmd1.Dispose();
                    commandwrapper.Cmd1 = commandwrapper.Connection.CreateCommand();
                }
                cmd1 = commandwrapper.Cmd1;
                cmd1.Parameters.Clear();
                // INSERT OR REPLACE is keyed on the primary key tissuetestsamplenameid: an
                // existing row with the same ID is replaced, so writing the same ID twice leaves
                // one row.
                string cmdstring = "INSERT OR REPLACE INTO tissuetestsamplenames (tissuetestsamplenameid,fieldid,tissuetestfieldareaid,samplename,deleted,obsolete,sortorder)" +
                    " VALUES (@tissuetestsamplenameid,@fieldid,@tissuetestfieldareaid,@samplename,@deleted,@obsolete,@sortorder);";
                cmd1.CommandText = cmdstring;
                var p1 = cmd1.CreateParameter(); var p2 = cmd1.CreateParameter();var p3 = cmd1.CreateParameter(); var p4 = cmd1.CreateParameter();
                var p5 = cmd1.CreateParameter(); var p6 = cmd1.CreateParameter(); var p7 = cmd1.CreateParameter();
                p1.ParameterName = "@tissuetestsamplenameid"; p2.ParameterName = "@fieldid"; p3.ParameterName = "@tissuetestfieldareaid";
                p4.ParameterName = "@samplename"; p5.ParameterName = "@deleted";  p6.ParameterName = "@obsolete"; p7.ParameterName = "@sortorder";
                cmd1.Parameters.Add(p1); cmd1.Parameters.Add(p2); cmd1.Parameters.Add(p3);cmd1.Parameters.Add(p4);cmd1.Parameters.Add(p5); 
                cmd1.Parameters.Add(p6); cmd1.Parameters.Add(p7);
            }
            // Indices 0 to 6 follow the order in which the parameters were added above, not the
            // column order of the table; reordering either side binds values to the wrong columns
            // without any error.
            cmd1.Parameters[0].Value = TissueTestSampleNameID; cmd1.Parameters[1].Value = FieldID; cmd1.Parameters[2].Value = TissueTestFieldAreaID;
            // Booleans are stored as INTEGER 1 or 0 to match the deleted and obsolete columns.
            cmd1.Parameters[3].Value = SampleName; cmd1.Parameters[4].Value = Deleted ? 1L : 0L;
            cmd1.Parameters[5].Value = Obsolete ? 1L : 0L;
            cmd1.Parameters[6].Value = SortOrder;
            cmd1.ExecuteNonQuery();
        }
        /// <summary>
        /// Sorting rows by table name with a logical string comparer puts rows of the same table
        /// next to each other in a batch.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
