/*
 * Applies a change to the borders and layers made step and records the acreage on it. Marking it
 * made finds or creates the SWAT maps job, makes sure one borders-and-layers operation exists, and
 * writes the four acre values into that operation's SWAT maps data. Unmarking deletes every such
 * operation and clears the name list.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public class SwatMapsAdapter_SetBordersAndLayersMade : ISwatMapsAdapter_SetBordersAndLayersMade
    {
        private readonly IFarmContact _FarmContact;
        private readonly Guid _SourceScreen;
        private readonly ISwatMapsAdapter_SwatMapsJobLoader _SwatMapsJobLoader;

        public SwatMapsAdapter_SetBordersAndLayersMade(IFarmContact farmContact, Guid sourceScreen, ISwatMapsAdapter_SwatMapsJobLoader swatMapsJobLoader)
        {
            _FarmContact = farmContact;
            _SourceScreen = sourceScreen;
            _SwatMapsJobLoader = swatMapsJobLoader;
        }

        public bool SetBordersAndLayerMadeChanged(bool newValue, double previousAcres, double newAcres, double billableAcres, double demoAcres,
            bool updatingFromSwatMaps, SwatMapsAdapter_SwatMapStatusForSeason swatMapsStatusForSeason)
        {
            return newValue ? SetBordersAndLayersMadeToTrue(previousAcres, newAcres, billableAcres, demoAcres, updatingFromSwatMaps, swatMapsStatusForSeason) : SetBordersAndLayersMadeToFalse(swatMapsStatusForSeason);
        }

        private bool SetBordersAndLayersMadeToTrue(double previousAcres, double newAcres, double billableAcres, double demoAcres,
            bool updatingFromSwatMaps, SwatMapsAdapter_SwatMapStatusForSeason swatMapsStatusForSeason)
        {
            var swatMapsJob = _SwatMapsJobLoader.GetSwatMapsJobOrCreateNew();
            if (swatMapsJob == null)
                return false;

            var madeBordersAndLayersOperation = swatMapsJob.GetFirstMadeBordersAndLayersFieldOperation();

            // When acres arrive from the SWAT maps side, the old operation is dropped so the
            // figures land on a newly created one. Otherwise an existing operation is reused.
            if (madeBordersAndLayersOperation != null && updatingFromSwatMaps)
            {
                // Delete and remake.
                madeBordersAndLayersOperation.Delete(_SourceScreen);
                madeBordersAndLayersOperation = null;
            }

            if (madeBordersAndLayersOperation == null)
            {
                var newOperation = swatMapsJob.AddFieldOperation_SwatMaps(_FarmContact.FarmContactID,
                    _SourceScreen, "Made Borders and Layers");
                // The creator's name is added to the snapshot list directly because the caller
                // does not reload the status after this change.
                swatMapsStatusForSeason.BordersAndLayersByList.Add(newOperation.IFarmContact.IContact.FullName);
                madeBordersAndLayersOperation = newOperation;
            }

            // Acres are written whenever data exists, including on a reused operation. A plain
            // toggle passes 0, 0, 0, 0 and stores those zeros.
            var swatMapsData = madeBordersAndLayersOperation.FieldOperationSwatMapsData();

            if (swatMapsData != null)
            {
                swatMapsData.PreviousAcres = previousAcres;
                swatMapsData.NewAcres = newAcres;
                swatMapsData.BillableAcres = billableAcres;
                swatMapsData.DemoAcres = demoAcres;
                swatMapsData.Save();
            }

            // True even when the operation has no SWAT maps data and no acres were saved.
            return true;
        }

        private bool SetBordersAndLayersMadeToFalse(SwatMapsAdapter_SwatMapStatusForSeason swatMapsStatusForSeason)
        {
            var swatMapsJob = _SwatMapsJobLoader.GetSwatMapsJob();
            // Without a job nothing is deleted and the name list is kept, while the flag still
            // turns false.
            if (swatMapsJob == null)
                return false;

            var bordersAndLayersFieldOperations = swatMapsJob.GetAllMadeBordersAndLayersFieldOperations();

            IFieldOperationManager.DeleteAll(bordersAndLayersFieldOperations, _SourceScreen);

            swatMapsStatusForSeason.BordersAndLayersByList.Clear();
            return false;
        }
    }

}
