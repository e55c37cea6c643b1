/*
 * A field operation joined to its crop planting, farm contact and work order. It also gives access
 * to its product lines and to extra data for mapping, ground truth and SwatMaps jobs.
 */
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface IFieldOperation : IFieldOperationProperties
    {
        ICropPlanting ICropPlanting { get; set; }
        IFarmContact IFarmContact { get; set; }
        IFieldWorkOrder IFieldWorkOrder { get; set; }

        void Delete();

        /// <summary>
        /// These Delete and Save overloads accept a sourceScreen Guid, as the IField job methods
        /// do. The plain forms take none.
        /// </summary>
        void Delete(bool AddRevision, Guid sourceScreen);

        void Delete(Guid sourceScreen);

        bool Load(Guid FieldOperationIDToLoad);

        bool Reload();

        Guid RowID();

        void Save();

        void Save(Guid sourceScreen);

        List<IFieldOperationProduct> IFieldOperationProducts();

        bool IsJobDeleted();

        IFieldOperationMappingData FieldOperationMappingData();

        IFieldOperationGroundTruthData FieldOperationGroundTruthData();

        IFieldOperationSwatMapsData FieldOperationSwatMapsData();
    }
}
