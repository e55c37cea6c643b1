/*
 * Finds the ground-truth map choice recorded for a field. SetField clears both public values and
 * stores the field. It then scans the field's ground-truth jobs for operations that are not
 * deleted and have subtype Ground Truthed, and looks each one up in the ground-truth data
 * repository. The latest-starting operation with stored data supplies SelectedMap and its sync
 * topic history ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    [SRDITransientAsInterfaces]
    public class FieldWorkOrder_SwatMapSelectedAdapter:IFieldWorkOrder_SwatMapSelectedAdapter
    {
        public string SelectedMap { get; private set; } = string.Empty;
        public Guid SelectedMapFileSyncTopicHistoryID { get; private set; } = Guid.Empty;

        IField _field;

        private readonly IFieldRepository _fieldRepository;
        private readonly IFieldOperationGroundTruthDataRepository _fieldOperationGroundTruthDataRepository;

        public FieldWorkOrder_SwatMapSelectedAdapter(IFieldRepository fieldRepository, IFieldOperationGroundTruthDataRepository fieldOperationGroundTruthDataRepository)
        {
            _fieldRepository = fieldRepository;
            _fieldOperationGroundTruthDataRepository = fieldOperationGroundTruthDataRepository;
        }

        public void SetField(IField field)
        {
            // Cleared first so that a field with no ground-truth jobs, or none with stored data,
            // reports empty values instead of the previous field's choice.
            SelectedMap = string.Empty;
            SelectedMapFileSyncTopicHistoryID = Guid.Empty;

            _field = field;
            LoadFieldWorkOrders();
        }

        void LoadFieldWorkOrders()
        {
            var groundJobs = _fieldRepository.GroundTruthJobs(_field);

            if (groundJobs.Count <= 0)
                return;

            var fieldOperations = new List<IFieldOperation>();

            foreach(var aFieldWorkOrder in groundJobs)
            {
                foreach (var fo in aFieldWorkOrder.IFieldOperations())
                {
                    if (!fo.IsJobDeleted() && fo.FieldOperationSubType == "Ground Truthed")
                    {
                        fieldOperations.Add(fo);
                    }
                }
            }

            // Sorted oldest first by StartTimeStamp, and each match below overwrites the last. An
            // operation starting at 09:00 therefore wins over one at 08:00 when both have stored
            // data.
            var orderedListDecending = fieldOperations.OrderBy(fo => fo.StartTimeStamp).ToList();

            foreach (var gth in orderedListDecending)
            {
                var gtThInfo = _fieldOperationGroundTruthDataRepository.GetByID(gth.FieldOperationID);
                // Operations without a saved ground-truth record are skipped and leave the earlier
                // values in place.
                if (gtThInfo.ExistsInDatabase)
                {
                    SelectedMap = gtThInfo.SelectedMap;
                    SelectedMapFileSyncTopicHistoryID = gtThInfo.SelectedMapFileSyncTopicHistoryID;
                }
            }
        }


    }
}
