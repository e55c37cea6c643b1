/*
 * Creates and loads crop-planting hydrology objects backed by the SQLite user database from the
 * shared context. GetByID and CreateNew only construct the desktop hydrology class with the
 * descriptor and, for GetByID, the id. The crop-year query runs its own SQL and fills one object
 * per returned row.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Business Logic for CropPlantingHydrology based on Getting and Creating the CropPlantingHydrology
    /// </summary>
    [SRDISingletonAsInterfaces]
    public class CropPlantingHydrologyRepository : ICropPlantingHydrologyRepository
    {
        private readonly CRDataContext _dataContext;

        public CropPlantingHydrologyRepository(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        public ICropPlantingHydrology GetByID(Guid id)
        {
            // No query runs here; the id and descriptor go straight to the constructor.
            return new CropPlantingHydrology_Desktop(_dataContext.UserDBInfo, id);
        }

        public ICropPlantingHydrology CreateNew()
        {
            return new CropPlantingHydrology_Desktop(_dataContext.UserDBInfo);
        }

        /// <summary>
        /// Returns hydrologies that have autogeneratewatermaps set and belong to plantings in the
        /// given crop year. Rows are skipped if either the hydrology or its planting is deleted.
        /// The inner join also drops hydrologies that have no matching planting row.
        /// </summary>
        public List<ICropPlantingHydrology> CropPlantingHydrologiesWithAutoGenerateWaterMapsEnabledForCropYear(int cropYear)
        {
            List<ICropPlantingHydrology> ret = new List<ICropPlantingHydrology>();
            var sql = "SELECT cropplantinghydrologies.* FROM cropplantinghydrologies inner join cropplantings on cropplantings.cropplantingid = cropplantinghydrologies.cropplantingid WHERE cropyear=@cropyear and cropplantinghydrologies.deleted=false and cropplantings.deleted=false and autogeneratewatermaps=true";
            using (var connection = new System.Data.SQLite.SQLiteConnection(_dataContext.UserDBInfo.ConnectionString))
            {
                connection.Open();
                using (var cmd = new System.Data.SQLite.SQLiteCommand(sql, connection))
                {
                    // The crop year is bound as a parameter, not built into the SQL text.
                    cmd.Parameters.AddWithValue("@cropyear", cropYear);

                    using (var dt = new System.Data.DataTable())
                    {
                        using (var adapter = new CropRecordsClientDB_Standard.Database.SQLiteWrapper.SRSQLiteDataAdapter(cmd, null))
                        {
                            // Fill buffers every matching row before any object is built.
                            adapter.Fill(dt);

                            // With no rows the list stays empty and is still returned.
                            if (dt.Rows.Count > 0)
                            {
                                foreach (System.Data.DataRow row in dt.Rows)
                                {
                                    // Each object is given the user database descriptor and then
                                    // loaded from its row.
                                    var cp = new CropPlantingHydrology_Desktop(_dataContext.UserDBInfo);
                                    cp.LoadFromDataRow(row);
                                    ret.Add(cp);
                                }
                            }
                            // The connection is closed before returning, and the using blocks
                            // dispose it afterwards.
                            connection.Close();
                            return ret;
                        }
                    }
                }
            }

        }
    }
}
