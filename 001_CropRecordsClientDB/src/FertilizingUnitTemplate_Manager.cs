/*
 * Reads fertilizing unit templates and their child machine controllers and fertilizer meters from
 * SQLite, skipping rows flagged deleted. Each method works in two passes: it first collects the
 * matching IDs and closes the connection, then builds one object per ID from DBInfo and that ID.
 * Any exception is swallowed, so the caller gets an empty or partly filled list and cannot tell a
 * failure from having no data. The last two methods are extension methods that take the connection
 * string and timing logger from the template passed in.
 */
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    public static class FertilizingUnitTemplate_Manager
    {
        /// <summary>
        /// Returns every template not flagged deleted, in manufacturer order.
        /// </summary>
        public static List<FertilizingUnitTemplate> FertilizingUnitTemplates(DBInfo dbinfo)
        {
            List<FertilizingUnitTemplate> FertilizingUnitTemplates = new List<FertilizingUnitTemplate>();
            List<Guid> FertilizingUnitTemplateIDs = new List<Guid>();
            try
            {

                string query = "SELECT * FROM fertilizingunittemplates WHERE (deleted = 0) ORDER BY manufacturer";
                using (SQLiteConnection con = new SQLiteConnection(dbinfo.ConnectionString))
                {
                    con.Open();

                    using (var cmd = new SQLiteCommand(query, con))
                    {
                        using (DataTable dt = new DataTable())
                        {
                            // No timing logger is passed here, unlike in the other two methods.
                            using (var da = new SRSQLiteDataAdapter(cmd, null))
                            {
                                da.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        // The ID is parsed from the column's text form. A value
                                        // that does not parse throws, and the method returns the
                                        // list still empty.
                                        Guid tmpFertilizingUnitTemplateID = new Guid(dr["fertilizingunittemplateid"].ToString());
                                        FertilizingUnitTemplateIDs.Add(tmpFertilizingUnitTemplateID);
                                    }
                                }
                            }
                        }
                    }

                    con.Close();
                }

                // Objects are built only after this connection has been closed, in the order the
                // IDs were read.
                foreach (Guid MachineID in FertilizingUnitTemplateIDs)
                {
                    FertilizingUnitTemplates.Add(new FertilizingUnitTemplate(dbinfo, MachineID));
                }
            }
            catch (Exception)
            {
            }

            return FertilizingUnitTemplates;
        }

        /// <summary>
        /// Returns the template's machine controllers that are not flagged deleted. The query has
        /// no ORDER BY, so the order is whatever SQLite returns.
        /// </summary>
        public static List<FertilizingUnitTemplateMachineController> FertilizingUnitTemplateMachineControllers(this FertilizingUnitTemplate equipment)
        {
            List<FertilizingUnitTemplateMachineController> controllers = new List<FertilizingUnitTemplateMachineController>();
            List<Guid> controllerIDs = new List<Guid>();
            try
            {
                string query = "SELECT * FROM fertilizingunittemplatemachinecontrollers WHERE ((fertilizingunittemplateid=@fertilizingunittemplateid) and (deleted=0));";
                using (SQLiteConnection con = new SQLiteConnection(equipment.DBInfo.ConnectionString))
                {
                    con.Open();

                    using (var cmd = new SQLiteCommand(query, con))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", equipment.FertilizingUnitTemplateID);
                        using (DataTable dt = new DataTable())
                        {
                            using (var da = new SRSQLiteDataAdapter(cmd, equipment.TimingLogger))
                            {
                                da.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        Guid tmpFertilizingUnitTemplateMachineControllerID = new Guid(dr["fertilizingunittemplatemachinecontrollerid"].ToString());
                                        controllerIDs.Add(tmpFertilizingUnitTemplateMachineControllerID);
                                    }
                                }
                            }
                        }
                    }

                    con.Close();
                }

                // An exception while building a controller keeps the ones already added and drops
                // the rest.
                foreach (Guid controllerID in controllerIDs)
                {
                    controllers.Add(new FertilizingUnitTemplateMachineController(equipment.DBInfo, controllerID));
                }
            }
            catch (Exception)
            {
            }

            return controllers;
        }

        /// <summary>
        /// Works like the controller lookup, but also excludes meters flagged obsolete.
        /// </summary>
        public static List<FertilizingUnitTemplateFertilizerMeter> FertilizingUnitTemplateFertilizerMeters(this FertilizingUnitTemplate equipment)
        {
            List<FertilizingUnitTemplateFertilizerMeter> fertilizermeters = new List<FertilizingUnitTemplateFertilizerMeter>();
            List<Guid> fertilizermeterIDs = new List<Guid>();
            try
            {
                string query = "SELECT * FROM fertilizingunittemplatefertilizermeters WHERE ((fertilizingunittemplateid=@fertilizingunittemplateid) and (deleted=0) and (obsolete=0));";
                using (SQLiteConnection con = new SQLiteConnection(equipment.DBInfo.ConnectionString))
                {
                    con.Open();

                    using (var cmd = new SQLiteCommand(query, con))
                    {
                        cmd.Parameters.AddWithValue("@fertilizingunittemplateid", equipment.FertilizingUnitTemplateID);
                        using (DataTable dt = new DataTable())
                        {
                            using (var da = new SRSQLiteDataAdapter(cmd, equipment.TimingLogger))
                            {
                                da.Fill(dt);
                                if ((dt != null) && (dt.Rows.Count > 0))
                                {
                                    foreach (DataRow dr in dt.Rows)
                                    {
                                        Guid tmpFertilizingUnitTemplateFertilizerMeterID = new Guid(dr["fertilizingunittemplatefertilizermeterid"].ToString());
                                        fertilizermeterIDs.Add(tmpFertilizingUnitTemplateFertilizerMeterID);
                                    }
                                }
                            }
                        }
                    }

                    con.Close();
                }

                foreach (Guid fertilizermeterID in fertilizermeterIDs)
                {
                    fertilizermeters.Add(new FertilizingUnitTemplateFertilizerMeter(equipment.DBInfo, fertilizermeterID));
                }
            }
            catch (Exception)
            {
            }

            return fertilizermeters;
        }

    }
}
