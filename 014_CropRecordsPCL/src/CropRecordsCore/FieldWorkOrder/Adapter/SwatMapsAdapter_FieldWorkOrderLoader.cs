/*
 * Builds a season's SWAT map status from the stored SWAT maps jobs of one field and company. Every
 * job and every operation is folded into one status object. Flags only ever go from false to true,
 * so a step counts as made when any live, contact-linked operation of that subtype exists on any
 * job. The class is registered as a singleton and holds only the repository, so it keeps no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;
using CropRecordsPCL.Helper;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    [SRDISingleton]
    public class SwatMapsAdapter_FieldWorkOrderLoader
    {
        private readonly IFieldRepository fieldRepository;

        public SwatMapsAdapter_FieldWorkOrderLoader(IFieldRepository fieldRepository)
        {
            this.fieldRepository = fieldRepository;
        }

        public SwatMapsAdapter_SwatMapStatusForSeason LoadSwatMapsStatusForSeason(IField field, ICompany company, string season)
        {
            // Jobs are fetched by field, company and season; the farm and the contact play no part
            // in the lookup.
            var swatMapsJobs = fieldRepository.SwatMapsJobs(field, company, season);
            // No jobs gives a fresh, untouched status, leaving BuildSwatMapForThisField at the
            // status class's default.
            if (swatMapsJobs.Count <= 0)
                return new SwatMapsAdapter_SwatMapStatusForSeason();

            return LoadSwatMapStatusForSwatMapsJobs(swatMapsJobs);
        }

        private SwatMapsAdapter_SwatMapStatusForSeason LoadSwatMapStatusForSwatMapsJobs(List<IFieldWorkOrder> swatMapsJobs)
        {
            var swatMapsAdapterSwatMapStatusForSeason = new SwatMapsAdapter_SwatMapStatusForSeason();
            swatMapsAdapterSwatMapStatusForSeason.BuildSwatMapForThisField = true; // Since we are loading, we are building swat maps for this field

            foreach (var swatMapsJob in swatMapsJobs)
            {
                LoadFieldWorkOrder(swatMapsJob, swatMapsAdapterSwatMapStatusForSeason);
            }
            return swatMapsAdapterSwatMapStatusForSeason;
        }

        private static void LoadFieldWorkOrder(IFieldWorkOrder swatMapsJob,
            SwatMapsAdapter_SwatMapStatusForSeason swatMapsAdapterSwatMapStatusForSeason)
        {
            // Approval on any one job marks the season ready to build; an unapproved job never
            // clears it.
            if (swatMapsJob.ApprovedByConsultant)
                swatMapsAdapterSwatMapStatusForSeason.ReadyToBuildSwatMap = true;

            foreach (var swatMapsJobOperation in swatMapsJob.IFieldOperations())
            {
                LoadFieldOperation(swatMapsAdapterSwatMapStatusForSeason, swatMapsJobOperation);
            }
        }

        private static void LoadFieldOperation(SwatMapsAdapter_SwatMapStatusForSeason swatMapsAdapterSwatMapStatusForSeason,
            IFieldOperation swatMapsJobOperation)
        {
            // Operations are ignored when deleted, when they have no farm contact ID, or when the
            // contact or its person record is missing from the database. Only attributable work
            // counts.
            if (swatMapsJobOperation.IsJobDeleted())
                return;

            if (swatMapsJobOperation.FarmContactID == Guid.Empty)
                return;

            var farmContactForWork = swatMapsJobOperation.IFarmContact;
            if (!farmContactForWork.ExistsInDatabase) return;

            var contact = farmContactForWork.IContact;
            if (!contact.ExistsInDatabase) return;

            var contactName = contact.FullName;

            // Subtypes other than the three SWAT map steps fall through without effect. For
            // example, a job with Made SWAT Maps by one contact and a second job with Made GT KMZs
            // by another sets SwatMapsMade and GroundTruthKMZsMade, and puts one name in each
            // list.
            switch (swatMapsJobOperation.FieldOperationSubType)
            {
                case "Made Borders and Layers":
                    LoadBordersAndLayersMadeOperation(swatMapsAdapterSwatMapStatusForSeason, swatMapsJobOperation, contactName);
                    break;

                case "Made GT KMZs":
                    LoadMadeGTKMZsOperation(swatMapsAdapterSwatMapStatusForSeason, contactName);
                    break;

                case "Made SWAT Maps":
                    LoadSwatMapsMadeOperation(swatMapsAdapterSwatMapStatusForSeason, contactName);
                    break;

            }
        }

        private static void LoadSwatMapsMadeOperation(SwatMapsAdapter_SwatMapStatusForSeason swatMapsAdapterSwatMapStatusForSeason,
            string contactName)
        {
            swatMapsAdapterSwatMapStatusForSeason.SwatMapsMade = true;
            // These name lists feed the comma-joined MadeBy properties of the SWAT maps adapter.
            ListHelper.AddIfNotInList(swatMapsAdapterSwatMapStatusForSeason.SwatMapsByList, contactName);
        }

        private static void LoadMadeGTKMZsOperation(SwatMapsAdapter_SwatMapStatusForSeason swatMapsAdapterSwatMapStatusForSeason,
            string contactName)
        {
            swatMapsAdapterSwatMapStatusForSeason.GroundTruthKMZsMade = true;
            ListHelper.AddIfNotInList(swatMapsAdapterSwatMapStatusForSeason.GroundTruthKMZsMadeByList, contactName);
        }

        private static void LoadBordersAndLayersMadeOperation(SwatMapsAdapter_SwatMapStatusForSeason swatMapsAdapterSwatMapStatusForSeason,
            IFieldOperation swatMapsJobOperation, string contactName)
        {
            swatMapsAdapterSwatMapStatusForSeason.BordersAndLayersMade = true;
            ListHelper.AddIfNotInList(swatMapsAdapterSwatMapStatusForSeason.BordersAndLayersByList, contactName);
            var swatMapsData = swatMapsJobOperation.FieldOperationSwatMapsData();
            // Only non-null data replaces what is held. Across several borders-and-layers
            // operations, the last one in iteration order with data supplies the acres.
            if (swatMapsData != null)
            {
                swatMapsAdapterSwatMapStatusForSeason.SwatMapsData = swatMapsData;
            }
        }
    }
}
