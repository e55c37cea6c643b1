/*
 * One row in a farm's list of calculation batches, showing when the batch was made and by whom,
 * plus a selection flag the parent reads for bulk delete. The parent resolves it through
 * dependency injection, sets TabbedView and calls SetApp. ViewBatchCommand then opens the batch's
 * result view through the injected navigator. Delete removes the batch and, if asked, its saved
 * prescriptions.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration_Batches
{
    [SRDITransient]
    public class VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel: ViewModelBase
    {
        /// <summary>
        /// Returns the batch ID, which the parent's RemoveMatchingItems compares against the batch
        /// ID in a Destroy event.
        /// </summary>
        public override Guid ID
        {
            get
            {
                return vrCalcBatchID;
            }
        }

        private Guid vrCalcBatchID = Guid.Empty;

        private String dateCreated = "";
        public String DateCreated
        {
            get { return dateCreated; }
            set
            {
                dateCreated = value;
                OnPropertyChanged("DateCreated");
            }
        }

        private String createdBy = "";
        public String CreatedBy
        {
            get { return createdBy; }
            set
            {
                createdBy = value;
                OnPropertyChanged("CreatedBy");
            }
        }
        
        
        private ClientDeviceUser clientDeviceUser;
        private Farm_Desktop farm;
        private VRCalcBatch batch;

        /// <summary>
        /// Read by the parent's DeleteSelectedAction to pick which rows to delete.
        /// </summary>
        private bool rowSelected = false;
        public bool RowSelected
        {
            get { return rowSelected; }
            set
            {
                rowSelected = value;
                OnPropertyChanged("RowSelected");
            }
        }

        public VariableRatePrescriptionGeneration_Batches_View_Row_ViewModel(VariableRatePrescriptionGenerationResult_VRCalcBatch_View_TabNavigator variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator)
        {
            this._variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator = variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator;
        }

        /// <summary>
        /// The batch's time is converted from UTC ticks using the farm, not the machine's zone. It
        /// is shown with the abbreviated weekday, month, unpadded day and a four-digit year.
        /// </summary>
        public void SetApp(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, VRCalcBatch batch)
        {
            App = app;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;

            // With no FarmContact the row shows "Unknown". When one exists, its Contact is used
            // without a null check.
            FarmContact fc = batch.FarmContact;
            if (fc != null)
            {
                CreatedBy = fc.Contact.FullName;
            }
            else
            {
                CreatedBy = "Unknown";
            }

            this.batch = batch;
            this.vrCalcBatchID = batch.VRCalcBatchID;
            DateTime localTime = new DateTime(batch.DateCreatedTicks, DateTimeKind.Utc).ToFarmLocalTime(farm);
            DateCreated = localTime.ToString("ddd MMM d, yyyy");
        }

        
        private ICommand viewBatchCommand;
        public ICommand ViewBatchCommand
        {
            get
            {
                return viewBatchCommand ?? (viewBatchCommand = new DelegateCommand(ViewBatchAction));
            }
        }

        /// <summary>
        /// Does nothing without a TabbedView. Otherwise it opens the stored batch for the stored
        /// farm.
        /// </summary>
        private void ViewBatchAction()
        {
            if (TabbedView != null)
            {
                _variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator.DisplayVariableRatePrescriptionGenerationResult_VRCalcBatch_View(TabbedView, farm, batch);
            }
        }

        private readonly VariableRatePrescriptionGenerationResult_VRCalcBatch_View_TabNavigator _variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator;
        
        /// <summary>
        /// With deletePrescriptions true, each calculation's prescription is deleted only if it
        /// exists in the database and is not already marked deleted, so a prescription is never
        /// deleted twice. The batch itself is always deleted last, whatever the flag is.
        /// </summary>
        public void Delete(bool deletePrescriptions)
        {
            List<VRCalc> lstCalcs = batch.VRCalcs();

            foreach (VRCalc vrCalc in lstCalcs)
            {
                if (deletePrescriptions)
                {
                    VariableRatePrescription rxfile = vrCalc.VariableRatePrescription;
                    if (rxfile.ExistsInDatabase && (!rxfile.Deleted))
                    {
                        rxfile.Delete();
                    }
                }
            }

            batch.Delete();
        }
        

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
