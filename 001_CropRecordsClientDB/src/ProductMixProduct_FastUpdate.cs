using System;
using CropRecordsClientDB;
using System.Data.SQLite;
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
#if (NETFX_CORE)
using Windows.System.Threading;
#else
#endif
namespace CropRecordsClientDB
{
    public class ProductMixProduct_FastUpdate : IBaseRow_FastUpdate
    {
        #region Public Variables
        public Guid ProductMixProductID;
        public Guid ProductMixID;
        public Guid HerbicideID;
        public string Herbicide;
        public string Rate;
        public string RateType;
        public string Notes;
        public string HoursRainFast;
        public string HerbicideGroup;
        public Int64 SortOrder;
        public bool Deleted;
        #endregion
        #region UniqueRowID
        public Guid UniqueRowID
        {
            get
            {
                return ProductMixProductID;
            }
        }
        #endregion
        #region TableName
        public string TableName { get; set; }
        #endregion
        #region FastInsert2
        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite cswSQLite = (CommandWrapperSQLite)commandWrapper;
            SQLiteCommand cCommand = cswSQLite.Cmd1;
            if (ReuseCommand == false)
            {
                if (cswSQLite.Cmd1 == null)
                {
                    cswSQLite.Cmd1 = cswSQLite.Connection.CreateCommand();
                }
                else
                {
                    cswSQLite.Cmd1.Dispose();
                    cswSQLite.Cmd1 = cswSQLite.Connection.CreateCommand();
                }
                cCommand = cswSQLite.Cmd1;
                cCommand.Parameters.Clear();

                string sSQLInsert = "INSERT OR REPLACE INTO productmixproducts (productmixproductid,productmixid,herbicideid,herbicide,rate,ratetype,notes,hoursrainfast,herbicidegroup,sortorder,deleted) VALUES (@productmixproductid,@productmixid,@herbicideid,@herbicide,@rate,@ratetype,@notes,@hoursrainfast,@herbicidegroup,@sortorder,@deleted);";
                cCommand.CommandText = sSQLInsert;
                SQLiteParameter productmixproductidParameter = cCommand.CreateParameter();
                SQLiteParameter productmixidParameter = cCommand.CreateParameter();
                SQLiteParameter herbicideidParameter = cCommand.CreateParameter();
                SQLiteParameter herbicideParameter = cCommand.CreateParameter();
                SQLiteParameter rateParameter = cCommand.CreateParameter();
                SQLiteParameter ratetypeParameter = cCommand.CreateParameter();
                SQLiteParameter notesParameter = cCommand.CreateParameter();
                SQLiteParameter hoursrainfastParameter = cCommand.CreateParameter();
                SQLiteParameter herbicidegroupParameter = cCommand.CreateParameter();
                SQLiteParameter sortorderParameter = cCommand.CreateParameter();
                SQLiteParameter deletedParameter = cCommand.CreateParameter();

                productmixproductidParameter.ParameterName = "@productmixproductid";
                productmixidParameter.ParameterName = "@productmixid";
                herbicideidParameter.ParameterName = "@herbicideid";
                herbicideParameter.ParameterName = "@herbicide";
                rateParameter.ParameterName = "@rate";
                ratetypeParameter.ParameterName = "@ratetype";
                notesParameter.ParameterName = "@notes";
                hoursrainfastParameter.ParameterName = "@hoursrainfast";
                herbicidegroupParameter.ParameterName = "@herbicidegroup";
                sortorderParameter.ParameterName = "@sortorder";
                deletedParameter.ParameterName = "@deleted";
                cCommand.Parameters.Add(productmixproductidParameter);
                cCommand.Parameters.Add(productmixidParameter);
                cCommand.Parameters.Add(herbicideidParameter);
                cCommand.Parameters.Add(herbicideParameter);
                cCommand.Parameters.Add(rateParameter);
                cCommand.Parameters.Add(ratetypeParameter);
                cCommand.Parameters.Add(notesParameter);
                cCommand.Parameters.Add(hoursrainfastParameter);
                cCommand.Parameters.Add(herbicidegroupParameter);
                cCommand.Parameters.Add(sortorderParameter);
                cCommand.Parameters.Add(deletedParameter);
            }
            cCommand.Parameters[0].Value = ProductMixProductID;
            cCommand.Parameters[1].Value = ProductMixID;
            cCommand.Parameters[2].Value = HerbicideID;
            cCommand.Parameters[3].Value = Herbicide;
            cCommand.Parameters[4].Value = Rate;
            cCommand.Parameters[5].Value = RateType;
            cCommand.Parameters[6].Value = Notes;
            cCommand.Parameters[7].Value = HoursRainFast;
            cCommand.Parameters[8].Value = HerbicideGroup;
            cCommand.Parameters[9].Value = SortOrder;
            long lDelete = (this.Deleted ? 1 : 0);
            cCommand.Parameters[10].Value = lDelete;
            cCommand.ExecuteNonQuery();
        }
        #endregion
        #region Implementation of IComparable<in IBaseRow_FastUpdate>
        /// <summary>
        /// Compares The Current object Table Insert Order to Another baserow's table order
        /// </summary>
        /// <param name="baserow2"></param>
        /// <returns>
        /// A signed number indicating the relative values of this instance and value: 
        /// Less than zero   This instance is less than value. 
        /// Zero This instance is equal to value.
        /// Greater than zero  This instance is greater than value.
        /// </returns>
        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            return StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
        #endregion
    }
}
