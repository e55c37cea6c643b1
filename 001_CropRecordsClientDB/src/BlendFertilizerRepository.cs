/*
 * Reads blend fertilizer rows from the user's SQLite database and returns one BlendFertilizer per
 * row found, each built from the row's id and the same DBInfo. GetByBlend filters by a single
 * blend, and GetByFarmId reaches every blend of a farm through a join on blends. Both leave out
 * obsolete rows and match the deleted flag exactly, so false returns only live rows and true
 * returns only deleted ones. Every other repository member throws NotSupportedException, which
 * leaves this type read-only. Each query opens and closes its own connection, using the connection
 * string from ade.UserDBInfo as read at call time.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;
using System.Threading.Tasks;


namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public class BlendFertilizerRepository : IBlendFertilizerAsyncRepository
    {
        /// <summary>
        /// Data context read afresh on each query. Its UserDBInfo supplies the connection string
        /// and is also handed to every BlendFertilizer built from a result row.
        /// </summary>
        CRDataContext ade;

        public BlendFertilizerRepository(CRDataContext dataContext)
        {
            ade = dataContext;
        }

        /// <summary>
        /// Selects the rows of one blend whose deleted flag equals the argument and that are not
        /// obsolete. Only the blendfertilizerid column of each row is used: each BlendFertilizer is
        /// built from that id and the same DBInfo, in the order the rows come back.
        /// </summary>
        public async Task<IEnumerable<IBlendFertilizerProperties>> GetByBlend(IBlendProperties blend, CancellationToken? cancellationToken, bool deleted = false)
        {
            List<IBlendFertilizerProperties> rslt = new List<IBlendFertilizerProperties>();
            DBInfo dbi = ade.UserDBInfo;

            // A null blend or an empty BlendID yields an empty list without opening a connection.
            if(blend is null || blend.BlendID == Guid.Empty)
            {
                return rslt;
            }

            string qry = "SELECT * FROM blendfertilizers WHERE blendid=@blendid and deleted=@deleted and obsolete=false";
            await using (SQLiteConnection conn = new SQLiteConnection(dbi.ConnectionString))
            {
                conn.Open();

                await using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                {
                    cmd.Parameters.AddWithValue("@blendid", blend.BlendID);
                    cmd.Parameters.AddWithValue("@deleted", deleted);


                    using (DataTable dt = new DataTable())
                    {

                        using (SQLiteDataAdapter adapt = new SQLiteDataAdapter(cmd))
                        {
                            adapt.Fill(dt);

                            foreach (DataRow dr in dt.Rows)
                            {
                                // The unboxing cast needs the provider to return this column as a
                                // Guid; any other stored type throws InvalidCastException.
                                Guid id = (Guid)dr["blendfertilizerid"];
                                BlendFertilizer blendf = new BlendFertilizer(dbi, id);
                                rslt.Add(blendf);
                            }
                            conn.Close();
                            return rslt;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// The blend fertilizers of every blend of the farm, live or deleted as asked; obsolete
        /// rows are always left out.
        /// </summary>
        public async Task<IEnumerable<IBlendFertilizerProperties>> GetByFarmId(Guid farmId, CancellationToken? cancellationToken, bool deleted = false)
        {
            List<IBlendFertilizerProperties> rslt = new List<IBlendFertilizerProperties>();
            DBInfo dbi = ade.UserDBInfo;
            // The inner join drops blend fertilizers whose blend row is missing. Only the blend's
            // farmid is tested, while the deleted and obsolete filters apply to the
            // blendfertilizers row alone.
            string qry = "SELECT blendfertilizers.blendfertilizerid FROM blendfertilizers INNER JOIN blends ON blends.blendid = blendfertilizers.blendid WHERE blends.farmid=@farmid and blendfertilizers.deleted=@deleted and blendfertilizers.obsolete=false";
            await using (SQLiteConnection conn = new SQLiteConnection(dbi.ConnectionString))
            {
                conn.Open();
                await using (SQLiteCommand cmd = new SQLiteCommand(qry, conn))
                {
                    cmd.Parameters.AddWithValue("@farmid", farmId);
                    cmd.Parameters.AddWithValue("@deleted", deleted);
                    using (DataTable dt = new DataTable())
                    using (SQLiteDataAdapter adapt = new SQLiteDataAdapter(cmd))
                    {
                        adapt.Fill(dt);
                        foreach (DataRow dr in dt.Rows)
                        {
                            rslt.Add(new BlendFertilizer(dbi, (Guid)dr["blendfertilizerid"]));
                        }
                    }
                }
                conn.Close();
            }
            return rslt;
        }

        #region IAsyncRepository

        /// <summary>
        /// These interface members are not async, so they throw NotSupportedException directly
        /// rather than return a faulted task; the exception surfaces at the call itself, before any
        /// await.
        /// </summary>
        public Task<IBlendFertilizerProperties> ConstructAsync()
        {
            throw new NotSupportedException();
        }

        public Task<bool> SaveAsync(IBlendFertilizerProperties obj)
        {
            throw new NotSupportedException();
        }

        public Task<bool> DeleteAsync(IBlendFertilizerProperties obj)
        {
            throw new NotSupportedException();
        }

        public Task<(bool, IBlendFertilizerProperties)> CreateFromAsync(IBlendFertilizerProperties instance, bool includeId = false)
        {
            throw new NotSupportedException();
        }

        public Task<(bool, IBlendFertilizerProperties)> UpdateFromAsync(Guid id, IBlendFertilizerProperties instance)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<IBlendFertilizerProperties>> BulkUpdateFromAsync(IEnumerable<IBlendFertilizerProperties> targets)
        {
            throw new NotSupportedException();
        }

        public Task<IBlendFertilizerProperties> GetAsync(Guid id, bool returnDeleted = false)
        {
            throw new NotSupportedException();
        }

        public Task<IBlendFertilizerProperties> GetByIdAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public IAsyncEnumerable<IBlendFertilizerProperties> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = null)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
