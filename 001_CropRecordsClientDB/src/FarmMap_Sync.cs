/*
 * Builds the outgoing version 1 sync payload for a farm map revision from the stored farmmaps row.
 */
using System.Diagnostics.CodeAnalysis;

namespace CropRecordsClientDB;
using CropRecordsPCL.Sync;


    [Attribute_SyncObjectName_Revision("farmmaps")]
	public class FarmMap_Sync : IObj_Sync
	{
		
		public FarmMap_Sync()
		{
			ObjectName = "farmmap";
			ObjectNamePlural = "farmmaps";
			LatestVersion = 1;
		}
		protected override object? GetSyncObject(Revision revision)
		{
			FarmMap farmmap = new FarmMap(revision.DBInfo, revision.RowID);
			// Load clears FarmMapID when no row is read, so the revision's ID is put back before
			// the payload is built.
			farmmap.FarmMapID = revision.RowID;

			return ToSyncObject(farmmap, revision);
		}
		
		public object ToSyncObject(FarmMap farmmap, Revision revision)
		{
			object? obj_FarmMap_V1 = null;
			try
			{
				Obj_FarmMap_V1 V1 = new Obj_FarmMap_V1();
				V1.FarmMapID = farmmap.FarmMapID;
				// A map deleted locally or in the revision sends only its ID. Acreages are sent as
				// strings from ToString, and any exception yields null.
				if (farmmap.Deleted == false && revision.Deleted == false)
				{
					V1.DateCreated = farmmap.DateCreated;
					V1.FarmID = farmmap.FarmID;
					V1.FileReferenceID = farmmap.FileReferenceID;
					V1.FarmMapNotes = farmmap.FarmMapNotes;
					V1.AcresNominal = farmmap.AcresNominal.ToString();
					V1.AcresGPS = farmmap.AcresGPS.ToString();
				}

				obj_FarmMap_V1 = V1;
			}
			catch
			{
				
			}
			return obj_FarmMap_V1;
		}
	}
