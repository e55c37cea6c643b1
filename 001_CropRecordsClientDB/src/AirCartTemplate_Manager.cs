/*
 * Static queries over the aircarttemplates table and two of its child tables. Each method first
 * collects the matching IDs on its own connection and closes it. It then builds one object per ID
 * through a constructor that takes DBInfo and the ID, so listing n templates costs one query plus
 * the n per-row loads done by the AirCartTemplate constructor. Rows flagged deleted are always
 * excluded; obsolete rows are excluded unless includeObsolete is true.
 */
using System;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Sync;
using System.Collections.Generic;
using CropRecordsClientDB;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using System.Runtime.CompilerServices;

namespace CropRecordsClientDB
{
    public static class AirCartTemplate_Manager
    {
        /// <summary>
        /// The SQL ORDER BY manufacturer is overridden by the Sort at the end, which orders by
        /// manufacturer and then model. Unlike the child lookups, this method catches nothing, so
        /// failures reach the caller.
        /// </summary>
        public static List<AirCartTemplate> AirCartTemplates(DBInfo dbinfo, bool includeObsolete)
        {
            List<AirCartTemplate> aircarttemplates = new List<AirCartTemplate>();
            string query = "";
            if (includeObsolete == false)
            {
                query = "SELECT * FROM aircarttemplates WHERE (deleted = 0) and obsolete=0 ORDER BY manufacturer";
            }
            else
            {
                query = "SELECT * FROM aircarttemplates WHERE (deleted = 0) ORDER BY manufacturer";
            }

            List<Guid> aircarttemplateguids = new List<Guid>();
            using (SQLiteConnection connection = new SQLiteConnection(dbinfo.ConnectionString))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(query, connection))
                {
                    using (DataTable tbl = new DataTable())
                    {
                        // A null timing logger is passed here, while the child lookups below pass
                        // the template's TimingLogger.
                        using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, null))
                        {
                            da.Fill(tbl);

                            if (tbl != null)
                            {
                                if (tbl.Rows.Count > 0)
                                {
                                    foreach (DataRow row in tbl.Rows)
                                    {
                                        Guid aircarttemplateguid = (Guid)row["aircarttemplateid"];
                                        aircarttemplateguids.Add(aircarttemplateguid);
                                    }
                                }
                            }
                        }
                    }//using
                }//using
                connection.Close();
            }
            // Objects are built only after the connection is closed. Each AirCartTemplate
            // constructor opens its own connection under the DatabaseLocker lock, which this
            // listing query does not take.
            foreach (Guid guid in aircarttemplateguids)
            {
                aircarttemplates.Add(new AirCartTemplate(dbinfo, guid));
            }

            // For example, (Beta, X), (Acme, Z) and (Acme, A) come out as (Acme, A), (Acme, Z),
            // (Beta, X).
            aircarttemplates.Sort();
            return aircarttemplates;
        }

        /// <summary>
        /// Extension method returning the machine-controller rows linked to this template's ID. Any
        /// exception during the query is swallowed, so the caller gets whatever IDs were read
        /// before the failure, possibly none, with no sign of the error.
        /// </summary>
        public static List<AirCartTemplateMachineController> AirCartTemplateMachineControllers(this AirCartTemplate equipment, bool includeObsolete)
        {
            List<AirCartTemplateMachineController> retlist = new List<AirCartTemplateMachineController>();
            List<Guid> ids = new List<Guid>();
            try
            {
                string selectquery = "";
                if (includeObsolete == false)
                {
                    selectquery = "SELECT * FROM aircarttemplatemachinecontrollers WHERE ((aircarttemplateid=@aircarttemplateid) and (deleted=0) and obsolete=0);";
                }
                else
                {
                    selectquery = "SELECT * FROM aircarttemplatemachinecontrollers WHERE ((aircarttemplateid=@aircarttemplateid) and (deleted=0));";
                }

                using (SQLiteConnection connection = new SQLiteConnection(equipment.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(selectquery, connection))
                    {
                        command.Parameters.AddWithValue("@aircarttemplateid", equipment.AirCartTemplateID);

                        using (DataTable tbl = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, equipment.TimingLogger))
                            {
                                da.Fill(tbl);
                                if (tbl != null)
                                {
                                    if (tbl.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in tbl.Rows)
                                        {
                                            // The ID is parsed from the value's string form rather
                                            // than cast, so a Guid value and a text value both
                                            // work. An unparsable value throws FormatException,
                                            // which the empty catch swallows.
                                            Guid ret = new Guid(row["aircarttemplatemachinecontrollerid"].ToString());
                                            ids.Add(ret);
                                        }
                                    }
                                }
                            }
                        }//using
                    }//using
                    connection.Close();
                }
            }
            catch (Exception)
            {

            }
            // The child objects are constructed outside the try, so exceptions from their
            // constructors reach the caller.
            foreach (Guid id in ids)
            {
                retlist.Add(new AirCartTemplateMachineController(equipment.DBInfo, id));
            }
            return retlist;
        }

        /// <summary>
        /// Same pattern as AirCartTemplateMachineControllers, run against the tank-configuration
        /// table and its own ID column.
        /// </summary>
        public static List<AirCartTemplateTankConfiguration> AirCartTemplateTankConfigurations(this AirCartTemplate equipment, bool includeObsolete)
        {
            List<AirCartTemplateTankConfiguration> retlist = new List<AirCartTemplateTankConfiguration>();
            List<Guid> ids = new List<Guid>();
            try
            {
                string selectquery = "";
                if (includeObsolete == false)
                {
                    selectquery = "SELECT * FROM aircarttemplatetankconfigurations WHERE ((aircarttemplateid=@aircarttemplateid) and (deleted=0) and obsolete=0);";
                }
                else
                {
                    selectquery = "SELECT * FROM aircarttemplatetankconfigurations WHERE ((aircarttemplateid=@aircarttemplateid) and (deleted=0));";
                }

                using (SQLiteConnection connection = new SQLiteConnection(equipment.DBInfo.ConnectionString))
                {
                    connection.Open();
                    using (SQLiteCommand command = new SQLiteCommand(selectquery, connection))
                    {
                        command.Parameters.AddWithValue("@aircarttemplateid", equipment.AirCartTemplateID);

                        using (DataTable tbl = new DataTable())
                        {
                            using (SRSQLiteDataAdapter da = new SRSQLiteDataAdapter(command, equipment.TimingLogger))
                            {
                                da.Fill(tbl);
                                if (tbl != null)
                                {
                                    if (tbl.Rows.Count > 0)
                                    {
                                        foreach (DataRow row in tbl.Rows)
                                        {
                                            Guid ret = new Guid(row["aircarttemplatetankconfigurationid"].ToString());
                                            ids.Add(ret);
                                        }
                                    }
                                }
                            }
                        }//using
                    }//using
                    connection.Close();
                }
            }
            catch (Exception)
            {

            }
            foreach (Guid id in ids)
            {
                retlist.Add(new AirCartTemplateTankConfiguration(equipment.DBInfo, id));
            }
            return retlist;
        }
    }
}
