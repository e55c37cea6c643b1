/*
 * Applies a change to the "SWAT maps made" flag both to the stored work order and to the in-memory
 * season status. Setting it to true finds or creates the job and adds a "Made SWAT Maps" field
 * operation only if none exists yet, recording the maker's name. Setting it to false deletes every
 * made operation and clears the names. The result is true only when setting it to true found or
 * created a job.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public class SwatMapsAdapter_SwatMapsMade : ISwatMapsAdapter_SwatMapsMade
    {
        /// <summary>
        /// The source screen is passed along with each field operation added or deleted.
        /// </summary>
        private readonly Guid _SourceScreen;
        private readonly IFarmContact _FarmContact;
        private readonly ISwatMapsAdapter_SwatMapsJobLoader _SwatMapsJobLoader;

        public SwatMapsAdapter_SwatMapsMade(Guid sourceScreen, IFarmContact farmContact, ISwatMapsAdapter_SwatMapsJobLoader swatMapsJobLoader)
        {
            _SourceScreen = sourceScreen;
            _FarmContact = farmContact;
            _SwatMapsJobLoader = swatMapsJobLoader;
        }

        public bool SwatMapsMadeChanged(SwatMapsAdapter_SwatMapStatusForSeason swatMapStatusForSeason, bool newValue)
        {
            if (newValue)
            {
                return SwatMapsMadeSetToTrue(swatMapStatusForSeason);
            }

            return SwatMapsMadeSetToFalse(swatMapStatusForSeason);
        }

        private bool SwatMapsMadeSetToTrue(SwatMapsAdapter_SwatMapStatusForSeason swatMapStatusForSeason)
        {
            var workOrder = _SwatMapsJobLoader.GetSwatMapsJobOrCreateNew();
            if (workOrder == null)
            {
                return false;
            }

            var fieldOperationAlreadyMade = SwatMapsAdapter_FieldOperationFinder.GetFirstMadeSwatMapsFieldOperation(workOrder);
            // This avoids duplicates: if a made operation already exists, nothing is added and the
            // name list is left as it is.
            if (fieldOperationAlreadyMade == null)
            {
                var newFieldOperation = workOrder.AddFieldOperation_SwatMaps(_FarmContact.FarmContactID, _SourceScreen, "Made SWAT Maps");
                // The recorded name is the full name of the contact on the new operation, which is
                // the farm contact given to this adapter.
                swatMapStatusForSeason.SwatMapsByList.Add(newFieldOperation.IFarmContact.IContact.FullName);
            }

            return true;
        }

        private bool SwatMapsMadeSetToFalse(SwatMapsAdapter_SwatMapStatusForSeason swatMapStatusForSeason)
        {
            // Unlike the true path, this never creates a job, though the lookup may still carry a
            // job forward from the previous season.
            var workOrder = _SwatMapsJobLoader.GetSwatMapsJob();
            if (workOrder == null)
            {
                return false;
            }

            var madeFieldOperations = SwatMapsAdapter_FieldOperationFinder.GetAllMadeSwatMapsFieldOperations(workOrder);
            IFieldOperationManager.DeleteAll(madeFieldOperations, _SourceScreen);

            swatMapStatusForSeason.SwatMapsByList.Clear();
            // This returns false whether or not any operations were deleted.
            return false;
        }
    }
}
