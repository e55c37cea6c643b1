/*
 * Holds one tank-configuration row as flat fields, one per tank slot from 1 to 5, and writes it to
 * SQLite with a single INSERT OR REPLACE, so an incoming row overwrites any existing row that
 * conflicts with it on a unique column. A sync factory fills an instance from a revision payload
 * and adds it to a list of IBaseRow_FastUpdate, and FastInsert2 writes it through a command held
 * by the shared wrapper. Rows sort by table name, and a command built once can serve later rows of
 * the same table when ReuseCommand is true.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.Text.Json;
using CropRecordsPCL.Helper;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Implements IComparable so a list of mixed fast-update rows can be sorted by table name.
    /// </summary>
    public class AirCartTankConfiguration_FastUpdate : IBaseRow_FastUpdate, IComparable<IBaseRow_FastUpdate>
    {
        /// <summary>
        /// Row key exposed through UniqueRowID and bound as parameter 0; it stays Guid.Empty until
        /// a factory sets it.
        /// </summary>
        public Guid AirCartTankConfigurationID = Guid.Empty;
        public Guid AirCartID = Guid.Empty;
        public Guid AirCartTemplateTankConfigurationID = Guid.Empty;
        public Guid AirCartMachineControllerID = Guid.Empty;
        /// <summary>
        /// String columns default to empty strings rather than null, so an unset field is written
        /// as '' unless a caller assigns null.
        /// </summary>
        public string Description = "";
        /// <summary>
        /// Five size slots, one per tank; a slot left unset is written as 0.
        /// </summary>
        public double Tank1Size = 0;
        public double Tank2Size = 0;
        public double Tank3Size = 0;
        public double Tank4Size = 0;
        public double Tank5Size = 0;
        public string TankSizeUnits = "";
        public string ConfigurationType = "";
        public string Tank1Operation = "";
        public string Tank2Operation = "";
        public string Tank3Operation = "";
        public string Tank4Operation = "";
        public string Tank5Operation = "";
        public string Tank1Product = "";
        public string Tank2Product = "";
        public string Tank3Product = "";
        public string Tank4Product = "";
        public string Tank5Product = "";
        public double Tank1Pct = 0;
        public double Tank2Pct = 0;
        public double Tank3Pct = 0;
        public double Tank4Pct = 0;
        public double Tank5Pct = 0;
        public string Tank1FertPlacement = "";
        public string Tank2FertPlacement = "";
        public string Tank3FertPlacement = "";
        public string Tank4FertPlacement = "";
        public string Tank5FertPlacement = "";
        /// <summary>
        /// Written as integer 1 or 0 (see parameter 31), not as a boolean.
        /// </summary>
        public bool Deleted = false;
        /// <summary>
        /// The V1 factory never assigns the rate fields, so a row built from a version 1 payload
        /// writes 0 for all five rates.
        /// </summary>
        public double Tank1Rate = 0;
        public double Tank2Rate = 0;
        public double Tank3Rate = 0;
        public double Tank4Rate = 0;
        public double Tank5Rate = 0;

        public Guid UniqueRowID
        {
            get
            {
                return AirCartTankConfigurationID;
            }
        }

        /// <summary>
        /// Defaults to the table named in the INSERT text, but the statement hardcodes that name,
        /// so changing TableName alters sort order and the revision record built from it, not where
        /// FastInsert2 writes.
        /// </summary>
        private string _TableName = "aircarttankconfigurations";
        public string TableName
        {
            get
            {
                return _TableName;
            }
            set
            {
                _TableName = value;
            }
        }
        /// <summary>
        /// Builds or reuses the parameterised statement on the wrapper's Cmd1, copies every field
        /// into it by position and executes it once. With ReuseCommand true, Cmd1 must already hold
        /// this statement from an earlier call with ReuseCommand false: if Cmd1 is null the call
        /// throws, and if it was built for another table the positional values land in the wrong
        /// parameters. The wrapper must be a CommandWrapperSQLite, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            var cmdWrapper = (CommandWrapperSQLite)commandWrapper;
            var cmd = cmdWrapper.Cmd1;

            // Fresh-command path: any previous Cmd1 is disposed and replaced, so a command left
            // over from another table's statement is not carried into this one.
            if (!ReuseCommand)
            {
                if (cmdWrapper.Cmd1 == null)
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                else
                {
                    cmdWrapper.Cmd1.Dispose();
                    cmdWrapper.Cmd1 = cmdWrapper.Connection.CreateCommand();
                }

                cmd = cmdWrapper.Cmd1;
                cmd.Parameters.Clear();

                // Columns and @names are paired by name, so the column order here need not follow
                // the order in which parameters are added below.
                var commandText = "INSERT OR REPLACE INTO aircarttankconfigurations (aircarttankconfigurationid,aircartid,aircarttemplatetankconfigurationid,aircartmachinecontrollerid,description,tank1size,tank2size,tank3size,tank4size,tank5size,tanksizeunits,configurationtype,tank1operation,tank2operation,tank3operation,tank4operation,tank5operation,tank1product,tank2product,tank3product,tank4product,tank5product,tank1pct,tank2pct,tank3pct,tank4pct,tank5pct,tank1fertplacement,tank2fertplacement,tank3fertplacement,tank4fertplacement,tank5fertplacement,deleted,tank1rate,tank2rate,tank3rate,tank4rate,tank5rate) VALUES (@aircarttankconfigurationid,@aircartid,@aircarttemplatetankconfigurationid,@aircartmachinecontrollerid,@description,@tank1size,@tank2size,@tank3size,@tank4size,@tank5size,@tanksizeunits,@configurationtype,@tank1operation,@tank2operation,@tank3operation,@tank4operation,@tank5operation,@tank1product,@tank2product,@tank3product,@tank4product,@tank5product,@tank1pct,@tank2pct,@tank3pct,@tank4pct,@tank5pct,@tank1fertplacement,@tank2fertplacement,@tank3fertplacement,@tank4fertplacement,@tank5fertplacement,@deleted,@tank1rate,@tank2rate,@tank3rate,@tank4rate,@tank5rate);";

                cmd.CommandText = commandText;
                // The order of creation does not matter; only the order of the Add calls below
                // fixes the indices used when values are assigned.
                var paramAirCartTankConfigurationID = cmd.CreateParameter();
                var paramAirCartTemplateTankConfigurationID = cmd.CreateParameter();
                var paramAirCartID = cmd.CreateParameter();
                var paramDescription = cmd.CreateParameter();
                var paramTank1Size = cmd.CreateParameter();
                var paramTank2Size = cmd.CreateParameter();
                var paramTank3Size = cmd.CreateParameter();
                var paramTank4Size = cmd.CreateParameter();
                var paramTank5Size = cmd.CreateParameter();
                var paramTankSizeUnits = cmd.CreateParameter();
                var paramConfigurationType = cmd.CreateParameter();
                var paramTank1Operation = cmd.CreateParameter();
                var paramTank2Operation = cmd.CreateParameter();
                var paramTank3Operation = cmd.CreateParameter();
                var paramTank4Operation = cmd.CreateParameter();
                var paramTank5Operation = cmd.CreateParameter();
                var paramTank1Product = cmd.CreateParameter();
                var paramTank2Product = cmd.CreateParameter();
                var paramTank3Product = cmd.CreateParameter();
                var paramTank4Product = cmd.CreateParameter();
                var paramTank5Product = cmd.CreateParameter();
                var paramTank1Pct = cmd.CreateParameter();
                var paramTank2Pct = cmd.CreateParameter();
                var paramTank3Pct = cmd.CreateParameter();
                var paramTank4Pct = cmd.CreateParameter();
                var paramTank5Pct = cmd.CreateParameter();
                var paramTank1FertPlacement = cmd.CreateParameter();
                var paramTank2FertPlacement = cmd.CreateParameter();
                var paramTank3FertPlacement = cmd.CreateParameter();
                var paramTank4FertPlacement = cmd.CreateParameter();
                var paramTank5FertPlacement = cmd.CreateParameter();
                var paramDeleted = cmd.CreateParameter();
                var paramAirCartMachineControllerID = cmd.CreateParameter();
                var paramTank1Rate = cmd.CreateParameter();
                var paramTank2Rate = cmd.CreateParameter();
                var paramTank3Rate = cmd.CreateParameter();
                var paramTank4Rate = cmd.CreateParameter();
                var paramTank5Rate = cmd.CreateParameter();

                paramAirCartTankConfigurationID.ParameterName = "@aircarttankconfigurationid";
                paramAirCartTemplateTankConfigurationID.ParameterName = "@aircarttemplatetankconfigurationid";
                paramAirCartID.ParameterName = "@aircartid";
                paramDescription.ParameterName = "@description";
                paramTank1Size.ParameterName = "@tank1size";
                paramTank2Size.ParameterName = "@tank2size";
                paramTank3Size.ParameterName = "@tank3size";
                paramTank4Size.ParameterName = "@tank4size";
                paramTank5Size.ParameterName = "@tank5size";
                paramTankSizeUnits.ParameterName = "@tanksizeunits";
                paramConfigurationType.ParameterName = "@configurationtype";
                paramTank1Operation.ParameterName = "@tank1operation";
                paramTank2Operation.ParameterName = "@tank2operation";
                paramTank3Operation.ParameterName = "@tank3operation";
                paramTank4Operation.ParameterName = "@tank4operation";
                paramTank5Operation.ParameterName = "@tank5operation";
                paramTank1Product.ParameterName = "@tank1product";
                paramTank2Product.ParameterName = "@tank2product";
                paramTank3Product.ParameterName = "@tank3product";
                paramTank4Product.ParameterName = "@tank4product";
                paramTank5Product.ParameterName = "@tank5product";
                paramTank1Pct.ParameterName = "@tank1pct";
                paramTank2Pct.ParameterName = "@tank2pct";
                paramTank3Pct.ParameterName = "@tank3pct";
                paramTank4Pct.ParameterName = "@tank4pct";
                paramTank5Pct.ParameterName = "@tank5pct";
                paramTank1FertPlacement.ParameterName = "@tank1fertplacement";
                paramTank2FertPlacement.ParameterName = "@tank2fertplacement";
                paramTank3FertPlacement.ParameterName = "@tank3fertplacement";
                paramTank4FertPlacement.ParameterName = "@tank4fertplacement";
                paramTank5FertPlacement.ParameterName = "@tank5fertplacement";
                paramDeleted.ParameterName = "@deleted";
                paramAirCartMachineControllerID.ParameterName = "@aircartmachinecontrollerid";
                paramTank1Rate.ParameterName = "@tank1rate";
                paramTank2Rate.ParameterName = "@tank2rate";
                paramTank3Rate.ParameterName = "@tank3rate";
                paramTank4Rate.ParameterName = "@tank4rate";
                paramTank5Rate.ParameterName = "@tank5rate";

                // This Add order defines indices 0 to 37. For example, index 1 is the template
                // configuration ID, index 2 is the air cart ID, and index 32 is the machine
                // controller ID even though its column comes fourth in the SQL.
                cmd.Parameters.Add(paramAirCartTankConfigurationID);
                cmd.Parameters.Add(paramAirCartTemplateTankConfigurationID);
                cmd.Parameters.Add(paramAirCartID);
                cmd.Parameters.Add(paramDescription);
                cmd.Parameters.Add(paramTank1Size);
                cmd.Parameters.Add(paramTank2Size);
                cmd.Parameters.Add(paramTank3Size);
                cmd.Parameters.Add(paramTank4Size);
                cmd.Parameters.Add(paramTank5Size);
                cmd.Parameters.Add(paramTankSizeUnits);
                cmd.Parameters.Add(paramConfigurationType);
                cmd.Parameters.Add(paramTank1Operation);
                cmd.Parameters.Add(paramTank2Operation);
                cmd.Parameters.Add(paramTank3Operation);
                cmd.Parameters.Add(paramTank4Operation);
                cmd.Parameters.Add(paramTank5Operation);
                cmd.Parameters.Add(paramTank1Product);
                cmd.Parameters.Add(paramTank2Product);
                cmd.Parameters.Add(paramTank3Product);
                cmd.Parameters.Add(paramTank4Product);
                cmd.Parameters.Add(paramTank5Product);
                cmd.Parameters.Add(paramTank1Pct);
                cmd.Parameters.Add(paramTank2Pct);
                cmd.Parameters.Add(paramTank3Pct);
                cmd.Parameters.Add(paramTank4Pct);
                cmd.Parameters.Add(paramTank5Pct);
                cmd.Parameters.Add(paramTank1FertPlacement);
                cmd.Parameters.Add(paramTank2FertPlacement);
                cmd.Parameters.Add(paramTank3FertPlacement);
                cmd.Parameters.Add(paramTank4FertPlacement);
                cmd.Parameters.Add(paramTank5FertPlacement);
                cmd.Parameters.Add(paramDeleted);
                cmd.Parameters.Add(paramAirCartMachineControllerID);
                cmd.Parameters.Add(paramTank1Rate);
                cmd.Parameters.Add(paramTank2Rate);
                cmd.Parameters.Add(paramTank3Rate);
                cmd.Parameters.Add(paramTank4Rate);
                cmd.Parameters.Add(paramTank5Rate);

            }
            // Values are set by index on every call, whether the command was reused or not. Each
            // index must match the Add order above, so a new column needs its parameter and its
            // value at the same position.
            cmd.Parameters[0].Value = AirCartTankConfigurationID;
            cmd.Parameters[1].Value = AirCartTemplateTankConfigurationID;
            cmd.Parameters[2].Value = AirCartID;
            cmd.Parameters[3].Value = Description;
            cmd.Parameters[4].Value = Tank1Size;
            cmd.Parameters[5].Value = Tank2Size;
            cmd.Parameters[6].Value = Tank3Size;
            cmd.Parameters[7].Value = Tank4Size;
            cmd.Parameters[8].Value = Tank5Size;
            cmd.Parameters[9].Value = TankSizeUnits;
            cmd.Parameters[10].Value = ConfigurationType;
            cmd.Parameters[11].Value = Tank1Operation;
            cmd.Parameters[12].Value = Tank2Operation;
            cmd.Parameters[13].Value = Tank3Operation;
            cmd.Parameters[14].Value = Tank4Operation;
            cmd.Parameters[15].Value = Tank5Operation;
            cmd.Parameters[16].Value = Tank1Product;
            cmd.Parameters[17].Value = Tank2Product;
            cmd.Parameters[18].Value = Tank3Product;
            cmd.Parameters[19].Value = Tank4Product;
            cmd.Parameters[20].Value = Tank5Product;
            cmd.Parameters[21].Value = Tank1Pct;
            cmd.Parameters[22].Value = Tank2Pct;
            cmd.Parameters[23].Value = Tank3Pct;
            cmd.Parameters[24].Value = Tank4Pct;
            cmd.Parameters[25].Value = Tank5Pct;
            cmd.Parameters[26].Value = Tank1FertPlacement;
            cmd.Parameters[27].Value = Tank2FertPlacement;
            cmd.Parameters[28].Value = Tank3FertPlacement;
            cmd.Parameters[29].Value = Tank4FertPlacement;
            cmd.Parameters[30].Value = Tank5FertPlacement;
            // Deleted is stored as a long: true gives 1 and false gives 0.
            long param31val = Deleted ? 1 : 0;
            cmd.Parameters[31].Value = param31val;
            cmd.Parameters[32].Value = AirCartMachineControllerID;
            cmd.Parameters[33].Value = Tank1Rate;
            cmd.Parameters[34].Value = Tank2Rate;
            cmd.Parameters[35].Value = Tank3Rate;
            cmd.Parameters[36].Value = Tank4Rate;
            cmd.Parameters[37].Value = Tank5Rate;
            // Runs one statement per row; any database error propagates to the caller.
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Compares only table names, using StringLogicalComparer. Two rows with the default
        /// TableName return 0, so after sorting, rows of the same table sit next to each other,
        /// where one prepared command can serve them all.
        /// </summary>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(TableName, baserow2.TableName);
        }
    }
}
