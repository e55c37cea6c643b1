/*
 * Lists the fertilizer applicator types stored in the database as loaded objects. It reads the
 * matching IDs in one query and closes that connection. It then builds each object through the ID
 * constructor, which loads its own row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using SQLiteWrapper = CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class FertilizerApplicatorType_Manager
    {
        /// <summary>
        /// Rows whose deleted column isn't 0 are always left out; includeObsolete false also drops
        /// rows whose obsolete column isn't 0. Any exception is caught and the list built so far is
        /// returned, which is empty if the failure happened during the query.
        /// </summary>
        static public List<FertilizerApplicatorType> FertilizerApplicatorTypes(DBInfo dbinfo, bool includeObsolete)
        {
            List<FertilizerApplicatorType> retVal = new List<FertilizerApplicatorType>();
            List<Guid> retValGuids = new List<Guid>();

            try
            {
                string SQL = "";
                if (includeObsolete == false)
                {
                    SQL = "SELECT * FROM fertilizerapplicatortypes WHERE (deleted = 0) and obsolete=0";
                }
                else
                {
                    SQL = "SELECT * FROM fertilizerapplicatortypes WHERE (deleted = 0)";
                }

                using (SQLiteConnection se = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    se.Open();
                    using (SQLiteCommand sc = new SQLiteCommand(SQL, se))
                    {
                        using (DataTable dt = new DataTable())
                        {
                            // Passes no timing logger, unlike the object's own load and save
                            // methods.
                            using (var da = new SQLiteWrapper.SRSQLiteDataAdapter(sc, null))
                            {
                                da.Fill(dt);
                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The ID is read as text and parsed; a value that isn't a
                                        // GUID throws, and the catch below ends the method.
                                        Guid fertilizerapplicatortypeid = new Guid(dr["fertilizerapplicatortypeid"].ToString());
                                        retValGuids.Add(fertilizerapplicatortypeid);
                                    }
                                }
                            }
                        }
                    }

                    se.Close();
                }

                // Objects are built only after the query connection is closed, so each Load opens
                // its own connection under DatabaseLocker.
                foreach (Guid fag in retValGuids)
                {
                    retVal.Add(new FertilizerApplicatorType(dbinfo, fag));
                }
                
            }
            catch (Exception)
            {
            }

            return retVal;
        }
    }
}
