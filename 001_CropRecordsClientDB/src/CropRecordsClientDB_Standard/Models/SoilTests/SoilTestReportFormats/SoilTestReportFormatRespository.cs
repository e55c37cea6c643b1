/*
 * Loads a contact's soil test report formats from the user's SQLite database in two phases. Under
 * the process-wide DatabaseLocker lock, it reads only the ids of rows that are not deleted and
 * belong to the contact, ordered by description. After the lock is released, it builds one
 * SoilTestReportFormat from the user database info and each id. The returned list keeps the
 * description order of the query.
 */
using System;
using System.Collections.Generic;
using CropRecordsPCL;
using CropRecordsPCL.FileSync;
using CropRecordsPCL.Models;
using CropRecordsClientDB;
using Newtonsoft.Json;
using System.Data;
using System.Data.SQLite;



namespace CropRecordsClientDB_Standard.Models.SoilTests.SoilTestReportFormats
{
    [SRDISingletonAsInterfaces()]
    public class SoilTestReportFormatRespository : ISoilTestReportFormatsRepository
    {
        public SoilTestReportFormatRespository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }
        private CRDataContext _dataContext;


        
        public List<ISoilTestReportFormat> GetSoilTestFormats(IContact contact)
        {
            var retval = new List<ISoilTestReportFormat>();
            var toGetData = new List<Guid>();
            // Only the id query runs under the lock. The SoilTestReportFormat constructors, which
            // receive the database info, run after the lock has been released.
            lock (typeof(DatabaseLocker))         
            {          
                   string sql = "SELECT soiltestreportformatid FROM soiltestreportformats where deleted=0 AND contactid=@contactid order by description";

                   using (System.Data.SQLite.SQLiteConnection con = new System.Data.SQLite.SQLiteConnection(_dataContext.UserDBInfo.ConnectionString))
                   {
                       con.Open();


                       using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(sql, con))
                       {
                        command.Parameters.AddWithValue("@contactid", contact.ContactID);
                        using (var adapter = new Database.SQLiteWrapper.SRSQLiteDataAdapter(command))
                           {
                               var dt = new DataTable("soiltestreportformats");
                               adapter.Fill(dt);
                               // With no matching rows, toGetData stays empty and the method
                               // returns an empty list, not null.
                               if (dt != null && dt.Rows.Count > 0)
                               {
                                   foreach (DataRow dr in dt.Rows)
                                   {
                                       // The direct cast requires the column to come back as a
                                       // Guid; any other stored type throws InvalidCastException
                                       // out of the method.
                                       var id = (Guid)dr["soiltestreportformatid"];
                                       toGetData.Add(id);
                                   }
                               }
                           }
                       }
                
                   con.Close();
               }
               
           }
            

            foreach (var id in toGetData)
                {
                retval.Add(new SoilTestReportFormat(_dataContext.UserDBInfo, id));
                }
            return retval;
        }


    }
}
