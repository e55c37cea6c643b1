#nullable enable

namespace CropRecordsClientDB;

/// <summary>
/// Hands out rows bound to the user database of the injected context.
/// </summary>
[CropRecordsPCL.SRRepo]
public class FieldSoilPropertiesRepository(CRDataContext dataContext) : CropRecordsPCL.Models.IFieldSoilPropertiesRepository
{
    readonly CRDataContext db = dataContext;
    
	/// <summary>
	/// Never returns null: a missing row yields an object with the requested FieldID and
	/// ExistsInDatabase false.
	/// </summary>
	public CropRecordsPCL.Models.IFieldSoilProperties? GetByID(Guid id)
	{
		return new FieldSoilProperties(db.UserDBInfo, id);
	}

	public CropRecordsPCL.Models.IFieldSoilProperties CreateNew()
	{
		return new FieldSoilProperties(db.UserDBInfo);
	}
}
