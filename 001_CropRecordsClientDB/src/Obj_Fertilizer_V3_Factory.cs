/*
 * Applies a received version-3 fertilizer revision. It either saves a Fertilizer right away or
 * queues a Fertilizer_FastUpdate with its revision in FastUpdates. Version 3 adds the two column
 * description lines, the default units and the VR short name to the version-2 fields. Errors are
 * returned in ProcessRevisionResult instead of escaping.
 */
using CropRecordsClientDB.Sync;
using CropRecordsPCL;
using CropRecordsPCL.Sync;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
	[SRDISingleton]
	internal class Obj_Fertilizer_V3_Factory
	{
		/// <summary>
		/// Immediate form: core is constructed from the database info and payload ID, then filled,
		/// flagged and saved with a revision derived from it.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
		{
			ProcessRevisionResult pr = new ProcessRevisionResult();
			try
			{
				// A payload that is not valid JSON for Obj_Fertilizer_V3 throws here and is
				// reported through the catch.
				Obj_Fertilizer_V3 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Fertilizer_V3>(revision.ObjectData);
				Fertilizer core = new Fertilizer(revision.DBInfo, obj.FertilizerID);
				core.FertilizerID = obj.FertilizerID;

				if (revision.Deleted == false)
				{
					core.FertilizerName = obj.FertilizerName;
					core.Description = obj.Description;

					// Text that does not parse, such as "" or "5.5" for an integer field, leaves
					// the property unchanged.
					int Nint = 0;
					if (Int32.TryParse(obj.N, out Nint))
					{
						core.N = Nint;
					}

					int Pint = 0;
					if (Int32.TryParse(obj.P, out Pint))
					{
						core.P = Pint;
					}

					int Kint = 0;
					if (Int32.TryParse(obj.K, out Kint))
					{
						core.K = Kint;
					}

					int Sint = 0;
					if (Int32.TryParse(obj.S, out Sint))
					{
						core.S = Sint;
					}

					double GallonsPerTonneDouble = 0;
					if (Double.TryParse(obj.GallonsUSPerTonne, out GallonsPerTonneDouble))
					{
						core.GallonsUSPerTonne = GallonsPerTonneDouble;
					}

					core.Obsolete = obj.Obsolete;
					core.Liquid = obj.Liquid;
					// The four fields new in version 3 are copied as they arrive, with no parsing.
					core.ColDescLine1 = obj.ColDescLine1;
					core.ColDescLine2 = obj.ColDescLine2;
					core.DefaultUnits = obj.DefaultUnits;
					core.VRShortName = obj.VRShortName;
				}

				// Deleted comes from the revision itself, not from the payload.
				core.Deleted = revision.Deleted;

				Revision DBRevision = revision.ToDatabaseRevision(obj.FertilizerID, core);
				core.Save(DBRevision);
				pr.Success = true;
			}
			catch (Exception ex)
			{
				pr.Success = false;
				pr.ErrorMessage = "Obj_Fertilizer_V3_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return pr;
		}

		/// <summary>
		/// Batched form. A deleted revision queues the row with only its ID and the Deleted flag.
		/// </summary>
		internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<CropRecordsPCL.Models.IBaseRow_FastUpdate> FastUpdates)
		{
			ProcessRevisionResult pr = new ProcessRevisionResult();
			try
			{
				Obj_Fertilizer_V3 obj = Newtonsoft.Json.JsonConvert.DeserializeObject<Obj_Fertilizer_V3>(revision.ObjectData);
				// Starts from an empty row object, so nothing comes from the database and unset
				// fields keep their defaults.
				Fertilizer_FastUpdate core = new Fertilizer_FastUpdate();
				core.FertilizerID = obj.FertilizerID;

				if (revision.Deleted == false)
				{
					core.FertilizerName = obj.FertilizerName;
					core.Description = obj.Description;

					int Nint = 0;
					if (Int32.TryParse(obj.N, out Nint))
					{
						core.N = Nint;
					}

					int Pint = 0;
					if (Int32.TryParse(obj.P, out Pint))
					{
						core.P = Pint;
					}

					int Kint = 0;
					if (Int32.TryParse(obj.K, out Kint))
					{
						core.K = Kint;
					}

					int Sint = 0;
					if (Int32.TryParse(obj.S, out Sint))
					{
						core.S = Sint;
					}

					double GallonsPerTonneDouble = 0;
					if (Double.TryParse(obj.GallonsUSPerTonne, out GallonsPerTonneDouble))
					{
						core.GallonsUSPerTonne = GallonsPerTonneDouble;
					}

					core.Obsolete = obj.Obsolete;
					core.Liquid = obj.Liquid;
					core.ColDescLine1 = obj.ColDescLine1;
					core.ColDescLine2 = obj.ColDescLine2;
					core.DefaultUnits = obj.DefaultUnits;
					core.VRShortName = obj.VRShortName;
				}

				core.Deleted = revision.Deleted;

				// The revision is keyed by core.TableName and the payload ID. The row and then the
				// revision are appended, in that order.
				Revision_FastUpdate DBRevision = revision.ToDatabaseRevisionFast(obj.FertilizerID, core.TableName);
				FastUpdates.Add(core);
				FastUpdates.Add(DBRevision);
				pr.Success = true;
			}
			catch (Exception ex)
			{
				// Sets Success false with the exception text. The two appends are the last steps,
				// so a failure before them queues nothing.
				pr.Success = false;
				pr.ErrorMessage = "Obj_Fertilizer_V3_Factory.ProcessRevision Failed: " + ex.ToString();
			}
			return pr;
		}
	}
}
