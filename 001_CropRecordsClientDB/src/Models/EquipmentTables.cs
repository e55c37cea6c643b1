/*
 * Builds SQL schema text for equipment tables in three groups: air carts, air drills and
 * fertilizer applicators. Each static class owns one table, with a CreateTable that appends a
 * CREATE TABLE statement to the caller's list, an empty InitializeData, and for some tables
 * UpdateN methods that append ALTER, UPDATE or DROP statements. Nothing runs here; the caller
 * executes the collected strings in list order. Templates, lookups and concrete machines refer to
 * each other through GUID columns such as aircarttemplateid and equipmentid, but no foreign key
 * constraints are declared, so those links hold only as far as the code writing rows keeps them.
 * Every table here has a single-GUID primary key and a deleted flag defaulting to 0.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB.Models
{
    #region AIR CARTS
    /// <summary>
    /// Holds machine controllers attached to a specific air cart, each also naming a template
    /// controller row through aircarttemplatemachinecontrollerid.
    /// </summary>
    public static class AirCartMachineControllers_DB
    {
        /// <summary>
        /// Like every CreateTable here, this only appends one statement to the list. It has no IF
        /// NOT EXISTS, so running it where the table already exists fails.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE aircartmachinecontrollers" +
                "(" +
                "aircartmachinecontrollerid GUID NOT NULL" +
                ",aircartid GUID NOT NULL" +
                ",machinecontrollertypeid GUID NOT NULL" +
                ",sortorder INTEGER DEFAULT 0" +
                ",description text" +
                ",aircarttemplatemachinecontrollerid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",CONSTRAINT aircartmachinecontroller_pkey PRIMARY KEY (aircartmachinecontrollerid)" +
                ");");
        }

        /// <summary>
        /// InitializeData is empty here and in every other class in this file, so no seed rows are
        /// written and dbinfo goes unused.
        /// </summary>
        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// Describes up to five tanks per air cart configuration using parallel tank1 to tank5 columns
    /// for size, operation, product, percent, placement and rate. A cart with fewer tanks leaves
    /// the extra columns at their defaults or null.
    /// </summary>
    public static class AirCartTankConfigurations_DB
    {
        /// <summary>
        /// All five sizes share the one tanksizeunits column, so every size in a row is in the same
        /// unit.
        /// </summary>
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE aircarttankconfigurations" +
                "(" +
                "aircarttankconfigurationid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",aircartid GUID NOT NULL" +
                ",aircarttemplatetankconfigurationid GUID NOT NULL" +
                ",description text" +
                ",tank1size Double DEFAULT 0" +
                ",tank2size Double DEFAULT 0" +
                ",tank3size Double DEFAULT 0" +
                ",tank4size Double DEFAULT 0" +
                ",tank5size Double DEFAULT 0" +
                ",tanksizeunits text" +
                ",configurationtype text" +
                ",tank1operation text" +
                ",tank2operation text" +
                ",tank3operation text" +
                ",tank4operation text" +
                ",tank5operation text" +
                ",tank1product text" +
                ",tank2product text" +
                ",tank3product text" +
                ",tank4product text" +
                ",tank5product text" +
                ",tank1pct Double DEFAULT 0" +
                ",tank2pct Double DEFAULT 0" +
                ",tank3pct Double DEFAULT 0" +
                ",tank4pct Double DEFAULT 0" +
                ",tank5pct Double DEFAULT 0" +
                ",tank1fertplacement text" + 
                ",tank2fertplacement text" +
                ",tank3fertplacement text" +
                ",tank4fertplacement text" +
                ",tank5fertplacement text" +
                ",tank1rate Double DEFAULT 0" +
                ",tank2rate Double DEFAULT 0" +
                ",tank3rate Double DEFAULT 0" +
                ",tank4rate Double DEFAULT 0" +
                ",tank5rate Double DEFAULT 0" +
                ",aircartmachinecontrollerid GUID NOT NULL" +
                ",CONSTRAINT aircarttankconfiguration_pkey PRIMARY KEY (aircarttankconfigurationid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
        /// <summary>
        /// Unlike CreateTable, this adds the column as plain GUID with no NOT NULL and no default,
        /// so rows that existed before this update hold null in aircartmachinecontrollerid.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE aircarttankconfigurations ADD COLUMN aircartmachinecontrollerid GUID");
        }
        /// <summary>
        /// The five rate columns are added with DEFAULT 0, and then every row is set to 0 again.
        /// The UPDATE has no WHERE clause, so it rewrites all rows.
        /// </summary>
        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE aircarttankconfigurations ADD COLUMN tank1rate Double DEFAULT 0");
            ChangesToMake.Add("ALTER TABLE aircarttankconfigurations ADD COLUMN tank2rate Double DEFAULT 0");
            ChangesToMake.Add("ALTER TABLE aircarttankconfigurations ADD COLUMN tank3rate Double DEFAULT 0");
            ChangesToMake.Add("ALTER TABLE aircarttankconfigurations ADD COLUMN tank4rate Double DEFAULT 0");
            ChangesToMake.Add("ALTER TABLE aircarttankconfigurations ADD COLUMN tank5rate Double DEFAULT 0");
            ChangesToMake.Add("UPDATE aircarttankconfigurations SET tank1rate=0, tank2rate=0, tank3rate=0, tank4rate=0, tank5rate=0");
        }
    }

    /// <summary>
    /// Template-level counterpart of aircartmachinecontrollers, listing controller types per
    /// aircarttemplateid with a sortorder column.
    /// </summary>
    public static class AirCartTemplateMachineController_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE aircarttemplatemachinecontrollers" +
                "(" +
                "aircarttemplatemachinecontrollerid GUID NOT NULL" +
                ",aircarttemplateid GUID NOT NULL" +
                ",machinecontrollertypeid GUID NOT NULL" +
                ",sortorder INTEGER DEFAULT 0" +
                ",description text" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",CONSTRAINT aircarttemplatemachinecontroller_pkey PRIMARY KEY (aircarttemplatemachinecontrollerid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// The template-level tank configuration holds only the five tank sizes and their unit.
    /// Operation, product, percent, placement and rate columns exist only on the per-cart table.
    /// </summary>
    public static class AirCartTemplateTankConfiguration_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE aircarttemplatetankconfigurations" +
                "(" +
                "aircarttemplatetankconfigurationid GUID NOT NULL" +
                ",aircarttemplateid GUID NOT NULL" +
                ",tank1size Double DEFAULT 0" +
                ",tank2size Double DEFAULT 0" +
                ",tank3size Double DEFAULT 0" +
                ",tank4size Double DEFAULT 0" +
                ",tank5size Double DEFAULT 0" +
                ",description text" +
                ",tanksizeunits text" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",CONSTRAINT aircarttemplatetankconfiguration_pkey PRIMARY KEY (aircarttemplatetankconfigurationid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// A catalogue entry for an air cart model, identified by manufacturer and model text and
    /// linked to one machine controller type.
    /// </summary>
    public static class AirCartTemplate_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE aircarttemplates" +
                "(" +
                "aircarttemplateid GUID NOT NULL" +
                ",manufacturer text" +
                ",model text" +
                ",machinecontrollertypeid GUID NOT NULL" +
                ",description text" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",CONSTRAINT aircarttemplate_pkey PRIMARY KEY (aircarttemplateid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// A concrete air cart, tied to a template by aircarttemplateid and to a general equipment
    /// record by equipmentid. Manufacturer and model are stored on this row as well as on the
    /// template.
    /// </summary>
    public static class AirCarts_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE aircarts" +
                "(" +
                "aircartid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",manufacturer text" +
                ",model text" +
                ",machinecontrollertypeid GUID NOT NULL" +
                ",description text" +
                ",aircarttemplateid GUID NOT NULL" +
                ",equipmentid GUID NOT NULL" +
                ",fileprefix text" +
                ",CONSTRAINT aircart_pkey PRIMARY KEY (aircartid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    #endregion AIR CARTS
    #region AIR DRILLS

    /// <summary>
    /// One configuration of an air drill. Opener type, width unit, fertilizer placement and packer
    /// are stored as text, not as ids of the lookup tables below.
    /// </summary>
    public static class AirDrillConfig_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE airdrillconfigs" +
                "(" +
                "airdrillconfigid GUID NOT NULL" +
                ",airdrillid GUID NOT NULL" +
                ",openertype text" +
                ",openerwidth Double DEFAULT 0" +
                ",openerwidthunit text" +
                ",fertplacement text" +
                ",description text" +
                ",packer text" +
                ",deleted INTEGER DEFAULT 0" +
                ",CONSTRAINT airdrillconfig_pkey PRIMARY KEY (airdrillconfigid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// Lookup list of fertilizer placement options, with obsolete and sortorder columns alongside
    /// the deleted flag.
    /// </summary>
    public static class AirDrillFertPlacement_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE airdrillfertplacements" +
                "(" +
                "airdrillfertplacementid GUID NOT NULL" +
                ",fertplacement text" +
                ",sortorder INTEGER DEFAULT 0" +
                ",description text" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",CONSTRAINT airdrillfertplacement_pkey PRIMARY KEY (airdrillfertplacementid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// Lookup list of opener types, shaped like the placement list but without a description
    /// column.
    /// </summary>
    public static class AirDrillOpenerType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE airdrillopenertypes" +
                "(" +
                "airdrillopenertypeid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",openertype Text" +
                ",sortorder INTEGER DEFAULT 0" +
                ",CONSTRAINT airdrillopenertype_pkey PRIMARY KEY (airdrillopenertypeid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// Opener widths are stored as a number plus a separate unit text, so the same width in two
    /// units is two separate rows.
    /// </summary>
    public static class AirDrillOpenerWidth_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE airdrillopenerwidths" +
                "(" +
                "airdrillopenerwidthid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",openerwidth Double DEFAULT 0" +
                ",openerwidthunit text" +
                ",sortorder INTEGER DEFAULT 0" +
                ",CONSTRAINT airdrillopenerwidth_pkey PRIMARY KEY (airdrillopenerwidthid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// Lookup list of packer types, with description and sortorder.
    /// </summary>
    public static class AirDrillPackerType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE airdrillpackertypes" +
                "(" +
                "airdrillpackertypeid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",packertype text" +
                ",description text" +
                ",sortorder INTEGER DEFAULT 0" +
                ",CONSTRAINT airdrillpackertype_pkey PRIMARY KEY (airdrillpackertypeid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// Catalogue entry for an air drill model. drillwidths, rowspacings and packertypesjson are
    /// single text columns, so any list they hold is encoded in one string and read by code outside
    /// this schema.
    /// </summary>
    public static class AirDrillTemplate_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE airdrilltemplates" +
                "(" +
                "airdrilltemplateid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",manufacturer Text" +
                ",model Text" +
                ",drilltype Text" +
                ",drillwidths Text" +
                ",drillwidthunit Text" +
                ",rowspacings Text" +
                ",rowspacingunit Text" +
                ",packertypesjson Text" +
                ",CONSTRAINT airdrilltemplates_pkey PRIMARY KEY (airdrilltemplateid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }

        /// <summary>
        /// Adds the four width and spacing columns with no default, so rows that existed before
        /// this update read null in each.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE airdrilltemplates ADD COLUMN drillwidths Text");
            ChangesToMake.Add("ALTER TABLE airdrilltemplates ADD COLUMN drillwidthunit Text");
            ChangesToMake.Add("ALTER TABLE airdrilltemplates ADD COLUMN rowspacings Text");
            ChangesToMake.Add("ALTER TABLE airdrilltemplates ADD COLUMN rowspacingunit Text");
        }
        /// <summary>
        /// packertypesjson is added without a default and then set to empty text on every row, so
        /// old rows are not null. Rows inserted later without a value still get null.
        /// </summary>
        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE airdrilltemplates ADD COLUMN packertypesjson Text");
            ChangesToMake.Add("UPDATE airdrilltemplates SET packertypesjson=''");
        }
    }
    /// <summary>
    /// Lookup list of drill types, holding only the type text plus the deleted and obsolete flags.
    /// </summary>
    public static class AirDrillType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE airdrilltypes" +
                "(" +
                "airdrilltypeid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",drilltype Text" +
                ",CONSTRAINT airdrilltype_pkey PRIMARY KEY (airdrilltypeid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// A concrete air drill linked to its template and to an equipment record. airdrillwidth is
    /// text, while rowspacing is a Double with its own unit column.
    /// </summary>
    public static class AirDrill_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE airdrills" +
                "(" +
                "airdrillid GUID NOT NULL" +
                ",manufacturer text" +
                ",model text" +
                ",drilltype text" +
                ",airdrilltemplateid GUID NOT NULL" +
                ",equipmentid GUID NOT NULL" +
                ",description text" +
                ",airdrillwidth text" +
                ",rowspacing Double DEFAULT 0" +
                ",rowspacingunit text" +
                ",deleted INTEGER DEFAULT 0" +
                ",CONSTRAINT airdrill_pkey PRIMARY KEY (airdrillid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
        /// <summary>
        /// Rebuilds the table from scratch: any rows in airdrills are lost when it is dropped, and
        /// it is then recreated with the current CreateTable layout.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            //this needs to be done cuz of how I encoded the structure
            ChangesToMake.Add("DROP TABLE IF EXISTS airdrill;");
            // IF EXISTS on both drops lets this run whether the table exists under the singular
            // name, the plural name, both or neither. The drops must come before CreateTable,
            // whose statement has no IF NOT EXISTS.
            ChangesToMake.Add("DROP TABLE IF EXISTS airdrills;");
            CreateTable(ChangesToMake);
        }
    }
    #endregion AIR DRILLS


    #region FERTILIZER APPLICATOR

    /// <summary>
    /// Lookup list of fertilizer applicator types, with deleted and obsolete flags but no
    /// sortorder.
    /// </summary>
    public static class FertilizerApplicatorType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fertilizerapplicatortypes" +
                "(" +
                "fertilizerapplicatortypeid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",applicatortype Text" +
                ",CONSTRAINT fertilizerapplicatortype_pkey PRIMARY KEY (fertilizerapplicatortypeid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }
    /// <summary>
    /// Lookup list of meter types. metermin and metermax are text, so any range they hold compares
    /// as text unless the reader converts it.
    /// </summary>
    public static class FertilizerMeterType_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fertilizermetertypes" +
                "(" +
                "fertilizermetertypeid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",metertype text" +
                ",metermin text" +
                ",metermax text" +
                ",description text" +
                ",sortorder INTEGER DEFAULT 0" +
                ",CONSTRAINT fertilizermetertype_pkey PRIMARY KEY (fertilizermetertypeid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }

    /// <summary>
    /// A specific fertilizer meter with manufacturer, model and meter type. It repeats the text min
    /// and max columns of the meter type list.
    /// </summary>
    public static class FertilizerMeter_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fertilizermeters" +
                "(" +
                "fertilizermeterid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",manufacturer text" +
                ",model text" +
                ",metertype text" +
                ",metermin text" +
                ",metermax text" +
                ",CONSTRAINT fertilizermeter_pkey PRIMARY KEY (fertilizermeterid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }

    /// <summary>
    /// Two-tank configuration for a fertilizing unit. Each tank names a fertilizer id and a blend
    /// id, plus product text, a percent and text min and max values.
    /// </summary>
    public static class FertilizingUnitConfig_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fertilizingunitconfigs" +
                "(" +
                "fertilizingunitconfigid GUID NOT NULL" +
                ",fertilizingunitid GUID NOT NULL" +
                ",tank1fertilizerid GUID NOT NULL" +
                ",tank1blendid GUID NOT NULL" +
                ",tank1product text" +
                ",tank1productpct Double DEFAULT 0" +
                ",tank1min text" +
                ",tank1max text" +
                ",tank2fertilizerid GUID NOT NULL" +
                ",tank2blendid GUID NOT NULL" +
                ",tank2product text" +
                ",tank2productpct Double DEFAULT 0" +
                ",tank2min text" +
                ",tank2max text" +
                ",description text" +
                ",deleted INTEGER DEFAULT 0" +
                ",CONSTRAINT fertilizingunitconfig_pkey PRIMARY KEY (fertilizingunitconfigid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
        /// <summary>
        /// Drops the table with no IF EXISTS, so it needs the table to be present. Unlike
        /// AirDrill_DB.Update1, it does not recreate the table.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("DROP TABLE fertilizingunitconfigs");
        }
    }

    /// <summary>
    /// Links a fertilizing unit template to a fertilizer meter through their two GUID columns.
    /// </summary>
    public static class FertilizingUnitTemplateFertilizerMeter_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fertilizingunittemplatefertilizermeters" +
                "(" +
                "fertilizingunittemplatefertilizermeterid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",obsolete INTEGER DEFAULT 0" +
                ",fertilizingunittemplateid GUID NOT NULL" +
                ",description text" +
                ",fertilizermeterid GUID NOT NULL" +
                ",CONSTRAINT fertilizingunittemplatefertilizermeter_pkey PRIMARY KEY (fertilizingunittemplatefertilizermeterid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }

    /// <summary>
    /// Links a fertilizing unit template to a machine controller type. Unlike the meter link, it
    /// has no obsolete column.
    /// </summary>
    public static class FertilizingUnitTemplateMachineController_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fertilizingunittemplatemachinecontrollers" +
                "(" +
                "fertilizingunittemplatemachinecontrollerid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",fertilizingunittemplateid GUID NOT NULL" +
                ",description text" +
                ",machinecontrollertypeid GUID NOT NULL" +
                ",CONSTRAINT fertilizingunittemplatemachinecontroller_pkey PRIMARY KEY (fertilizingunittemplatemachinecontrollerid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }

    /// <summary>
    /// Catalogue entry for a fertilizing unit model, holding only manufacturer, model and meter
    /// type text.
    /// </summary>
    public static class FertilizingUnitTemplate_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fertilizingunittemplates" +
                "(" +
                "fertilizingunittemplateid GUID NOT NULL" +
                ",deleted INTEGER DEFAULT 0" +
                ",manufacturer Text" +
                ",model Text" +
                ",metertype Text" +
                ",CONSTRAINT fertilizingunittemplates_pkey PRIMARY KEY (fertilizingunittemplateid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
    }

    /// <summary>
    /// A concrete fertilizing unit tied to an equipment record, a machine controller type, a
    /// template and a template-meter link. Meter, applicator and sectional control details are
    /// stored on the row itself.
    /// </summary>
    public static class FertilizingUnit_DB
    {
        public static void CreateTable(List<string> ChangesToMake)
        {
            ChangesToMake.Add("CREATE TABLE fertilizingunits" +
                "(" +
                "fertilizingunitid GUID NOT NULL" +
                ",machinecontrollertypeid GUID NOT NULL" +
                ",equipmentid GUID NOT NULL" +
                ",machinecontrollername text" +
                ",deleted INTEGER DEFAULT 0" +
                ",metertype text" +
                ",meterbrand text" +
                ",metermodel text" +
                ",applicatortype text" +
                ",applicatorwidth Double DEFAULT 0" +
                ",applicatorwidthunit text" +
                ",sectionalcontrol INTEGER DEFAULT 0" +
                ",fertilizeroperation text" +
                ",fertilizingunittemplateid GUID NOT NULL" +
                ",manufacturer text" +
                ",model text" +
                ",fertilizingunittemplatefertilizermeterid GUID NOT NULL" +
                ",CONSTRAINT fertilizingunit_pkey PRIMARY KEY (fertilizingunitid)" +
                ");");
        }

        public static void InitializeData(DBInfo dbinfo)
        {
        }
        /// <summary>
        /// Each new column is added and then filled for every existing row: metermodel with empty
        /// text and the template-meter id with one fixed GUID, so no old row is left null. Each ADD
        /// must come before its UPDATE.
        /// </summary>
        public static void Update1(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE fertilizingunits ADD COLUMN metermodel text");
            ChangesToMake.Add("UPDATE fertilizingunits SET metermodel=''");
            ChangesToMake.Add("ALTER TABLE fertilizingunits ADD COLUMN fertilizingunittemplatefertilizermeterid GUID");
            ChangesToMake.Add("UPDATE fertilizingunits SET fertilizingunittemplatefertilizermeterid='00000000-0000-0000-0000-000000000000'");
        }
        /// <summary>
        /// Uses the same add-then-fill pattern for equipmentid, giving every existing row one fixed
        /// GUID. The added column lacks the NOT NULL that CreateTable declares.
        /// </summary>
        public static void Update2(List<string> ChangesToMake)
        {
            ChangesToMake.Add("ALTER TABLE fertilizingunits ADD COLUMN equipmentid GUID");
            ChangesToMake.Add("UPDATE fertilizingunits SET equipmentid='00000000-0000-0000-0000-000000000000'");
        }
    }

    #endregion FERTILIZER APPLICATOR
}
