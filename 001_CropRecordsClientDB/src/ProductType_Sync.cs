/*
 * Builds the outgoing version-1 sync object for a product type revision by loading the row named
 * in the revision and copying its fields into an Obj_ProductType_V1.
 */
using CropRecordsPCL.Sync;
namespace CropRecordsClientDB
{
	[Attribute_SyncObjectName_Revision("producttypes")]
	public class ProductType_Sync : IObj_Sync
	{
		public ProductType_Sync()
		{
			ObjectName = "producttype";
			ObjectNamePlural = "producttypes";
			LatestVersion = 1;
		}

		protected override dynamic GetSyncObject(Revision revision)
		{
			var obj = new ProductType(revision.DBInfo, revision.RowID);
			// The ID is set from the revision after loading, so the sync object carries it
			// whatever the load left in the field.
			obj.ProductTypeID = revision.RowID;
			return ToSyncObject(obj, revision);
		}

		public dynamic ToSyncObject(ProductType producttype, Revision revision)
		{
			dynamic result = null;
			try
			{
                var obj = new Obj_ProductType_V1();

				obj.ProductTypeID = producttype.ProductTypeID;
				// A deleted row or a deletion revision sends only the ID; name and sort order stay
				// unset.
				if (producttype.Deleted == false && revision.Deleted == false)
				{
					obj.ProductTypeName = producttype.ProductTypeName;
					obj.SortOrder = producttype.SortOrder.ToString();
				}
				result = obj;
			}
			catch
			{
			}
			// Any exception is swallowed by the empty catch, so the caller gets null.
			return result;
		}
	}
}
