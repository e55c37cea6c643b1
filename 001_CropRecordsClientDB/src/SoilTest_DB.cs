/*
 * Builds SQL statements for the soiltests table and a re-download request for soil tests. The
 * table methods do not touch a database: each appends statements to a list that the caller
 * supplies, so several methods can feed one list that is run later. CreateTable gives the full
 * current schema. The numbered Update methods add the columns and indexes that CreateTable already
 * includes, so they apply to a table built from an earlier schema, not to one just made by
 * CreateTable.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using CropRecordsClientDB;



namespace CropRecordsClientDB {
    public static class SoilTest_DB {


        #region Table Setup (Includes Update's to DB by Version)


        static public void CreateTable(List<string> ChangesToMake) {
            // The GUID columns are NOT NULL with no default, so every insert must supply all eight
            // ids. Most measurements are stored as Text; only percentoffield (REAL), no3_0_12ppm,
            // reportdate and importdate (integers defaulting to 0) are numeric.
            ChangesToMake.Add("CREATE TABLE soiltests(soiltestid GUID NOT NULL,deleted INTEGER DEFAULT 0,soiltestfieldareaid GUID NOT NULL,soiltestsamplenameid GUID NOT NULL,soiltestsamplenameraw Text,fieldid GUID NOT NULL,reportnumber Text,reportdate INTEGER DEFAULT 0,percentoffield REAL DEFAULT 0.0,importpath Text,importtype Text,importfilename Text,importdate INTEGER DEFAULT 0,importdescription Text,usefornyear Text,ph Text,mn Text,no3 Text,cu Text,k Text,cl Text,p Text,salinity Text,b Text,zn Text,texture Text,s Text,ompercent Text,no3_0_12ppm integer DEFAULT 0,brayp1_ppm Text,magnesium_ppm Text,calcium_ppm Text,iron_ppm Text,aluminum_ppm Text,na_ppm Text,p_saturationpercent Text,mg_percent Text,ca_percent Text,h_percent Text,na_percent Text,k_percent Text,sampledepth Text,labnumber Text,ph_buffer Text,cec Text,kpermg Text,no3subsoil Text,salinitysubsoil Text,bicarb Text,p_olsen Text,p_mk Text,s_subsoil_ppm Text,gpslocationid GUID NOT NULL,importedbyfarmcontactid GUID NOT NULL,variablerateprescriptionid GUID NOT NULL,no3_0_6 Text,no3_6_24 Text,total_n Text,vast Text,slan Text,excesslime Text,ph_subsoil Text,solvita Text,h2o_nitrate Text,h2o_ammoniacal Text,cn_ratio Text,organic_n_weon Text,inorganic_n Text,macweon Text,weoc Text,total_est_n_release Text,total_p_h3a Text,inorganic_p_h3a Text,organic_p_h3a Text,available_p2o5 Text,k_h3a Text,ca_h3a Text,ca_sat Text,fe_h3a Text,al_h3a Text,fe_and_al_factor Text,cropstage Text,zoneid Text,layerid Text,sampleid Text,testpackage Text,soiltestimportid GUID NOT NULL,result_json Text,CONSTRAINT soiltests_pkey PRIMARY KEY (soiltestid));");
            ChangesToMake.Add("CREATE INDEX soiltests_primary_key ON soiltests(soiltestid);");
            // The column order fieldid, soiltestfieldareaid lets SQLite use this index for lookups
            // by field alone or by field and area together, since it can match a leftmost prefix.
            ChangesToMake.Add("CREATE INDEX soiltests_key2_key ON soiltests(fieldid,soiltestfieldareaid);");

            //Added in version 2
            ChangesToMake.Add("CREATE INDEX soiltests_key3_key ON soiltests(fieldid,deleted,importtype,reportdate);");

            // Create Indexes
            ChangesToMake.Add("CREATE INDEX IF NOT EXISTS soiltests_prescriptionid_deleted_index ON soiltests (variablerateprescriptionid, deleted)");
        }

        /// <summary>
        /// These statements have no IF NOT EXISTS, so they can only run on a table that lacks both
        /// indexes, not one created by CreateTable.
        /// </summary>
        static public void Update1(List<string> ChangesToMake) {
            ChangesToMake.Add("CREATE INDEX soiltests_primary_key ON soiltests(soiltestid);");
            ChangesToMake.Add("CREATE INDEX soiltests_key2_key ON soiltests(fieldid,soiltestfieldareaid);");
        }

        static public void Update2(List<string> ChangesToMake) {
            ChangesToMake.Add("CREATE INDEX soiltests_key3_key ON soiltests(fieldid,deleted,importtype,reportdate);");
        }

        /// <summary>
        /// SQLite's ALTER TABLE adds one column per statement, hence one string per column. Rows
        /// that already exist get an empty string in each new text column and the shown GUID
        /// default in soiltestimportid.
        /// </summary>
        static public void Update3(List<string> ChangesToMake) {
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN no3_0_6 Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN no3_6_24 Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN total_n Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN vast Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN slan Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN excesslime Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN ph_subsoil Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN solvita Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN h2o_nitrate Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN h2o_ammoniacal Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN cn_ratio Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN organic_n_weon Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN inorganic_n Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN macweon Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN weoc Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN total_est_n_release Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN total_p_h3a Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN inorganic_p_h3a Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN organic_p_h3a Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN available_p2o5 Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN k_h3a Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN ca_h3a Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN ca_sat Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN fe_h3a Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN al_h3a Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN fe_and_al_factor Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN cropstage Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN zoneid Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN layerid Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN sampleid Text default ''");
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN testpackage Text default ''");
            // Unlike CreateTable, this column is added without NOT NULL and with a default, which
            // ALTER TABLE ADD COLUMN needs in order to fill rows that already exist.
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN soiltestimportid GUID default '00000000-0000-0000-0000-000000000000'");
        }

        static public void Update4(List<string> ChangesToMake) {
            // Existing rows get an empty string rather than NULL in result_json.
            ChangesToMake.Add("ALTER TABLE soiltests ADD COLUMN result_json Text default ''");
        }

        /// <summary>
        /// Repeats CreateTable's last statement; IF NOT EXISTS lets it run on a table that already
        /// has the index.
        /// </summary>
        static public void Update5(List<string> ChangesToMake) {
            ChangesToMake.Add("CREATE INDEX IF NOT EXISTS soiltests_prescriptionid_deleted_index ON soiltests (variablerateprescriptionid, deleted)");
        }
        #endregion


        /// <summary>
        /// Fetches no data itself: it saves a TableDataRequest in the login database, tagged with
        /// this client device, the object type "soiltest", the caller's queueSeq and Errors set to
        /// false.
        /// </summary>
        public static void ReDownloadData(ClientDeviceUser clientDeviceUser, string queueSeq) {
            var tdr = new TableDataRequest(clientDeviceUser.LoginDBInfo) { ClientDeviceID = clientDeviceUser.ClientDeviceID, ObjectType = "soiltest", QueueSeq = queueSeq, Errors = false };
            tdr.Save();
        }
    }
}
