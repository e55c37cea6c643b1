/*
 * Holds one row of the blendfertilizers table as plain fields and writes it to SQLite with a
 * single INSERT OR REPLACE through a shared command wrapper. FastInsert2 either builds a fresh
 * command with 40 positional parameters or reuses the command the wrapper already holds. It then
 * fills those parameters by index from the fields and executes. Passing ReuseCommand true only
 * works after a call with false has built the command on the same wrapper, so a batch of rows
 * starts with false and continues with true. CompareTo orders rows by TableName alone, so a mixed
 * list of row objects can be sorted by table.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    #region BlendFertilizer_FastUpdate
    
    /// <summary>
    /// Each field maps one-to-one onto a column of the insert; nothing in this class reads from the
    /// database.
    /// </summary>
    public class BlendFertilizer_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate> 
    {


        /// <summary>
        /// Row identity, also exposed as UniqueRowID; BlendID names the blend the row belongs to.
        /// </summary>
        public Guid BlendFertilizerID = Guid.Empty;
        public Guid BlendID = Guid.Empty;
        /// <summary>
        /// Strings default to empty rather than null, so a field that is never set writes an empty
        /// string to its text column.
        /// </summary>
        public string FertilizerName = "";
        public string Description = "";
        /// <summary>
        /// Nutrient values are written as doubles unchanged; no range check or unit conversion is
        /// applied here.
        /// </summary>
        public double BlendPercent { get; set; }
        public double N { get; set; }
        public double P { get; set; }
        public double K { get; set; }
        public double S { get; set; }
        public double Ca { get; set; }
        public double Mg { get; set; }
        public double Zn { get; set; }
        public double Cu { get; set; }
        public double B { get; set; }
        public double Mn { get; set; }
        public double Fe { get; set; }
        public double CCE { get; set; }
        public double OrganicCarbon { get; set; }
        /// <summary>
        /// Availability values pair with the nutrient properties above and are written to the
        /// matching ...percentavailable columns.
        /// </summary>
        public double N_PercentAvailable { get; set; }
        public double P_PercentAvailable { get; set; }
        public double K_PercentAvailable { get; set; }
        public double S_PercentAvailable { get; set; }
        public double Ca_PercentAvailable { get; set; }
        public double Mg_PercentAvailable { get; set; }
        public double Zn_PercentAvailable { get; set; }
        public double Cu_PercentAvailable { get; set; }
        public double B_PercentAvailable { get; set; }
        public double Mn_PercentAvailable { get; set; }
        public double Fe_PercentAvailable { get; set; }
        public double CCE_PercentAvailable { get; set; }
        public double OrganicCarbon_PercentAvailable { get; set; }
        public double GallonsUSPerTonne = 0.0D;
        public string ColDescLine1 = "";
        public string ColDescLine2 = "";
        public string DefaultUnits = "";
        public string VRShortName = "";
        public string Packaging = "";
        /// <summary>
        /// These three flags are stored as Int64 1 or 0, not as booleans, when the row is written.
        /// </summary>
        public bool Obsolete = false;
        public bool Liquid = false;
        public bool Deleted = false;

        /// <summary>
        /// Defaults to the table the insert targets. The insert text is fixed, so setting TableName
        /// changes only how CompareTo sorts this row.
        /// </summary>
        private string _TableName = "blendfertilizers";
        public string TableName
            {
            get { return _TableName; }
            set { _TableName = value; }
            }

        /// <summary>
        /// Maps to BlendFertilizerID, so a row whose id was never set reports Guid.Empty.
        /// </summary>
        public Guid UniqueRowID => BlendFertilizerID;


        #region Methods

        /// <summary>
        /// Insert directly into database, with a reusable Cmd/Command
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            // The cast requires a CommandWrapperSQLite; any other ICommandWrapper throws
            // InvalidCastException.
            CommandWrapperSQLite cmd = (CommandWrapperSQLite)commandWrapper;
            // Taken before the branch so that a reuse call works on whatever command the wrapper
            // already holds.
            SQLiteCommand Cmd = cmd.Cmd1;

            // With ReuseCommand true this block is skipped, so Cmd1 must already hold the command
            // built by an earlier call of this method on the same wrapper. If Cmd1 is null, the
            // value assignments below throw NullReferenceException. A command built for another
            // table's layout would receive these values by position.
            if (!ReuseCommand)
            {
                if (cmd.Cmd1 == null)
                {
                    cmd.Cmd1 = cmd.Connection.CreateCommand();
                }
                else
                {
                    // The old command is disposed before it is replaced, and the new one is
                    // created on the wrapper's connection.
                    cmd.Cmd1.Dispose();
                    cmd.Cmd1 = cmd.Connection.CreateCommand();
                }

                Cmd = cmd.Cmd1;
                // A new command starts empty. Clearing keeps the 40 additions below as the only
                // entries, and the index-based assignments further down depend on that.
                Cmd.Parameters.Clear();
                

                
                // INSERT OR REPLACE makes the write an upsert. In SQLite, a row that conflicts on
                // a unique key is deleted and this one is inserted in its place, so rewriting a
                // row with the same key leaves one copy.
                Cmd.CommandText = "INSERT OR REPLACE INTO blendfertilizers (" +
                    "blendfertilizerid,blendid,fertilizer,description,blendpercent,n,p,k,s,cu,b,zn,mn,fe,mg,ca,cce,organiccarbon,npercentavailable,ppercentavailable,kpercentavailable,spercentavailable,cupercentavailable,bpercentavailable,znpercentavailable,mnpercentavailable,fepercentavailable,mgpercentavailable,capercentavailable,ccepercentavailable,organiccarbonpercentavailable,gallonsuspertonne,liquid,coldescline1,coldescline2,defaultunits,vrshortname,packaging,obsolete,deleted" +
                    ") " +
                    "VALUES (" +
                    "@blendfertilizerid,@blendid,@fertilizer,@description,@blendpercent,@n,@p,@k,@s,@cu,@b,@zn,@mn,@fe,@mg,@ca,@cce,@organiccarbon,@npercentavailable,@ppercentavailable,@kpercentavailable,@spercentavailable,@cupercentavailable,@bpercentavailable,@znpercentavailable,@mnpercentavailable,@fepercentavailable,@mgpercentavailable,@capercentavailable,@ccepercentavailable,@organiccarbonpercentavailable,@gallonsuspertonne,@liquid,@coldescline1,@coldescline2,@defaultunits,@vrshortname,@packaging,@obsolete,@deleted" +
                    ");";



                // create inputs that will get reused

                SQLiteParameter Input1 = Cmd.CreateParameter();
                SQLiteParameter Input2 = Cmd.CreateParameter();
                SQLiteParameter Input3 = Cmd.CreateParameter();
                SQLiteParameter Input4 = Cmd.CreateParameter();
                SQLiteParameter Input5 = Cmd.CreateParameter();
                SQLiteParameter Input6 = Cmd.CreateParameter();
                SQLiteParameter Input7 = Cmd.CreateParameter();
                SQLiteParameter Input8 = Cmd.CreateParameter();
                SQLiteParameter Input9 = Cmd.CreateParameter();
                SQLiteParameter Input10 = Cmd.CreateParameter();
                SQLiteParameter Input11 = Cmd.CreateParameter();
                SQLiteParameter Input12 = Cmd.CreateParameter();
                SQLiteParameter Input13 = Cmd.CreateParameter();
                SQLiteParameter Input14 = Cmd.CreateParameter();
                SQLiteParameter Input15 = Cmd.CreateParameter();
                SQLiteParameter Input16 = Cmd.CreateParameter();
                SQLiteParameter Input17 = Cmd.CreateParameter();
                SQLiteParameter Input18 = Cmd.CreateParameter();
                SQLiteParameter Input19 = Cmd.CreateParameter();
                SQLiteParameter Input20 = Cmd.CreateParameter();
                SQLiteParameter Input21 = Cmd.CreateParameter();
                SQLiteParameter Input22 = Cmd.CreateParameter();
                SQLiteParameter Input23 = Cmd.CreateParameter();
                SQLiteParameter Input24 = Cmd.CreateParameter();
                SQLiteParameter Input25 = Cmd.CreateParameter();
                SQLiteParameter Input26 = Cmd.CreateParameter();
                SQLiteParameter Input27 = Cmd.CreateParameter();
                SQLiteParameter Input28 = Cmd.CreateParameter();
                SQLiteParameter Input29 = Cmd.CreateParameter();
                SQLiteParameter Input30 = Cmd.CreateParameter();
                SQLiteParameter Input31 = Cmd.CreateParameter();
                SQLiteParameter Input32 = Cmd.CreateParameter();
                SQLiteParameter Input33 = Cmd.CreateParameter();
                SQLiteParameter Input34 = Cmd.CreateParameter();
                SQLiteParameter Input35 = Cmd.CreateParameter();
                SQLiteParameter Input36 = Cmd.CreateParameter();
                SQLiteParameter Input37 = Cmd.CreateParameter();
                SQLiteParameter Input38 = Cmd.CreateParameter();
                SQLiteParameter Input39 = Cmd.CreateParameter();
                SQLiteParameter Input40 = Cmd.CreateParameter();


                // Parameters are positional: the nth one created here is filled by index n-1
                // below. The names, the column list and the value block must keep the same order.
                Input1.ParameterName = "@blendfertilizerid";
                Input2.ParameterName = "@blendid";
                Input3.ParameterName = "@fertilizer";
                Input4.ParameterName = "@description";
                Input5.ParameterName = "@blendpercent";
                Input6.ParameterName = "@n";
                Input7.ParameterName = "@p";
                Input8.ParameterName = "@k";
                Input9.ParameterName = "@s";
                Input10.ParameterName = "@cu";
                Input11.ParameterName = "@b";
                Input12.ParameterName = "@zn";
                Input13.ParameterName = "@mn";
                Input14.ParameterName = "@fe";
                Input15.ParameterName = "@mg";
                Input16.ParameterName = "@ca";
                Input17.ParameterName = "@cce";
                Input18.ParameterName = "@organiccarbon";
                Input19.ParameterName = "@npercentavailable";
                Input20.ParameterName = "@ppercentavailable";
                Input21.ParameterName = "@kpercentavailable";
                Input22.ParameterName = "@spercentavailable";
                Input23.ParameterName = "@cupercentavailable";
                Input24.ParameterName = "@bpercentavailable";
                Input25.ParameterName = "@znpercentavailable";
                Input26.ParameterName = "@mnpercentavailable";
                Input27.ParameterName = "@fepercentavailable";
                Input28.ParameterName = "@mgpercentavailable";
                Input29.ParameterName = "@capercentavailable";
                Input30.ParameterName = "@ccepercentavailable";
                Input31.ParameterName = "@organiccarbonpercentavailable";
                Input32.ParameterName = "@gallonsuspertonne";
                Input33.ParameterName = "@liquid";
                Input34.ParameterName = "@coldescline1";
                Input35.ParameterName = "@coldescline2";
                Input36.ParameterName = "@defaultunits";
                Input37.ParameterName = "@vrshortname";
                Input38.ParameterName = "@packaging";
                Input39.ParameterName = "@obsolete";
                Input40.ParameterName = "@deleted";

                // Adding in creation order fixes the indexes used below. A reused command keeps
                // these same parameter objects, and only their values change.
                Cmd.Parameters.Add(Input1);
                Cmd.Parameters.Add(Input2);
                Cmd.Parameters.Add(Input3);
                Cmd.Parameters.Add(Input4);
                Cmd.Parameters.Add(Input5);
                Cmd.Parameters.Add(Input6);
                Cmd.Parameters.Add(Input7);
                Cmd.Parameters.Add(Input8);
                Cmd.Parameters.Add(Input9);
                Cmd.Parameters.Add(Input10);
                Cmd.Parameters.Add(Input11);
                Cmd.Parameters.Add(Input12);
                Cmd.Parameters.Add(Input13);
                Cmd.Parameters.Add(Input14);
                Cmd.Parameters.Add(Input15);
                Cmd.Parameters.Add(Input16);
                Cmd.Parameters.Add(Input17);
                Cmd.Parameters.Add(Input18);
                Cmd.Parameters.Add(Input19);
                Cmd.Parameters.Add(Input20);
                Cmd.Parameters.Add(Input21);
                Cmd.Parameters.Add(Input22);
                Cmd.Parameters.Add(Input23);
                Cmd.Parameters.Add(Input24);
                Cmd.Parameters.Add(Input25);
                Cmd.Parameters.Add(Input26);
                Cmd.Parameters.Add(Input27);
                Cmd.Parameters.Add(Input28);
                Cmd.Parameters.Add(Input29);
                Cmd.Parameters.Add(Input30);
                Cmd.Parameters.Add(Input31);
                Cmd.Parameters.Add(Input32);
                Cmd.Parameters.Add(Input33);
                Cmd.Parameters.Add(Input34);
                Cmd.Parameters.Add(Input35);
                Cmd.Parameters.Add(Input36);
                Cmd.Parameters.Add(Input37);
                Cmd.Parameters.Add(Input38);
                Cmd.Parameters.Add(Input39);
                Cmd.Parameters.Add(Input40);
            }


            
            

            // Each call overwrites all 40 values by index, so nothing from a previous row survives
            // in a reused command.
            Cmd.Parameters[0].Value = BlendFertilizerID;
            Cmd.Parameters[1].Value = BlendID;
            Cmd.Parameters[2].Value = FertilizerName;
            Cmd.Parameters[3].Value = Description;
            Cmd.Parameters[4].Value = BlendPercent;
            Cmd.Parameters[5].Value = N;
            Cmd.Parameters[6].Value = P;
            Cmd.Parameters[7].Value = K;
            Cmd.Parameters[8].Value = S;
            // The column order is n,p,k,s,cu,b,zn,mn,fe,mg,ca, which differs from the property
            // declaration order: index 9 is Cu and index 15 is Ca. Moving a line here swaps
            // nutrient columns without any error.
            Cmd.Parameters[9].Value = Cu;
            Cmd.Parameters[10].Value = B;
            Cmd.Parameters[11].Value = Zn;
            Cmd.Parameters[12].Value = Mn;
            Cmd.Parameters[13].Value = Fe;
            Cmd.Parameters[14].Value = Mg;
            Cmd.Parameters[15].Value = Ca;
            Cmd.Parameters[16].Value = CCE;
            Cmd.Parameters[17].Value = OrganicCarbon;
            Cmd.Parameters[18].Value = N_PercentAvailable;
            Cmd.Parameters[19].Value = P_PercentAvailable;
            Cmd.Parameters[20].Value = K_PercentAvailable;
            Cmd.Parameters[21].Value = S_PercentAvailable;
            Cmd.Parameters[22].Value = Cu_PercentAvailable;
            Cmd.Parameters[23].Value = B_PercentAvailable;
            Cmd.Parameters[24].Value = Zn_PercentAvailable;
            Cmd.Parameters[25].Value = Mn_PercentAvailable;
            Cmd.Parameters[26].Value = Fe_PercentAvailable;
            Cmd.Parameters[27].Value = Mg_PercentAvailable;
            Cmd.Parameters[28].Value = Ca_PercentAvailable;
            Cmd.Parameters[29].Value = CCE_PercentAvailable;
            Cmd.Parameters[30].Value = OrganicCarbon_PercentAvailable;
            Cmd.Parameters[31].Value = GallonsUSPerTonne;
            // Booleans are converted to Int64 before binding; for example, Liquid true is stored
            // as 1 and false as 0.
            Int64 Liquid_sl = (Liquid ? 1 : 0);
            Cmd.Parameters[32].Value = Liquid_sl;
            Cmd.Parameters[33].Value = ColDescLine1;
            Cmd.Parameters[34].Value = ColDescLine2;
            Cmd.Parameters[35].Value = DefaultUnits;
            Cmd.Parameters[36].Value = VRShortName;
            Cmd.Parameters[37].Value = Packaging;
            Int64 Obsolete_sl = (Obsolete ? 1 : 0);
            Cmd.Parameters[38].Value = Obsolete_sl;
            Int64 Deleted_sl = (Deleted ? 1 : 0);
            Cmd.Parameters[39].Value = Deleted_sl;

            // Runs on the wrapper's connection as it stands; this method neither opens, closes nor
            // commits anything.
            Cmd.ExecuteNonQuery();






        }

        /// <summary>
        /// Compares only TableName, so two rows of the same table compare equal whatever their ids.
        /// A null argument throws NullReferenceException.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {

            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
        #endregion // Methods
    }
    #endregion // BlendFertilizer_FastUpdate
}
