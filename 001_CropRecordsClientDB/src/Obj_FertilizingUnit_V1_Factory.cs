using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Applies received version 1 "fertilizingunit" revisions: the row is saved at once with its revision record. A deleted revision carries only the id.
    /// </summary>
    [SRDISingleton]
    internal class Obj_FertilizingUnit_V1_Factory
    {
        internal ProcessRevisionResult ProcessRevision(Revision_v1 revision, ClientDeviceUser clientDeviceUser, ref List<IBaseRow_FastUpdate> FastUpdates)
        {
            var result = new ProcessRevisionResult();
            try
            {
                var syncObject = JsonConvert.DeserializeObject<Obj_FertilizingUnit_V1>(revision.ObjectData);
                // The stored row is loaded first, so fields not sent keep their values.
                var row = new FertilizingUnit(revision.DBInfo, syncObject.FertilizingUnitID);
                row.FertilizingUnitID = syncObject.FertilizingUnitID;
                if (!revision.Deleted)
                {
                    row.FertilizingUnitTemplateID = syncObject.FertilizingUnitTemplateID;
                    row.EquipmentID = syncObject.EquipmentID;
                    row.FertilizingUnitTemplateFertilizerMeterID = syncObject.FertilizingUnitTemplateFertilizerMeterID;
                    row.MachineControllerTypeID = syncObject.MachineControllerTypeID;
                    row.MachineControllerName = syncObject.MachineControllerName;
                    row.Manufacturer = syncObject.Manufacturer;
                    row.Model = syncObject.Model;
                    row.MeterType = syncObject.MeterType;
                    row.MeterBrand = syncObject.MeterBrand;
                    row.MeterModel = syncObject.MeterModel;
                    row.ApplicatorWidth = syncObject.ApplicatorWidth;
                    row.ApplicatorWidthUnit = syncObject.ApplicatorWidthUnit;
                    row.ApplicatorType = syncObject.ApplicatorType;
                    row.SectionalControl = syncObject.SectionalControl;
                    row.FertilizerOperation = syncObject.FertilizerOperation;
                }
                row.Deleted = revision.Deleted;

                // There is no bulk form of this row, so it is saved here with its revision record.
                row.Save(revision.ToDatabaseRevision(syncObject.FertilizingUnitID, row));
                result.Success = true;
            }
            catch (Exception e)
            {
                result.Success = false;
                result.ErrorMessage = "Obj_FertilizingUnit_V1_Factory.ProcessRevision Failed: " + e.ToString();
            }
            return result;
        }
    }
}
