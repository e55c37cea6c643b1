/*
 * Extension methods that answer questions about a ProductMix from related data. Write access is
 * delegated to Company_Manager using the mix's Company property. ProductMixProducts reads the IDs
 * of the mix's non-deleted products from SQLite in sort order, then builds a ProductMixProduct for
 * each. ProductsString joins those products' HerbicideNameAndRate values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;

namespace CropRecordsClientDB
{
    public static class ProductMix_Manager
    {
        /// <summary>
        /// Write access follows the mix's company.
        /// </summary>
        public static bool UserHasWriteAccess(this ProductMix productMix, Contact contact)
        {
            return Company_Manager.UserHasWriteAccess(productMix.Company, contact);
        }

        public static string ProductsString(this ProductMix productMix)
        {
            // Each call re-reads the products, so the string reflects the database at the time of
            // the call.
            List<ProductMixProduct> pmps = productMix.ProductMixProducts();

            List<string> pmpStrings = new List<string>();
            foreach (var pmp in pmps)
            {
                pmpStrings.Add(pmp.HerbicideNameAndRate);
            }
            // Items are joined with ", ": two products give "A, B", and none gives an empty
            // string.
            return string.Join(", ", pmpStrings.ToArray());
        }

        public static List<ProductMixProduct> ProductMixProducts(this ProductMix productMix)
        {
            List<ProductMixProduct> retList = new List<ProductMixProduct>();
            List<Guid> pmpIDs = new List<Guid>();
            // Rows with deleted set are left out, and sortorder fixes the order of the result.
            const string cmdTextClient = @"SELECT productmixproductid FROM productmixproducts WHERE (deleted = 0) and productmixid=@productmixid ORDER BY sortorder";
            using (SQLiteConnection conn = new SQLiteConnection(productMix.DBInfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(cmdTextClient, conn))
                {
                    cmd.Parameters.AddWithValue("@productmixid", productMix.ProductMixID);

                    using (var dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(cmd, productMix.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // The column is cast directly to Guid here, whereas
                                    // ProductMix.Load parses the string form.
                                    Guid productMixProductID = (Guid)dr["productmixproductid"];
                                    pmpIDs.Add(productMixProductID);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }

            // The product objects are built after the query connection is closed, so that
            // connection is not held while each one is constructed.
            foreach (var pm_id in pmpIDs)
            {
                retList.Add(new ProductMixProduct(productMix.DBInfo, pm_id));
            }

            return retList;
        }

        
    }
}
