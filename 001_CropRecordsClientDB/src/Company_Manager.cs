/*
 * Extension methods on Company that read the company's rows from the local SQLite database and
 * turn them into model objects, plus a few static helpers that pass invoice and charge requests
 * through to server-request classes. Most local readers follow the same path. They open a
 * connection from company.DBInfo.ConnectionString and bind the company's CompanyID as a parameter.
 * They fill a DataTable through SRSQLiteDataAdapter with the company's TimingLogger, then build
 * each object from its id and the same DBInfo. Several readers first collect the ids, close the
 * connection, and only then build the objects; a few build them while the connection is still
 * open. The one piece of shared state is the constant farm-id query used by GetCompanyFarmIds.
 */
using CropRecordsClientDB.Models;
using CropRecordsClientDB.Models.VariableRate;
using CropRecordsClientDB_Standard.Database.SQLiteWrapper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Invoices;
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SQLite;
using Newtonsoft.Json;
using CropRecordsClientDB_Standard.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Extensions and methods for the Company class.
    /// </summary>
    public static class Company_Manager
    {
        /// <summary>
        /// Returns a farm only when it is not deleted and has both an undeleted settings row and an
        /// active, undeleted permission row for the same company. The join on cfp.companyid =
        /// cfs.companyid keeps a settings row of one company from pairing with a permission row of
        /// another. There is no DISTINCT, so a farm matching two settings rows or two permission
        /// rows is returned once per matching pair.
        /// </summary>
        private const string CompanyFarmIdsQueryString = @"
                SELECT 
                    farms.farmid 
                FROM farms 
                INNER JOIN companyfarmsettings cfs ON cfs.farmid = farms.farmid
                INNER JOIN companyfarmpermissions cfp ON cfp.farmid = farms.farmid AND cfp.companyid = cfs.companyid
                    WHERE cfs.companyid = @companyid AND farms.deleted = false AND cfs.deleted = false AND cfp.active AND cfp.deleted = false;";

        #region Extension Methods

        /// <summary>
        /// Returns true only when the file exists and FileReference_Manager gives back a non-null
        /// reference that ExistsInDatabase. In every other case the company is left untouched and
        /// false is returned.
        /// </summary>
        public static bool SetConsultantLogo(this Company company, string bitmapFilePath)
        {
            var result = false;
            if (File.Exists(bitmapFilePath))
            {
                // The bitmap is stored through the company's DBInfo, so the new reference lands in
                // the same database the company is saved to.
                FileReference fileReference = FileReference_Manager.CreateFromBitmap2(company.DBInfo, bitmapFilePath);
                if (fileReference != null && fileReference.ExistsInDatabase)
                {
                    company.LogoFileReferenceID = fileReference.FileReferenceID;
                    // Save persists the new LogoFileReferenceID. Without it the logo link would
                    // live only on this in-memory Company and be lost.
                    company.Save();

                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns undeleted crop-health entries in sortorder. The ids are read first and the
        /// objects are built in the same order, so the list keeps the query's ordering.
        /// </summary>
        public static List<CompanyCropHealth> CompanyCropHealths(this Company company)
        {
            List<CompanyCropHealth> dbCollection = new List<CompanyCropHealth>();
            List<Guid> guids = new List<Guid>();
            string sqlstatement = "SELECT * FROM companycrophealths WHERE (deleted = 0) and companyid=@companyid ORDER BY sortorder";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            // An empty result skips the loop and the method returns an empty list,
                            // not null.
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    // Unboxing with (Guid) requires the column value to come back
                                    // as a Guid. A DBNull or a value of another type throws
                                    // InvalidCastException here.
                                    var id = (Guid)((DataRow)dr)["companycrophealthid"];
                                    guids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            // The objects are built only after the using block has closed the connection, so no
            // connection from this method is open while each CompanyCropHealth is constructed from
            // DBInfo and its id.
            foreach (Guid id in guids)
            {
                dbCollection.Add(new CompanyCropHealth(company.DBInfo, id));
            }
            return dbCollection;
        }

        /// <summary>
        /// Same id-then-object pattern as CompanyCropHealths, but undeleted sales regions are
        /// ordered alphabetically by salesregionname instead of by a sort column.
        /// </summary>
        public static List<CompanySalesRegion> CompanySalesRegions(this Company company)
        {
            List<CompanySalesRegion> dbCollection = new List<CompanySalesRegion>();
            List<Guid> guids = new List<Guid>();
            string sqlstatement = "SELECT * FROM companysalesregions WHERE (deleted = 0) and companyid=@companyid ORDER BY salesregionname";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["companysalesregionid"];
                                    guids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            // Objects are created in the order the ids were read, so the name ordering from the
            // query carries through to the returned list.
            foreach (Guid id in guids)
            {
                dbCollection.Add(new CompanySalesRegion(company.DBInfo, id));
            }
            return dbCollection;
        }

        /// <summary>
        /// Returns one human-readable message per missing file-sync setting. An empty list means
        /// the check found nothing to report.
        /// </summary>
        public static List<string> CheckFileSyncConfiguration(this Company company)
        {
            var configurationStrings = new List<string>();
            // Only an exact empty string triggers the message. A null FileSyncDirectoryName does
            // not equal "", so it produces no message and the list comes back empty.
            if (company.FileSyncDirectoryName == "")
            {
                configurationStrings.Add($"File Sync Directory Name not setup.");
            }
            return configurationStrings;
        }

        /// <summary>
        /// Unlike most readers here, this one builds each CompanyFertilizerLimit inside the loop
        /// while the connection is still open, and it has no ORDER BY, so the list follows SQLite's
        /// row order.
        /// </summary>
        public static List<CompanyFertilizerLimit> CompanyFertilizerLimits(this Company company)
        {
            var dbCollection = new List<CompanyFertilizerLimit>();
            string sqlstatement = "SELECT * FROM companyfertilizerlimits WHERE (deleted = 0) and companyid=@companyid";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["companyfertilizerlimitid"];
                                    dbCollection.Add(new CompanyFertilizerLimit(company.DBInfo, id));
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            return dbCollection;
        }

        /// <summary>
        /// Although the parameter is named grower, it is a Company. Its CompanyID is matched
        /// against the growerid column, and invoicetype must equal the given string exactly.
        /// </summary>
        public static List<CompanyInvoice> CompanyInvoices(this Company grower, string invoiceType)
        {
            var dbCollection = new List<CompanyInvoice>();
            string sqlstatement = "SELECT * FROM companyinvoices WHERE (deleted = 0) and growerid=@growerid and invoicetype=@invoicetype";
            using (SQLiteConnection conn = new SQLiteConnection(grower.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@growerid", grower.CompanyID);
                    command.Parameters.AddWithValue("@invoicetype", invoiceType);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, grower.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    // Each invoice is loaded from the row already in hand via
                                    // LoadFromDataRow, rather than by id, so no extra lookup is
                                    // made per invoice.
                                    var obj = new CompanyInvoice(grower.DBInfo);
                                    obj.LoadFromDataRow((DataRow)dr);
                                    dbCollection.Add(obj);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            return dbCollection;
        }

        /// <summary>
        /// Builds each CompanyVRCropType by id while the connection is still open. No ORDER BY is
        /// applied, so the order is whatever SQLite returns.
        /// </summary>
        public static List<CompanyVRCropType> CompanyVRCropTypes(this Company company)
        {
            var dbCollection = new List<CompanyVRCropType>();
            var sqlstatement = "SELECT * FROM companyvrcroptypes WHERE (deleted = 0) and companyid=@companyid";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["companyvrcroptypeid"];
                                    dbCollection.Add(new CompanyVRCropType(company.DBInfo, id));
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            return dbCollection;
        }

        /// <summary>
        /// Returns the undeleted land-form mods whose companyid matches, using the id-first
        /// pattern. The rows are not ordered.
        /// </summary>
        public static List<LandFormMod> CompanyLandForms(this Company company)
        {
            List<LandFormMod> dbCollection = new List<LandFormMod>();
            List<Guid> guids = new List<Guid>();
            string sqlstatement = "SELECT * FROM landformmods WHERE (deleted = 0) and companyid=@companyid";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["landformmodid"];
                                    guids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in guids)
            {
                dbCollection.Add(new LandFormMod(company.DBInfo, id));
            }
            return dbCollection;
        }

        /// <summary>
        /// Selects farms by the ownedbycompanyid column alone. This differs from GetCompanyFarmIds,
        /// which goes through settings and permission rows, so a farm can appear in one list and
        /// not the other.
        /// </summary>
        public static List<Farm_Desktop> FarmsOwnedByCompany(this Company company)
        {
            List<Farm_Desktop> objects = new List<Farm_Desktop>();
            List<Guid> ids = new List<Guid>();
            // Only farmid is selected, since each Farm_Desktop is built from its id after the
            // connection closes.
            string sqlstatement = "SELECT farmid FROM farms WHERE ownedbycompanyid=@companyid and deleted=0";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["farmid"];
                                    ids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in ids)
            {
                objects.Add(new Farm_Desktop(company.DBInfo, id));
            }
            return objects;
        }

        /// <summary>
        /// Loads every undeleted permission of the company, which runs one query and builds one
        /// object per row, then picks the one whose FarmID matches the farm. It returns null when
        /// none matches.
        /// </summary>
        public static CompanyFarmPermission CompanyFarmPermission(this Company company, Farm_Desktop farm)
        {
            CompanyFarmPermission permission = null;
            List<CompanyFarmPermission> permissions = CompanyFarmPermissions(company);
            // If the company has no permissions, the lambda never runs, so even a null farm
            // returns null. With any permission present, a null farm throws NullReferenceException
            // when farm.FarmID is read.
            if (permissions.Any(t => t.FarmID == farm.FarmID))
            {
                // If several permissions share the FarmID, the first in query order wins. The
                // query has no ORDER BY, so which one that is depends on SQLite's row order.
                permission = permissions.FirstOrDefault(t => t.FarmID == farm.FarmID);
            }
            return permission;
        }

        /// <summary>
        /// Returns every undeleted permission row of the company, whether or not it is active.
        /// Callers that need only active permissions must check that themselves, unlike the farm-id
        /// query above.
        /// </summary>
        public static List<CompanyFarmPermission> CompanyFarmPermissions(this Company company)
        {
            List<CompanyFarmPermission> permissions = new List<CompanyFarmPermission>();
            var sqlcmd = "SELECT * FROM companyfarmpermissions WHERE companyid=@companyid and deleted=0";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlcmd, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["companyfarmpermissionid"];
                                    // A row holding the all-empty Guid is skipped rather than
                                    // turned into a permission object, so such rows never reach
                                    // the returned list.
                                    if(id != Guid.Empty)
                                    {
                                        permissions.Add(new CompanyFarmPermission(company.DBInfo, id));
                                    }
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            return permissions;
        }

        /// <summary>
        /// Returns the company's undeleted addresses, unordered, using the id-first pattern.
        /// </summary>
        public static List<CompanyAddress> CompanyAddresses(this Company company)
        {
            List<CompanyAddress> dbCollection = new List<CompanyAddress>();
            List<Guid> guids = new List<Guid>();
            string sqlstatement = "SELECT * FROM companyaddresses WHERE (deleted = 0) and companyid=@companyid ";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["companyaddressid"];
                                    guids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in guids)
            {
                dbCollection.Add(new CompanyAddress(company.DBInfo, id));
            }
            return dbCollection;
        }

        /// <summary>
        /// Selects just productmixid and sortorder, enough to order the ids. Each ProductMix loads
        /// itself from its id afterwards.
        /// </summary>
        public static List<ProductMix> CompanyProductMixes(this Company company)
        {
            List<ProductMix> dbCollection = new List<ProductMix>();
            List<Guid> guids = new List<Guid>();
            // Ordering by sortorder here fixes the order of the returned list, because the objects
            // are built in id order.
            string sqlstatement = "SELECT productmixid, sortorder FROM productmixes WHERE (deleted = 0) and companyid=@companyid ORDER BY sortorder";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["productmixid"];
                                    guids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in guids)
            {
                dbCollection.Add(new ProductMix(company.DBInfo, id));
            }
            return dbCollection;
        }

		/// <summary>
		/// Same as CompanyProductMixes, but a mix is returned only when its cropid also equals the
		/// given crop's CropID. A mix with no crop set will not match any crop.
		/// </summary>
		public static List<ProductMix> CompanyProductMixesForCrop(this Company company, Crop crop)
		{
			List<ProductMix> dbCollection = new List<ProductMix>();
			List<Guid> guids = new List<Guid>();
			string sqlstatement = "SELECT productmixid, sortorder FROM productmixes WHERE (deleted = 0) and companyid=@companyid and cropid=@cropid ORDER BY sortorder";
			using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
			{
				conn.Open();
				using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
				{
					command.Parameters.AddWithValue("@companyid", company.CompanyID);
					// Reading crop.CropID throws NullReferenceException when crop is null, before
					// any query runs.
					command.Parameters.AddWithValue("@cropid", crop.CropID);
					using (DataTable dt = new DataTable())
					{
						using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
						{
							da.Fill(dt);
							if (dt != null && dt.Rows.Count > 0)
							{
								foreach (var dr in dt.Rows)
								{
									var id = (Guid)((DataRow)dr)["productmixid"];
									guids.Add(id);
								}
							}
						}
					}
				}
				conn.Close();
			}
			foreach (Guid id in guids)
			{
				dbCollection.Add(new ProductMix(company.DBInfo, id));
			}
			return dbCollection;
		}

		/// <summary>
		/// Returns undeleted soil-sample packages ordered by soilsamplepackagename, with objects
		/// built after the connection is closed.
		/// </summary>
		public static List<CompanySoilSamplePackage> CompanySoilSamplePackages(this Company company)
        {
            List<CompanySoilSamplePackage> dbCollection = new List<CompanySoilSamplePackage>();
            List<Guid> guids = new List<Guid>();
            string sqlstatement = "SELECT * FROM companysoilsamplepackages WHERE (deleted = 0) and companyid=@companyid ORDER BY soilsamplepackagename";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["companysoilsamplepackageid"];
                                    guids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in guids)
            {
                dbCollection.Add(new CompanySoilSamplePackage(company.DBInfo, id));
            }
            return dbCollection;
        }

        /// <summary>
        /// Returns undeleted grower groups ordered by growergroupname, using the id-first pattern.
        /// </summary>
        public static List<CompanyGrowerGroup> CompanyGrowerGroups(this Company company)
        {
            List<CompanyGrowerGroup> dbCollection = new List<CompanyGrowerGroup>();
            List<Guid> guids = new List<Guid>();
            string sqlstatement = "SELECT * FROM companygrowergroups WHERE (deleted = 0) and companyid=@companyid ORDER BY growergroupname";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["companygrowergroupid"];
                                    guids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in guids)
            {
                dbCollection.Add(new CompanyGrowerGroup(company.DBInfo, id));
            }
            return dbCollection;
        }

        /// <summary>
        /// Returns the company's undeleted contacts. The query has no ORDER BY, because the final
        /// order comes from sorting the built objects.
        /// </summary>
        public static List<Contact> Contacts(this Company company)
        {
            List<Contact> dbCollection = new List<Contact>();
            List<Guid> guids = new List<Guid>();
            string sqlstatement = "SELECT contactid FROM contacts WHERE (deleted = 0) and companyid=@companyid";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["contactid"];
                                    guids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in guids)
            {
                dbCollection.Add(new Contact(company.DBInfo, id));
            }
            // List.Sort with no argument uses Contact's default comparison, so the order is
            // whatever Contact defines, not the database order. If Contact provided no comparison,
            // Sort would throw InvalidOperationException.
            dbCollection.Sort();
            return dbCollection;
        }

        /// <summary>
        /// Returns undeleted variable-rate legends of the company, unordered, using the id-first
        /// pattern.
        /// </summary>
        public static List<CompanyVRLegend> CompanyVRLegends(this Company company)
        {
            var dbCollection = new List<CompanyVRLegend>();
            var guids = new List<Guid>();
            string sqlstatement = "SELECT * FROM companyvrlegends WHERE (deleted = 0) and companyid=@companyid";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(sqlstatement, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                foreach (var dr in dt.Rows)
                                {
                                    var id = (Guid)((DataRow)dr)["companyvrlegendid"];
                                    guids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            foreach (Guid id in guids)
            {
                dbCollection.Add(new CompanyVRLegend(company.DBInfo, id));
            }
            return dbCollection;
        }

		/// <summary>
		/// Builds the map setting keyed by CompanyID itself, not by a separate setting id. The
		/// result is exposed only through the ICompanyMapSetting interface.
		/// </summary>
		public static ICompanyMapSetting CompanyMapSetting(this Company company)
		{
			return new CompanyMapSetting(company.DBInfo, company.CompanyID);
		}

		/// <summary>
		/// Like CompanyMapSetting, the builder is constructed from DBInfo and keyed by the
		/// company's own id.
		/// </summary>
		public static CompanyDefaultMapBuilder CompanyDefaultMapBuilder(this Company company)
		{
			return new CompanyDefaultMapBuilder(company.DBInfo, company.CompanyID);
		}

		/// <summary>
		/// Write access is granted only to company administrators. A contact with no role in this
		/// company, or with a non-administrator role, gets false.
		/// </summary>
		public static bool UserHasWriteAccess(this Company company, Contact contact)
        {
            bool hasAccess = false;
            var companyContactRole = Contact_Manager.CompanyContactRole(contact, company);
            if(companyContactRole != null && companyContactRole.IsCompanyAdministrator)
            {
                hasAccess = true;
            }
            return hasAccess;
        }

        /// <summary>
        /// Returns the ids of farms the company can work with through an active permission and a
        /// settings row, using CompanyFarmIdsQueryString. For a company with no such farms, the
        /// list is empty.
        /// </summary>
        public static List<Guid> GetCompanyFarmIds(this Company company)
        {
            var farmIds = new List<Guid>();

            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(CompanyFarmIdsQueryString, conn))
                {
                    command.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dt = new DataTable())
                    {
                        using (var da = new SRSQLiteDataAdapter(command, company.TimingLogger))
                        {
                            da.Fill(dt);
                            // There is no Rows.Count check here. An empty table simply leaves the
                            // loop with nothing to add.
                            if (dt != null)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // Parsing the text form of the value, rather than unboxing,
                                    // accepts both a Guid value and a GUID stored as text. Text
                                    // that is not a valid GUID throws FormatException.
                                    var farmId = Guid.Parse(dr["farmid"].ToString());
                                    farmIds.Add(farmId);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }

            return farmIds;
        }

        /// <summary>
        /// Not an extension method; it takes the partner company's id directly. Reading .Result
        /// blocks the calling thread until the server request finishes, and a failed request
        /// surfaces as an AggregateException wrapping the original error.
        /// </summary>
        public static List<PartnerInvoiceDTO> GetAllPartnerInvoices(MELLAREXServerConnection srServerConnection,
            Guid partnerCompanyId, bool shouldReturnSummary = false)
        {
            // Only the PartnerInvoices list of the response is returned. The rest of the response
            // object is dropped.
            return Invoice_ServerRequests
                .GetPartnerInvoices_ByCompanyID(srServerConnection, partnerCompanyId, shouldReturnSummary)
                .Result
                .PartnerInvoices;
        }

        /// <summary>
        /// Asynchronous counterpart that returns the whole paginated result. ConfigureAwait(false)
        /// lets the continuation run without returning to the caller's synchronization context.
        /// </summary>
        public static async Task<PartnerInvoiceListPaginatedResultDTO> GetPartnerInvoicesPaginated(
            MELLAREXServerConnection srServerConnection, Guid payableToCompanyId, InvoiceSearchParameters invoiceSearchParameters, bool shouldReturnSummary = false)
        {
            return await Invoice_ServerRequests.GetPartnerInvoicesPaginatedAsync(srServerConnection,
                payableToCompanyId, invoiceSearchParameters, shouldReturnSummary).ConfigureAwait(false);
        }

        /// <summary>
        /// Fetches the company's Beldavio invoices by its CompanyID, blocking on .Result. Only the
        /// BeldavioInvoices list of the response is returned.
        /// </summary>
        public static List<BeldavioInvoiceDTO> GetBeldavioInvoices(this Company company, MELLAREXServerConnection srServerConnection)
        {
            return Invoice_ServerRequests
                .GetBeldavioInvoices_ByCompanyID(srServerConnection, company.CompanyID)
                .Result
                .BeldavioInvoices;
        }

        /// <summary>
        /// Requests the full Beldavio invoice list with no company filter, blocking the caller
        /// until the response arrives.
        /// </summary>
        public static List<BeldavioInvoiceDTO> GetAllBeldavioInvoices(MELLAREXServerConnection srServerConnection, bool shouldReturnSummary = false)
        {
            return Invoice_ServerRequests
                .GetBeldavioInvoices_GetAll(srServerConnection, shouldReturnSummary)
                .Result
                .BeldavioInvoices;
        }

        /// <summary>
        /// Paged, awaitable form of the all-invoices request. Filtering and paging come entirely
        /// from invoiceSearchParameters.
        /// </summary>
        public static async Task<BeldavioInvoiceListPaginatedResultDTO> GetBeldavioInvoicesPaginated
            (MELLAREXServerConnection srServerConnection, InvoiceSearchParameters invoiceSearchParameters, bool shouldReturnSummary = false)
        {
            return await Invoice_ServerRequests.GetBeldavioInvoicesPaginatedAsync(srServerConnection, invoiceSearchParameters, shouldReturnSummary).ConfigureAwait(false);
        }

        /// <summary>
        /// Fetches the company's Beldavio charge payments by CompanyID, blocking on .Result. Only
        /// the BeldavioCharges list is returned.
        /// </summary>
        public static List<BeldavioChargePaymentsDTO> GetBeldavioCharges(this Company company, MELLAREXServerConnection srServerConnection)
        {
            return ChargePayment_ServerRequests
                .GetBeldavioChargePayments_ByCompanyID(srServerConnection, company.CompanyID)
                .Result
                .BeldavioCharges;
        }

		#endregion
	}
}
