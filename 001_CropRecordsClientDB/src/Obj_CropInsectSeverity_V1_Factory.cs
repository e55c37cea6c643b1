/*
 * Applies a received version-1 crop insect severity revision locally, after decoding its JSON
 * ObjectData into Obj_CropInsectSeverity_V1. The first overload writes straight away through
 * CropInsectSeverity.Save, passing a database revision. The second builds a
 * CropInsectSeverity_FastUpdate and a Revision_FastUpdate and appends both to the caller's list,
 * to be written later. Both return a new ProcessRevisionResult with nothing set on it here.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
  [SRDISingleton]
  internal class Obj_CropInsectSeverity_V1_Factory
  {
    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser)
    {
      ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
      Obj_CropInsectSeverity_V1 insectSeverityV1 = JsonConvert.DeserializeObject<Obj_CropInsectSeverity_V1>(revision.ObjectData);
      // Starts from the stored row for this ID; the ID is then set again so the object carries the
      // received ID, whatever the load left in place.
      CropInsectSeverity cropInsectSeverity = new CropInsectSeverity(revision.DBInfo, insectSeverityV1.CropInsectSeverityID);
      cropInsectSeverity.CropInsectSeverityID = insectSeverityV1.CropInsectSeverityID;
      if (!revision.Deleted)
      {
        cropInsectSeverity.CropInsectID = insectSeverityV1.CropInsectID;
        cropInsectSeverity.Severity = insectSeverityV1.Severity;
        long result = 0;
        // A sort order of "12345" becomes 12345; null or non-numeric text leaves 0, which places
        // the severity first.
        long.TryParse(insectSeverityV1.SortOrder, out result);
        cropInsectSeverity.SortOrder = result;
        cropInsectSeverity.SortOrder = result;
        cropInsectSeverity.Obsolete = insectSeverityV1.Obsolete;
      }
      // A deletion keeps whatever field values were loaded and changes only the Deleted flag.
      cropInsectSeverity.Deleted = revision.Deleted;
      cropInsectSeverity.Save(revision.ToDatabaseRevision(insectSeverityV1.CropInsectSeverityID, cropInsectSeverity));
      return processRevisionResult;
    }

    internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
    {
      ProcessRevisionResult processRevisionResult = new ProcessRevisionResult();
      Obj_CropInsectSeverity_V1 insectSeverityV1 = JsonConvert.DeserializeObject<Obj_CropInsectSeverity_V1>(revision.ObjectData);
      // This object is not loaded from the database. For a deletion, its other fields stay at
      // their defaults (an empty insect ID, an empty severity and the current tick count as sort
      // order), and the replace writes those values along with deleted=1.
      CropInsectSeverity_FastUpdate insectSeverityFastUpdate1 = new CropInsectSeverity_FastUpdate();
      insectSeverityFastUpdate1.CropInsectSeverityID = insectSeverityV1.CropInsectSeverityID;
      if (!revision.Deleted)
      {
        insectSeverityFastUpdate1.CropInsectID = insectSeverityV1.CropInsectID;
        insectSeverityFastUpdate1.Severity = insectSeverityV1.Severity;
        long result = 0;
        long.TryParse(insectSeverityV1.SortOrder, out result);
        insectSeverityFastUpdate1.SortOrder = result;
        insectSeverityFastUpdate1.SortOrder = result;
        insectSeverityFastUpdate1.Obsolete = insectSeverityV1.Obsolete;
      }
      insectSeverityFastUpdate1.Deleted = revision.Deleted;
      Revision_FastUpdate revisionFastUpdate = revision.ToDatabaseRevisionFast(insectSeverityV1.CropInsectSeverityID, insectSeverityFastUpdate1.TableName);
      // The row write goes into the list before its revision record.
      FastUpdates.Add(insectSeverityFastUpdate1);
      FastUpdates.Add(revisionFastUpdate);
      return processRevisionResult;
    }
  }
}
