/*
 * Reads product prices from the user database, by price list or by what a farm may use, and
 * returns ProductPrice objects filled by LoadFromDataRow. Each query opens its own connection from
 * the data context's UserDBInfo, fills a DataTable and builds one object per row.
 * GetPricesForSpecificProducts runs the per-product farm query once for each product in turn. The
 * remaining interface members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    [SRDISingletonAsInterfaces]
    public partial class ProductPriceAsyncRepository_Desktop : IProductPriceAsyncRepository
    {
        /// <summary>
        /// Supplies UserDBInfo, which is read again on every query.
        /// </summary>
        private CRDataContext _DataContext;

        public ProductPriceAsyncRepository_Desktop(CRDataContext dataContext)
        {
            this._DataContext = dataContext;
        }

        /// <summary>
        /// Gets a list of ProductPrices by pricelistid
        /// </summary>
        /// <returns>An IEnumerable of ProductPrices</returns>
        public async Task<IEnumerable<IProductPriceProperties>> ForPriceList(Guid priceListId, CancellationToken? cancellationToken = null, bool deleted = false)
        {
            var Products = new List<IProductPriceProperties>();
            var dbInfo = _DataContext.UserDBInfo;
            // The deleted flag selects one side only: false returns rows with deleted = 0, and
            // true returns rows with deleted = 1.
            var commandText = "SELECT * FROM productprices WHERE pricelistid=@pricelistid AND deleted=@deleted";

            // await using disposes the connection, and below it the command, asynchronously when
            // the method ends.
            await using var connection = new System.Data.SQLite.SQLiteConnection(dbInfo.ConnectionString);
            connection.Open();
            await using var cmd = new System.Data.SQLite.SQLiteCommand(commandText, connection);

            cmd.Parameters.AddWithValue("@pricelistid", priceListId);
            cmd.Parameters.AddWithValue("@deleted", deleted ? 1 : 0);

            // Execute query
            using var dt = new System.Data.DataTable();
            using var da = new System.Data.SQLite.SQLiteDataAdapter(cmd);
            // Fill runs the query and loads every row before any object is built.
            da.Fill(dt);

            // Process results
            foreach (System.Data.DataRow row in dt.Rows)
            {
                // Each row becomes a ProductPrice bound to the same dbInfo as the query.
                var product = new ProductPrice(dbInfo);
                product.LoadFromDataRow(row);
                Products.Add(product);
            }

            connection.Close();
            return Products;
        }

        /// <summary>
        /// Returns the prices of one product from lists the farm may use. The price, the list and
        /// the permission row must all be undeleted, the list and the permission must be active,
        /// and the permission's partyid must equal farmId.
        /// </summary>
        public async Task<IEnumerable<IProductPriceProperties>> GetAllPricesForProductByFarm(
            Guid farmId,
            Guid productId,
            CancellationToken? cancellationToken)
        {
            var results = new List<IProductPriceProperties>();
            var dbInfo = _DataContext.UserDBInfo;

            await using var connection = new System.Data.SQLite.SQLiteConnection(dbInfo.ConnectionString);
            connection.Open();

            // Because of the joins, a price appears once per matching permission row, so two
            // active permissions for the same list and farm return that price twice.
            await using var cmd = new System.Data.SQLite.SQLiteCommand(@"
            SELECT pp.* FROM productprices pp
            INNER JOIN pricelists pl ON pp.pricelistid = pl.pricelistid
            INNER JOIN pricelistpermissions plp ON pl.pricelistid = plp.pricelistid
            WHERE pp.productid = @productid AND pp.deleted = 0 AND pl.deleted = 0 AND pl.active = 1
            AND plp.deleted = 0 AND plp.active = 1 AND plp.partyid = @farmid", connection);

            cmd.Parameters.AddWithValue("@productid", productId);
            cmd.Parameters.AddWithValue("@farmid", farmId);

            using var dt = new System.Data.DataTable();
            using var da = new System.Data.SQLite.SQLiteDataAdapter(cmd);
            da.Fill(dt);

            foreach (System.Data.DataRow row in dt.Rows)
            {
                var product = new ProductPrice(dbInfo);
                product.LoadFromDataRow(row);
                results.Add(product);
            }

            return results;
        }

        /// <summary>
        /// The prices the farm can use for each of the products, one product after the other.
        /// </summary>
        public async Task<IEnumerable<IProductPriceProperties>> GetPricesForSpecificProducts(Guid farmId, IEnumerable<Guid> productIds, CancellationToken? cancellationToken)
        {
            // Queries run one after another and the results are joined in productIds order. An
            // empty sequence gives an empty list, and a repeated ID repeats its prices.
            var results = new List<IProductPriceProperties>();
            foreach (var productId in productIds)
            {
                // ConfigureAwait(false) lets each continuation run without returning to the
                // caller's context.
                results.AddRange(await GetAllPricesForProductByFarm(farmId, productId, cancellationToken).ConfigureAwait(false));
            }
            return results;
        }

        #region IAsyncRepository

        /// <summary>
        /// Every member in this region throws NotSupportedException.
        /// </summary>
        public Task<IProductPriceProperties> ConstructAsync()
        {
            throw new NotSupportedException();
        }

        public Task<bool> SaveAsync(IProductPriceProperties obj)
        {
            throw new NotSupportedException();
        }

        public Task<bool> DeleteAsync(IProductPriceProperties obj)
        {
            throw new NotSupportedException();
        }

        public Task<(bool, IProductPriceProperties)> CreateFromAsync(IProductPriceProperties instance, bool includeId = false)
        {
            throw new NotSupportedException();
        }

        public Task<(bool, IProductPriceProperties)> UpdateFromAsync(Guid id, IProductPriceProperties instance)
        {
            throw new NotSupportedException();
        }

        public Task<IEnumerable<IProductPriceProperties>> BulkUpdateFromAsync(IEnumerable<IProductPriceProperties> targets)
        {
            throw new NotSupportedException();
        }

        public Task<IProductPriceProperties> GetAsync(Guid id, bool returnDeleted = false)
        {
            throw new NotSupportedException();
        }

        public Task<IProductPriceProperties> GetByIdAsync(Guid id)
        {
            throw new NotSupportedException();
        }

        public IAsyncEnumerable<IProductPriceProperties> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = null)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
