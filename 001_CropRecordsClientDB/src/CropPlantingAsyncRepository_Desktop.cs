/*
 * Reads one farm's crop plantings from the local SQLite user database, filtered by crop year, and
 * wraps each planting in a DTO with one variety entry built from its crops-planted text. The
 * repository takes the shared data context. Its UserDBInfo supplies both the connection string and
 * the descriptor given to each loaded CropPlanting. Every other interface member throws
 * NotSupportedException, so ForFarm is the only usable call. A legacy history record class sorts
 * by operation date.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class CropPlantingAsyncRepository_Desktop :
        ICropPlantingAsyncRepository, IAsyncRepository<ICropPlantingProperties>
    {
        /// <summary>
        /// Shared context; only its UserDBInfo is read here.
        /// </summary>
        private readonly CRDataContext _dataContext;

        public CropPlantingAsyncRepository_Desktop(CRDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// Only the years of the planted range are used, so a range from March 2021 to February
        /// 2022 matches crop years 2021 and 2022 inclusive, whatever the months. Rows must also be
        /// active and match the deleted flag.
        /// </summary>
        public async Task<IEnumerable<CropPlantingWithVarietiesDto>> ForFarm(
            Guid farmId, DateRange planted, bool deleted = false, CancellationToken? cancellationToken = default)
        {
            var results = new List<CropPlantingWithVarietiesDto>();
            var dbinfo = _dataContext.UserDBInfo;
            var startYear = planted.StartDate.Year;
            var endYear = planted.EndDate.Year;

            // A new connection is opened on each call and disposed with the command when the
            // method exits.
            await using var connection = new SQLiteConnection(dbinfo.ConnectionString);
            connection.Open();

            var sql = @"
            SELECT * FROM cropplantings
            WHERE farmid = @farmid AND deleted = @deleted AND active = 1
            AND cropyear >= @startYear AND cropyear <= @endYear";

            await using var cmd = new SQLiteCommand(sql, connection);
            cmd.Parameters.AddWithValue("@farmid", farmId);
            // The deleted column is compared as an integer, so the flag is mapped to 1 or 0.
            cmd.Parameters.AddWithValue("@deleted", deleted ? 1 : 0);
            cmd.Parameters.AddWithValue("@startYear", startYear);
            cmd.Parameters.AddWithValue("@endYear", endYear);

            // The adapter buffers every matching row into the table before any planting is built.
            using var dt = new DataTable();
            using var adapter = new SQLiteDataAdapter(cmd);
            adapter.Fill(dt);

            foreach (DataRow row in dt.Rows)
            {
                // Each planting is given the user database descriptor and then filled from its
                // row.
                var planting = new CropPlanting(dbinfo);
                planting.LoadFromDataRow(row);

                // This one string fills both the variety name and the crop name below.
                var cropVarietyName = CropPlantingManager.CropsPlantedString(planting);
                
                // Each result holds exactly one VarietyPlantingDto with empty variety strings, so
                // callers get the crops text through CropVarietyName and CropName.
                results.Add(new CropPlantingWithVarietiesDto
                {
                    Planting = planting.ToDto(),
                    VarietyPlantings = new List<VarietyPlantingDto>
                    {
                        new VarietyPlantingDto
                        {
                            Planting = new CropPlantingVarietyDto
                            {
                                 CropVarietyName = cropVarietyName,
                            },
                            Variety = new CropVarietyDto
                            {
                                CropAndVarietyString = "",
                                CropAndVarietyString2 = ""
                            },
                            Crop = new CropDto
                            {
                                 CropName = cropVarietyName
                            }
                        }
                    }
                });
            }

            // An empty list comes back when no rows match.
            return results;
        }

        /// <summary>
        /// Zone yields are not available from this repository, and calling this throws.
        /// </summary>
        public Task<Dictionary<Guid, IEnumerable<ICropPlantingZoneYieldProperties>>> ZoneYields(HashSet<Guid> cropPlantingIds, CancellationToken? cancellationToken = null)
        {
            throw new NotSupportedException();
        }

        #region IAsyncRepository

        /// <summary>
        /// Every IAsyncRepository member in this region throws NotSupportedException.
        /// </summary>
        public Task<ICropPlantingProperties> ConstructAsync()
        {
            throw new NotSupportedException();
        }

        public Task<bool> SaveAsync(ICropPlantingProperties obj)
        {
            throw new NotSupportedException();
        }

        public Task<bool> DeleteAsync(ICropPlantingProperties obj)
        {
            throw new NotSupportedException();
        }

        public Task<(bool, ICropPlantingProperties)> CreateFromAsync(ICropPlantingProperties instance, bool includeId = false)
        {
            throw new NotSupportedException();
        }

        public Task<(bool, ICropPlantingProperties)> UpdateFromAsync(Guid id, ICropPlantingProperties instance)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<ICropPlantingProperties>> BulkUpdateFromAsync(IEnumerable<ICropPlantingProperties> targets)
        {
            throw new NotSupportedException();
        }

        public Task<ICropPlantingProperties> GetAsync(Guid id, bool returnDeleted = false)
        {
            throw new NotSupportedException();
        }

        public Task<ICropPlantingProperties> GetByIdAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public IAsyncEnumerable<ICropPlantingProperties> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = default)
        {
            throw new NotSupportedException();
        }
        #endregion
    }

    #region legacy

    /// <summary>
    /// Sorting a list of these puts entries in ascending OperationDate order, and entries left at
    /// DateTime.MinValue come first. CompareTo reads its argument directly, so comparing with null
    /// throws.
    /// </summary>
    public class CropPlantingHistoryStruct : IComparable<CropPlantingHistoryStruct>
    {
        public CropPlantingHistoryType OperationType;
        public Guid OperationID = Guid.Empty;
        public string Operator = "";
        public DateTime OperationDate = DateTime.MinValue;
        public string Description = "";
        public int CompareTo(CropPlantingHistoryStruct object2)
        {
            return OperationDate.CompareTo(object2.OperationDate);
        }
    }
    #endregion
}
