/*
 * Lists every stored setting for one company, soft-deleted rows included, because the query
 * filters only on companyid. It first reads the matching ids in id order over one connection and
 * closes it. It then builds each CompanyCropSetting, whose constructor runs its own Load query, so
 * N settings cost N+1 queries. A company with no rows yields an empty list.
 */
using CropRecordsPCL.Models;
using ExcelDataReader;
using System.Data;
using System.Data.SQLite;

namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingleton]
    public class CompanyCropSetting_Manager
    {
        public List<CompanyCropSetting> CompanyCropSettings(Company company)
        {
            List<CompanyCropSetting> companycropsettings = new List<CompanyCropSetting>();
            List<Guid> ids = new List<Guid>();

            var cmdText = "SELECT companycropsettingid FROM companycropsettings WHERE companyid=@companyid order by companycropsettingid";
            using (SQLiteConnection conn = new SQLiteConnection(company.DBInfo.ConnectionString))
            {
                conn.Open();
                using (var cmd = new SQLiteCommand(cmdText, conn))
                {
                    cmd.Parameters.AddWithValue("@companyid", company.CompanyID);
                    using (DataTable dTable = new DataTable())
                    {
                        using (var sqlAdapter = new SQLiteDataAdapter(cmd))
                        {
                            sqlAdapter.Fill(dTable);

                            if (dTable != null)
                            {
                                foreach (DataRow dr in dTable.Rows)
                                {
                                    //just collect the ids
                                    Guid id = (Guid)dr["companycropsettingid"];
                                    ids.Add(id);
                                }
                            }
                        }
                    }
                }
                conn.Close();
            }
            // Loading runs after the listing connection has closed. A row removed in between comes
            // back as a cleared object with an empty id.
            foreach (Guid _id in ids)
            {
                companycropsettings.Add(new CompanyCropSetting(company.DBInfo, _id));
            }
            return companycropsettings;
        }

    }

}
