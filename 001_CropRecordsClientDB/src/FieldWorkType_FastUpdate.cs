/*
 * Holds one fieldworktypes row as plain values and writes it to SQLite with INSERT OR REPLACE
 * through the command that a CommandWrapperSQLite keeps in Cmd1. FastInsert2 builds that command
 * only when ReuseCommand is false; otherwise it just rebinds the values, so calls for many rows of
 * this type can share one prepared statement. For a call that passes true, Cmd1 must already hold
 * this insert from an earlier call that passed false. CompareTo orders rows by table name only, so
 * sorting a mixed list puts updates to the same table next to each other.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
namespace CropRecordsClientDB{
    public class FieldWorkType_FastUpdate:IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>{
        #region Member Variables
        
		public Guid FieldWorkTypeID=Guid.Empty;
		public string Description="";
		/// <summary>
		/// Defaults to the current UTC ticks, so a row created later gets a larger value and sorts
		/// after earlier ones.
		/// </summary>
		public long SortOrder = DateTime.UtcNow.Ticks;
		public bool Obsolete=false;
		public bool Deleted=false;
        
        #endregion
 
        #region Properties
        
        public string TableName { get; set; } = "fieldworktypes";
        /// <summary>
        /// The row's identity is its field work type id.
        /// </summary>
        public Guid UniqueRowID
        {
			get{return FieldWorkTypeID;}
		}
        
        #endregion

        #region Methods
        
        public void FastInsert2(ICommandWrapper commandWrapper,bool ReuseCommand) {
            // Throws InvalidCastException when the wrapper is not a CommandWrapperSQLite.
            CommandWrapperSQLite commandWrapperSQLite = (CommandWrapperSQLite)commandWrapper;
            System.Data.SQLite.SQLiteCommand cmd = commandWrapperSQLite.Cmd1;   
            if (!ReuseCommand) {                                            
                if (commandWrapperSQLite.Cmd1 == null) {          
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                } else {
                    // The old command is disposed before it is replaced, so only one command stays
                    // live in Cmd1.
                    commandWrapperSQLite.Cmd1.Dispose();                
                    commandWrapperSQLite.Cmd1 = commandWrapperSQLite.Connection.CreateCommand();
                }
                cmd = commandWrapperSQLite.Cmd1;                
                cmd.Parameters.Clear();                       
                string sql = "INSERT OR REPLACE INTO fieldworktypes (fieldworktypeid,description,deleted,obsolete,sortorder) VALUES (@fieldworktypeid,@description,@deleted,@obsolete,@sortorder);";
                cmd.CommandText = sql;       
                // Values are bound later by position, so the Add order below (0 to 4) must match
                // the parameter indexes used after this block.
                var param0 = cmd.CreateParameter();		    
                var param1 = cmd.CreateParameter();		    
                var param2 = cmd.CreateParameter();		    
                var param3 = cmd.CreateParameter();		    
                var param4 = cmd.CreateParameter();		    
                param0.ParameterName = "@fieldworktypeid";	    
                param1.ParameterName = "@description";	
                param2.ParameterName = "@deleted";	    
                param3.ParameterName = "@obsolete";	    
                param4.ParameterName = "@sortorder";	    
                cmd.Parameters.Add(param0);					
                cmd.Parameters.Add(param1);
                cmd.Parameters.Add(param2);					
                cmd.Parameters.Add(param3);
                cmd.Parameters.Add(param4);  
            } 
            cmd.Parameters[0].Value = FieldWorkTypeID;		    
            cmd.Parameters[1].Value = Description;		    
            // The booleans are stored as 0 or 1 integers.
            long Deleted2 = Deleted ? 1 : 0;		
            cmd.Parameters[2].Value = Deleted2;		    
            long Obsolete2 = Obsolete ? 1 : 0;		
            cmd.Parameters[3].Value = Obsolete2;		    
            cmd.Parameters[4].Value = SortOrder;  		    
            // INSERT OR REPLACE means a row that conflicts on a unique key is replaced instead of
            // making the insert fail.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Only TableName is compared, so two rows for the same table compare as equal (0), and
        /// their order is left to the sort.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2) {
            int ret = StringLogicalComparer.Compare(TableName, baserow2.TableName);
            return ret;
        }
       
        #endregion
    }
}
