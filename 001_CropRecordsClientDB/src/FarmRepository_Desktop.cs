/*
 * Implements IFarmRepository for the desktop client, and most methods simply forward to the
 * matching method on the IFarm passed in. DeletedFields, FarmHasOverdueSoilSamples and
 * GetDefaultSoilSamplingDepthSettings instead query SQLite directly through acs.UserDBInfo's
 * connection string. Each of those opens its own connection inside a lock on
 * typeof(DatabaseLocker), fills a DataTable through SRSQLiteDataAdapter, then reads or maps the
 * rows. The only shared state is the data context given to the constructor, whose UserDBInfo also
 * goes to every model object built here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRRepo]
    public class FarmRepository_Desktop : IFarmRepository
    {
        /// <summary>
        /// Supplies UserDBInfo, used both for connection strings and as the constructor argument of
        /// every Farm_Desktop, Field and FarmSoilSamplingDefault this class creates.
        /// </summary>
        private CRDataContext acs;

        public FarmRepository_Desktop(CRDataContext dataContext)
        {
            acs = dataContext;
        }

        public IFarm GetByID(Guid id)
        {
            // Builds the farm object from the id without checking here whether such a farm exists.
            return new Farm_Desktop(acs.UserDBInfo, id);
        }

        public IFarm CreateNew()
        {
            // Same constructor path as GetByID but with no id argument.
            return new Farm_Desktop(acs.UserDBInfo);
        }

        public bool Save(IFarm farm)
        {
            // Persistence is left to the farm object itself, and its result is passed through
            // unchanged.
            return (farm.Save());
        }

        public List<IField> Fields(IFarm farm)
        {
            return farm.IFields();
        }

        public List<IField> FieldsPlanted(IFarm farm, bool includeFieldsPlantedByOtherFarms)
        {
            return farm.IFieldsPlanted(includeFieldsPlantedByOtherFarms);
        }

        public List<IField> FieldsPlanted(IFarm farm, int cropYear, bool includeFieldsPlantedByOtherFarms)
        {
            return farm.IFieldsPlanted(cropYear, includeFieldsPlantedByOtherFarms);
        }

        public List<ICropPlanting> GetCropPlantingsForCropYear(IFarm farm, int cropYear)
        {
            return farm.IGetCropPlantingsForCropYear(cropYear);
        }


        public List<IFarmSeedRateCalc> SeedRates(IFarm farm, int cropYear)
        {
            return farm.ISeedRates(cropYear);
        }

        public List<IEquipment> AirSeeders(IFarm farm)
        {
            return farm.IAirSeeders();
        }

        public List<IEquipment> FertilizerApplicators(IFarm farm)
        {
            return farm.IFertilizerApplicators();
        }

        public IProductPrice GetNPriceForCropYear(IFarm farm, int cropYear, Season season)
        {
            return farm.IGetNPriceForCropYear(cropYear, season);
        }

        public IFarmContact GetFarmContactById(IFarm farm, Guid contactId)
        {
            return (farm.FarmContact(contactId));
        }

        public List<ICropPlanting> CropPlantingsForCropYear(IFarm farm, int cropYear)
        {
            return (farm.CropPlantingsForCropYear(cropYear));
        }

        /// <summary>
        /// Collects the distinct crop years of the farm's plantings, newest first; for plantings in
        /// 2021, 2023 and 2021 it returns [2023, 2021], and it returns an empty list when there are
        /// no plantings.
        /// </summary>
        public IEnumerable<int> CropYears(IFarm farm)
        {
            List<int> years = new List<int>();

            foreach (ICropPlanting cp in CropPlantings(farm))
            {
                // The Contains test keeps each year once; it is a linear scan per planting, which
                // is fine for the small number of distinct years.
                if (!years.Contains(cp.CropYear))
                {
                    years.Add(cp.CropYear);
                }
            }

            // Sorting ascending and then reversing yields descending order.
            years.Sort();
            years.Reverse();

            return years;
        }

        public List<ICropPlanting> CropPlantings(IFarm farm)
        {
            return farm.ICropPlantings();
        }

        /// <summary>
        /// Returns fields marked deleted in the fields table whose link to this farm in
        /// farmfieldsettings is still not deleted, so a field removed from the farm's link table is
        /// not listed; the list is empty when nothing matches.
        /// </summary>
        public List<IField> DeletedFields(IFarm farm)
        {
            List<IField> fieldList = new List<IField>();
            string sql = @"SELECT fields.* FROM farmfieldsettings INNER JOIN fields on farmfieldsettings.fieldid = fields.fieldid and farmfieldsettings.deleted=0 WHERE fields.deleted=1 and farmfieldsettings.farmid=@farmid";
            // Locking the shared type object serializes this access with any other code that locks
            // typeof(DatabaseLocker), and the connection is opened and closed entirely inside it.
            lock (typeof(DatabaseLocker))
            {
                using (var connection = new System.Data.SQLite.SQLiteConnection(acs.UserDBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new System.Data.SQLite.SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farm.FarmID);

                        using (var dataTable = new DataTable())
                        {
                            using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, null))
                            {
                                adapter.Fill(dataTable);

                                // Rows are reordered by fieldname through the helper before
                                // mapping, so the returned list follows that order rather than the
                                // order the query returned.
                                using (DataTable sortedTable = CropRecordsPCL.Helper.DataTable_Helper.ToNaturalNumericOrder(dataTable, "fieldname"))
                                {
                                    if (sortedTable.Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in sortedTable.Rows)
                                        {
                                            // Fields are built with UserDBInfo, the same database
                                            // the query reads through.
                                            Field newField = new Field(acs.UserDBInfo);
                                            newField.LoadFromDataRow(dr);
                                            fieldList.Add(newField);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    connection.Close();
                }
            }

            return fieldList;
        }

        /// <summary>
        /// Returns true if the farm has at least one non-deleted sample for the lab value named in
        /// the query that has a sampled date set, has not been received by the lab, and was sampled
        /// before the cutoff.
        /// </summary>
        public bool FarmHasOverdueSoilSamples(Guid farmID, int dayThreshold)
        {
            bool returnValue = false;

            // The cutoff uses local time; with dayThreshold 14 it is now minus 14 ×
            // 864,000,000,000 ticks, and 0 puts the cutoff at the current moment.
            var earlyDateTicks = DateTime.Now.Ticks - TimeSpan.TicksPerDay * dayThreshold;

            string sql = @"SELECT * FROM soilsamples 
                            WHERE farmid=@farmid
                          AND deleted=0 
                           AND receivedbylabticks=0 
                           AND sampleddateticks!=0 
                           AND lab='TelveVex'
                           AND sampleddateticks < @sampleddateticks";

            lock (typeof(DatabaseLocker))
            {
                using (var connection = new System.Data.SQLite.SQLiteConnection(acs.UserDBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new System.Data.SQLite.SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farmID.ToString());
                        command.Parameters.AddWithValue("@sampleddateticks", earlyDateTicks);

                        using (var dataTable = new DataTable())
                        {
                            using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, null))
                            {
                                adapter.Fill(dataTable);
                                // Only the presence of a row matters; the row contents are not
                                // read.
                                if (dataTable.Rows.Count > 0)
                                {
                                    returnValue = true;
                                }
                            }
                        }
                    }

                    connection.Close();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Never returns null: when no non-deleted row exists for the farm, a freshly constructed
        /// FarmSoilSamplingDefault is returned.
        /// </summary>
        public IFarmSoilSamplingDefault GetDefaultSoilSamplingDepthSettings(IFarm farm)
        {
            //default values if not found
            FarmSoilSamplingDefault returnValue = new FarmSoilSamplingDefault(acs.UserDBInfo);

            string sql = @"SELECT * FROM farmsoilsamplingdefaults 
                            WHERE farmid=@farmid
                          AND deleted=0";

            lock (typeof(DatabaseLocker))
            {
                using (var connection = new System.Data.SQLite.SQLiteConnection(acs.UserDBInfo.ConnectionString))
                {
                    connection.Open();

                    using (var command = new System.Data.SQLite.SQLiteCommand(sql, connection))
                    {
                        command.Parameters.AddWithValue("@farmid", farm.FarmID.ToString());

                        using (var dataTable = new DataTable())
                        {
                            using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(command, null))
                            {
                                adapter.Fill(dataTable);
                                if (dataTable.Rows.Count > 0)
                                {
                                    // Only the first row is loaded; the query has no ORDER BY, so
                                    // if several rows match, which one comes first is up to
                                    // SQLite.
                                    FarmSoilSamplingDefault r = new FarmSoilSamplingDefault(acs.UserDBInfo);
                                    r.LoadFromDataRow(dataTable.Rows[0]);
                                    returnValue = r;
                                }
                            }
                        }
                    }

                    connection.Close();
                }
            }

            return returnValue;
        }
    }
}
