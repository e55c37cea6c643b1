/*
 * Holds one crop-planting hydrology row as plain public fields and writes it to SQLite with one
 * INSERT OR REPLACE keyed by CropPlantingID. FastInsert2 either builds a 32-parameter command on
 * the shared command wrapper or reuses the one an earlier call built, then fills the parameters by
 * position from the fields and executes it. Booleans become 1 or 0 and the seed date becomes its
 * tick count before binding. CompareTo orders rows only by table name, so a sorted batch keeps
 * rows of the same table together.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    public class CropPlantingHydrology_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Primary identity of the row. UniqueRowID exposes it, it binds to the cropplantingid
        /// column, and it stays Guid.Empty until a caller assigns it.
        /// </summary>
        public Guid CropPlantingID = Guid.Empty;
        public string CropSeedType = "";
        /// <summary>
        /// Stored as DateTime.Ticks, so this MinValue default is written as 0.
        /// </summary>
        public DateTime CropSeedDate = DateTime.MinValue;
        public double EtcPM;
        public double Dei;
        public double DS;
        public double VMC;
        public double ECe_Assumed_EC_of_soil_water_dS_per_m;
        public double ECe_Threshold_dS_per_m;
        public double Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
        public double CurrentSoilMoistureContent_Guess_fraction;
        public double RootZoneDepthOnFirstDay_m;
        public double ETScalingFactor__unitless;
        public double GridScalingFactor__unitless;
        public string MapSupplementaryText = "";
        /// <summary>
        /// The four ET multipliers default to 0.40, 0.30, 0.20 and 0.10, which add to 1.0, and the
        /// four available-water multipliers below use the same split. A row whose caller never sets
        /// them writes these defaults.
        /// </summary>
        public double Layer12ETMultiplier = 0.40D;
        public double Layer24ETMultiplier = 0.30D;
        public double Layer36ETMultiplier = 0.20D;
        public double Layer48ETMultiplier = 0.10D;
        public double Layer12AvailableWaterMultiplier = 0.40D;
        public double Layer24AvailableWaterMultiplier = 0.30D;
        public double Layer36AvailableWaterMultiplier = 0.20D;
        public double Layer48AvailableWaterMultiplier = 0.10D;
        /// <summary>
        /// Written as 1 when true and 0 when false, like the other bool fields.
        /// </summary>
        public bool TopLayerETOnly = true;
        public bool TopLayerAvailableWaterOnly = true;
        public string SchedulerSettings = "";
        public bool AutoGenerateWaterMaps = false;
        public string CroppingSystem = "";
        public string SurfaceManagement = "";
        public string HydrologicCondition = "";
        /// <summary>
        /// Defaults to 1.0, so a row whose caller never sets it stores 1.0 rather than 0.
        /// </summary>
        public double ZoneFactor = 1.0D;

        /// <summary>
        /// When true the row is still written, with the deleted column set to 1; it is not removed
        /// from the table.
        /// </summary>
        public bool Deleted = false;
        /// <summary>
        /// Exposes CropPlantingID as the interface's row key, so the two are always the same value.
        /// </summary>
        public Guid UniqueRowID => CropPlantingID;
        /// <summary>
        /// Used for ordering in CompareTo and read by callers. The INSERT text names the table
        /// itself, so changing this value does not redirect the write.
        /// </summary>
        private string _TableName = "cropplantinghydrologies";
        public string TableName { get => _TableName; set => _TableName = value; }
        
        /// <summary>
        /// With reuseCommand false, Cmd1 is replaced by a new command that carries the SQL and 32
        /// unset parameters. With reuseCommand true that setup is skipped, and the call relies on
        /// Cmd1 already being that command from an earlier call, so a run of rows for this table
        /// prepares once and then only rebinds values. The wrapper must be a CommandWrapperSQLite,
        /// or the cast throws InvalidCastException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool reuseCommand)
        {
            var commandWrap = (CommandWrapperSQLite)commandWrapper;
            var cmd = commandWrap.Cmd1;
            if (reuseCommand == false)
            {
                if (commandWrap.Cmd1 == null)
                {   
                    commandWrap.Cmd1 = commandWrap.Connection.CreateCommand();
                }
                else
                {
				    // The old command is disposed before its reference is overwritten, so it is
				    // released rather than left open once Cmd1 points at the new one.
				    commandWrap.Cmd1.Dispose();
                    commandWrap.Cmd1 = commandWrap.Connection.CreateCommand();
                }
                    
                cmd = commandWrap.Cmd1;
                cmd.Parameters.Clear();
                // If the table has a key that matches an existing row, SQLite deletes that row and
                // inserts this one, so sending the same row again overwrites it instead of
                // failing. The column list and the placeholder list must stay in the same order as
                // the parameters added below.
                string cmdText = "INSERT OR REPLACE INTO cropplantinghydrologies " + "" +
                            "(cropplantingid,deleted,cropseedtype,cropseeddate,etcpm,dei,ds,vmc,eceassumed,ecethreshold,maxtheoreticalyield," +
                            "currentsoilmoisturecontent,rootzonedepthonfirstday,etscalingfactor,gridscalingfactor,mapsupplementarytext," +
                            "layer12etmultiplier,layer24etmultiplier,layer36etmultiplier,layer48etmultiplier,layer12availablewatermultiplier," +
                            "layer24availablewatermultiplier,layer36availablewatermultiplier,layer48availablewatermultiplier,toplayeretonly," +
                            "toplayeravailablewateronly,schedulersettings,autogeneratewatermaps,croppingsystem,surfacemanagement,hydrologiccondition,zonefactor) " +
                            " VALUES (@cropplantingid,@deleted,@cropseedtype,@cropseeddate,@etcpm,@dei,@ds,@vmc,@eceassumed,@ecethreshold,@maxtheoreticalyield," +
                            "@currentsoilmoisturecontent,@rootzonedepthonfirstday,@etscalingfactor,@gridscalingfactor,@mapsupplementarytext,@layer12etmultiplier,@layer24etmultiplier,@layer36etmultiplier,@layer48etmultiplier,@layer12availablewatermultiplier," +
                            "@layer24availablewatermultiplier,@layer36availablewatermultiplier,@layer48availablewatermultiplier,@toplayeretonly,@toplayeravailablewateronly,@schedulersettings,@autogeneratewatermaps,@croppingsystem,@surfacemanagement,@hydrologiccondition,@zonefactor);";

                cmd.CommandText = cmdText;
                // Parameters are created and added in the order the values are later assigned by
                // index, so a new column needs its parameter added in the matching position, not
                // just named.
                var par1 = cmd.CreateParameter();
                var par2 = cmd.CreateParameter();
                var par3 = cmd.CreateParameter();
                var par4 = cmd.CreateParameter();
                var par5 = cmd.CreateParameter();
                var par6 = cmd.CreateParameter();
                var par7 = cmd.CreateParameter();
                var par8 = cmd.CreateParameter();
                var par9 = cmd.CreateParameter();
                var par10 = cmd.CreateParameter();
                var par12 = cmd.CreateParameter();
                var par13 = cmd.CreateParameter();
                var par14 = cmd.CreateParameter();
                var par15 = cmd.CreateParameter();
                var par16 = cmd.CreateParameter();
                var par17 = cmd.CreateParameter();
                var par18 = cmd.CreateParameter();
                var par19 = cmd.CreateParameter();
                var par20 = cmd.CreateParameter();
                var par21 = cmd.CreateParameter();
                var par22 = cmd.CreateParameter();
                var par23 = cmd.CreateParameter();
                var par24 = cmd.CreateParameter();
                var par25 = cmd.CreateParameter();
                var par26 = cmd.CreateParameter();
                var par27 = cmd.CreateParameter();
                var par28 = cmd.CreateParameter();
                var par29 = cmd.CreateParameter();
                var par30 = cmd.CreateParameter();
                var par31 = cmd.CreateParameter();
                var par32 = cmd.CreateParameter();
                var par33 = cmd.CreateParameter();

                par1.ParameterName = "@cropplantingid";
                par2.ParameterName = "@deleted";
                par3.ParameterName = "@cropseedtype";
                par4.ParameterName = "@cropseeddate";
                par5.ParameterName = "@etcpm";
                par6.ParameterName = "@dei";
                par7.ParameterName = "@ds";
                par8.ParameterName = "@vmc";
                par9.ParameterName = "@eceassumed";
                par10.ParameterName = "@ecethreshold";
                par12.ParameterName = "@maxtheoreticalyield";
                par13.ParameterName = "@currentsoilmoisturecontent";
                par14.ParameterName = "@rootzonedepthonfirstday";
                par15.ParameterName = "@etscalingfactor";
                par16.ParameterName = "@gridscalingfactor";
                par17.ParameterName = "@mapsupplementarytext";
                par18.ParameterName = "@layer12etmultiplier";
                par19.ParameterName = "@layer24etmultiplier";
                par20.ParameterName = "@layer36etmultiplier";
                par21.ParameterName = "@layer48etmultiplier";
                par22.ParameterName = "@layer12availablewatermultiplier";
                par23.ParameterName = "@layer24availablewatermultiplier";
                par24.ParameterName = "@layer36availablewatermultiplier";
                par25.ParameterName = "@layer48availablewatermultiplier";
                par26.ParameterName = "@toplayeretonly";
                par27.ParameterName = "@toplayeravailablewateronly";
                par28.ParameterName = "@schedulersettings";
                par29.ParameterName = "@autogeneratewatermaps";
                par30.ParameterName = "@croppingsystem";
                par31.ParameterName = "@surfacemanagement";
                par32.ParameterName = "@hydrologiccondition";
                par33.ParameterName = "@zonefactor";

                // Adding order fixes each parameter's index: @cropplantingid becomes index 0 and
                // @zonefactor index 31.
                cmd.Parameters.Add(par1);
                cmd.Parameters.Add(par2);
                cmd.Parameters.Add(par3);
                cmd.Parameters.Add(par4);
                cmd.Parameters.Add(par5);
                cmd.Parameters.Add(par6);
                cmd.Parameters.Add(par7);
                cmd.Parameters.Add(par8);
                cmd.Parameters.Add(par9);
                cmd.Parameters.Add(par10);
                cmd.Parameters.Add(par12);
                cmd.Parameters.Add(par13);
                cmd.Parameters.Add(par14);
                cmd.Parameters.Add(par15);
                cmd.Parameters.Add(par16);
                cmd.Parameters.Add(par17);
                cmd.Parameters.Add(par18);
                cmd.Parameters.Add(par19);
                cmd.Parameters.Add(par20);
                cmd.Parameters.Add(par21);
                cmd.Parameters.Add(par22);
                cmd.Parameters.Add(par23);
                cmd.Parameters.Add(par24);
                cmd.Parameters.Add(par25);
                cmd.Parameters.Add(par26);
                cmd.Parameters.Add(par27);
                cmd.Parameters.Add(par28);
                cmd.Parameters.Add(par29);
                cmd.Parameters.Add(par30);
                cmd.Parameters.Add(par31);
                cmd.Parameters.Add(par32);
                cmd.Parameters.Add(par33);
            }

            // Values are bound by index, not by name, so these indexes must follow the Add order
            // above.
            cmd.Parameters[0].Value = CropPlantingID;
            // Booleans bind as a long 1 or 0; for example, Deleted true writes 1.
            long i5 = this.Deleted == true ? 1 : 0;
            cmd.Parameters[1].Value = i5;
            cmd.Parameters[2].Value = CropSeedType;
            // Binds the date as its tick count, a long, so DateTime.MinValue goes in as 0, and new
            // DateTime(ticks) rebuilds the exact value.
            cmd.Parameters[3].Value = CropSeedDate.Ticks;
            cmd.Parameters[4].Value = EtcPM;
            cmd.Parameters[5].Value = Dei;
            cmd.Parameters[6].Value = DS;
            cmd.Parameters[7].Value = VMC;
            cmd.Parameters[8].Value = ECe_Assumed_EC_of_soil_water_dS_per_m;
            cmd.Parameters[9].Value = ECe_Threshold_dS_per_m;
            cmd.Parameters[10].Value = Maximum_theoretical_yield_corresponding_to_Etc_bushels_per_acre;
            cmd.Parameters[11].Value = CurrentSoilMoistureContent_Guess_fraction;
            cmd.Parameters[12].Value = RootZoneDepthOnFirstDay_m;
            cmd.Parameters[13].Value = ETScalingFactor__unitless;
            cmd.Parameters[14].Value = GridScalingFactor__unitless;
            cmd.Parameters[15].Value = MapSupplementaryText;
            cmd.Parameters[16].Value = Layer12ETMultiplier;
            cmd.Parameters[17].Value = Layer24ETMultiplier;
            cmd.Parameters[18].Value = Layer36ETMultiplier;
            cmd.Parameters[19].Value = Layer48ETMultiplier;
            cmd.Parameters[20].Value = Layer12AvailableWaterMultiplier;
            cmd.Parameters[21].Value = Layer24AvailableWaterMultiplier;
            cmd.Parameters[22].Value = Layer36AvailableWaterMultiplier;
            cmd.Parameters[23].Value = Layer48AvailableWaterMultiplier;
            long i24 = this.TopLayerETOnly == true ? 1 : 0;
            cmd.Parameters[24].Value = i24;
            long i25 = this.TopLayerAvailableWaterOnly == true ? 1 : 0;
            cmd.Parameters[25].Value = i25;
            cmd.Parameters[26].Value = SchedulerSettings;
            long i29 = this.AutoGenerateWaterMaps == true ? 1 : 0;
            cmd.Parameters[27].Value = i29;
            cmd.Parameters[28].Value = CroppingSystem;
            cmd.Parameters[29].Value = SurfaceManagement;
            cmd.Parameters[30].Value = HydrologicCondition;
            cmd.Parameters[31].Value = ZoneFactor;
            // Runs once per call. With a reused command, each call inserts one row from the values
            // just bound.
            cmd.ExecuteNonQuery();
        }
        
        /// <summary>
        /// Compares only TableName through StringLogicalComparer and ignores row identity. Two rows
        /// of the same table therefore compare equal, and a sort over mixed rows groups them by
        /// table name.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
       
    }
}
