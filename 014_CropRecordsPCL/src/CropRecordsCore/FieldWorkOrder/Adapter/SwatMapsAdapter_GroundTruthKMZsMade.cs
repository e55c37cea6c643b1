/*
 * Applies a change to the GT KMZs made step of a field's SWAT maps work. SetField must be called
 * before GroundTruthKMZsChanged, since both branches use the job loader, contact, source screen,
 * field, company and season it stores. Marking the step made adds one operation if none exists and
 * completes every season job as recommended. Unmarking deletes all such operations and clears the
 * name list.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public class SwatMapsAdapter_GroundTruthKMZsMade : ISwatMapsAdapter_GroundTruthKMZsMade
    {
        private readonly IFieldRepository fieldRepository;
        private IFarmContact _FarmContact;
        private ICompany _Company;
        private IField _Field;
        private ISwatMapsAdapter_SwatMapsJobLoader _SwatMapsJobLoader;
        private Guid _SourceScreen;
        private string _Season;

        public SwatMapsAdapter_GroundTruthKMZsMade(IFieldRepository fieldRepository)
        {
            this.fieldRepository = fieldRepository;
        }

        public void SetField(IFarmContact farmContact, ICompany company, IField field,
        ISwatMapsAdapter_SwatMapsJobLoader swatMapsJobLoader, Guid sourceScreen, string season)
        {
            _FarmContact = farmContact;
            _Company = company;
            _Field = field;
            _SwatMapsJobLoader = swatMapsJobLoader;
            _SourceScreen = sourceScreen;
            _Season = season;
        }

        public bool GroundTruthKMZsChanged(bool newValue, SwatMapsAdapter_SwatMapStatusForSeason swatMapsStatusForSeason)
        {
            return newValue ? SetGroundTruthKMZsMadeToTrue(swatMapsStatusForSeason) : SetGroundTruthKMZsMadeToFalse(swatMapsStatusForSeason);
        }

        private bool SetGroundTruthKMZsMadeToTrue(SwatMapsAdapter_SwatMapStatusForSeason swatMapsStatusForSeason)
        {
            var swatMapsJob = _SwatMapsJobLoader.GetSwatMapsJobOrCreateNew();
            // No job found or created: report false and touch nothing.
            if (swatMapsJob == null)
                return false;

            var groundTruthKMZsMadeOperation = swatMapsJob.GetFirstMadeGTKMZsFieldOperation();
            if (groundTruthKMZsMadeOperation == null)
            {
                var newOperation = swatMapsJob.AddFieldOperation_SwatMaps(_FarmContact.FarmContactID, _SourceScreen, "Made GT KMZs");
                // The list is updated by hand because the snapshot is not reloaded after this
                // change.
                swatMapsStatusForSeason.GroundTruthKMZsMadeByList.Add(newOperation.IFarmContact.IContact.FullName);
            }

            // Runs even when the operation already existed, so turning the flag on again
            // re-completes the season's jobs.
            CompleteAllSwatMapsJobsForSeason();

            return true;
        }

        private void CompleteAllSwatMapsJobsForSeason()
        {
            // Fetches all of the season's jobs for this field and company, not just the one
            // returned by the loader.
            var swatMapsJobs = fieldRepository.SwatMapsJobs(_Field, _Company, _Season);

            IFieldWorkOrderManager.CompleteFieldWorkOrdersAsRecommended(swatMapsJobs, _FarmContact, _SourceScreen);
        }

        private bool SetGroundTruthKMZsMadeToFalse(SwatMapsAdapter_SwatMapStatusForSeason swatMapsStatusForSeason)
        {
            var swatMapsJob = _SwatMapsJobLoader.GetSwatMapsJob();
            // Without an existing job nothing is deleted and the name list keeps its entries, yet
            // the flag still becomes false.
            if (swatMapsJob == null)
                return false;

            var groundTruthKMZsFieldOperations = swatMapsJob.GetAllMadeGTKMZsFieldFieldOperations();

            IFieldOperationManager.DeleteAll(groundTruthKMZsFieldOperations, _SourceScreen);

            swatMapsStatusForSeason.GroundTruthKMZsMadeByList.Clear();
            // Always false, so the caller's flag ends up off.
            return false;
        }
    }
}
