/*
 * Turns a field operation product row named by a revision into a version 1 sync object. Only the
 * ID is filled when the row or the revision is marked deleted.
 */
namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("fieldoperationproducts")]
	public class FieldOperationProduct_Sync : IObj_Sync
	{
		public FieldOperationProduct_Sync()
		{
			ObjectName = "fieldoperationproduct";
			ObjectNamePlural = "fieldoperationproducts";
			// Version number that matches the Obj_FieldOperationProduct_V1 type built below.
			LatestVersion = 1;
		}

		protected override object GetSyncObject(Revision revision)
		{
			FieldOperationProduct fop = new FieldOperationProduct(revision.DBInfo, revision.RowID);
			// Load clears the ID when no row is found, so it is set back here to keep the
			// revision's row ID on the outgoing object.
			fop.FieldOperationProductID = revision.RowID;
			return ToSyncObject(fop, revision);
		}

		public object ToSyncObject(FieldOperationProduct fieldoperationproduct, Revision revision)
		{
			object objToSend = null;
			
			try
			{
				CropRecordsPCL.Sync.Obj_FieldOperationProduct_V1 fopv = new CropRecordsPCL.Sync.Obj_FieldOperationProduct_V1();

				fopv.FieldOperationProductID = fieldoperationproduct.FieldOperationProductID;

				if (fieldoperationproduct.Deleted == false && revision.Deleted == false) {
					fopv.HerbicideID = fieldoperationproduct.HerbicideID;
					fopv.Herbicide = fieldoperationproduct.HerbicideName;
					fopv.HerbicideGroup = fieldoperationproduct.HerbicideGroup;
					fopv.HoursRainfast = fieldoperationproduct.HoursRainFast;
					fopv.Notes = fieldoperationproduct.Notes;
					fopv.Rate = fieldoperationproduct.Rate;
					fopv.RateType = fieldoperationproduct.RateType;
					fopv.FieldOperationID = fieldoperationproduct.FieldOperationID;
					fopv.FieldWorkOrderProductID = fieldoperationproduct.FieldWorkOrderProductID;
					// For example, 12.3400000001 is sent as "12.34" and 0.1234567 as "0.12346".
					fopv.TotalQuantityOfProduct = fieldoperationproduct.TotalQuantityOfProduct.ToString("0.#####");//restrict the number of decimal places to handle byzantine nature of floats between SQLite and .NET/Sqlite.Net
					fopv.TotalQuantityUnit = fieldoperationproduct.TotalQuantityUnit;
				}

				objToSend = fopv;
			}
			catch
			{
			}

			// Any exception while building fopv leaves objToSend null, and that null is what
			// callers receive.
			return objToSend;
		}
	}
}
