/*
 * Serves company queries from the user's local SQLite database, reached through the injected
 * CRDataContext. CompanyFarmsAsync lists the farms a company owns as Farm_Desktop objects. Every
 * other member of the interface throws NotSupportedException, so callers cannot use them here.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.Company.Company;
using CropRecordsPCL;
using System.Data.SQLite;
using System.Data;

namespace CropRecordsClientDB;

/// <summary>
/// Companies over the user database; a grower's farms are the farms it owns (ownedbycompanyid).
/// </summary>
[SRDISingletonAsInterfaces]
public class CompanyAsyncRepository_Desktop : ICompanyAsyncRepository {

	/// <summary>
	/// UserDBInfo is read from this context at the start of each call rather than stored at
	/// construction.
	/// </summary>
	CRDataContext _dataContext;

	public CompanyAsyncRepository_Desktop(CRDataContext dataContext) {
		_dataContext = dataContext;
	}

    /// <summary>
    /// Non-deleted farms owned by the company, by farm name.
    /// </summary>
    public async Task<IEnumerable<IFarm>> CompanyFarmsAsync(Guid companyId) {
        List<IFarm> farms = new List<IFarm>();
        DBInfo DBInfo = _dataContext.UserDBInfo;
        // The connection and command are disposed when the method returns, after the list is
        // complete.
        await using var connection = new SQLiteConnection(DBInfo.ConnectionString);
        connection.Open();
        await using var cmd = new SQLiteCommand("SELECT farmid FROM farms WHERE deleted = 0 AND ownedbycompanyid = @ownedbycompanyid ORDER BY farmname;", connection);
        cmd.Parameters.AddWithValue("@ownedbycompanyid", companyId);
        // All matching ids are filled into the DataTable before any Farm_Desktop is built. No
        // match gives an empty list, never null.
        using var dt = new DataTable();
        using var da = new SQLiteDataAdapter(cmd);
        da.Fill(dt);
        foreach (DataRow row in dt.Rows) {
            // Each farm gets the same DBInfo, and the list keeps the order given by ORDER BY
            // farmname.
            farms.Add(new Farm_Desktop(DBInfo, (Guid)row["farmid"]));
        }
        return farms;
    }

    /// <summary>
    /// Throws NotSupportedException, like the IAsyncRepository members below.
    /// </summary>
    public Task<CompanyFarmsAndFieldsDto> CompanyActiveFarmsAndFieldsAsync(Guid companyId, CancellationToken? cancellationToken = default)
    {
        throw new NotSupportedException();
    }

    #region IAsyncRepository

    public Task<ICompanyProperties> ConstructAsync()
    {
        throw new NotSupportedException();
    }

    public Task<bool> SaveAsync(ICompanyProperties obj)
    {
        throw new NotSupportedException();
    }

    public Task<bool> DeleteAsync(ICompanyProperties obj)
    {
        throw new NotSupportedException();
    }

    public Task<(bool, ICompanyProperties)> CreateFromAsync(ICompanyProperties instance, bool includeId = false)
    {
        throw new NotSupportedException();
    }

    public Task<(bool, ICompanyProperties)> UpdateFromAsync(Guid id, ICompanyProperties instance)
    {
        throw new NotSupportedException();
    }

    public Task<IEnumerable<ICompanyProperties>> BulkUpdateFromAsync(IEnumerable<ICompanyProperties> targets)
    {
        throw new NotSupportedException();
    }

    public Task<ICompanyProperties> GetAsync(Guid id, bool returnDeleted = false)
    {
        throw new NotSupportedException();
    }

    public Task<ICompanyProperties> GetByIdAsync(Guid id)
    {
        throw new NotSupportedException();
    }

    public IAsyncEnumerable<ICompanyProperties> GetManyAsyncEnumerable(IEnumerable<Guid> ids, CancellationToken? cancellationToken = null)
    {
        throw new NotSupportedException();
    }

    #endregion
}
