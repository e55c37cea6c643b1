/*
 * Loads swat-map work orders: one that may be null, one that is never null, or all of them.
 */
using CropRecordsPCL.Models;
using System.Collections.Generic;

namespace CropRecordsCore.FieldWorkOrder.Adapter;

public interface ISwatMapsAdapter_SwatMapsJobLoader
{
    IFieldWorkOrder? GetSwatMapsJob();
    IFieldWorkOrder GetSwatMapsJobOrCreateNew();
    List<IFieldWorkOrder> GetAllSwatMapsJobs();
}
