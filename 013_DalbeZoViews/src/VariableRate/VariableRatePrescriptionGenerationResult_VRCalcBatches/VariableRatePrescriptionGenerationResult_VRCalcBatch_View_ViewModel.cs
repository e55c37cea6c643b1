/*
 * Lists the prescriptions made by one batch of variable-rate calculations for a farm, under an
 * "Auto VR Prescriptions" header with the farm's name. SetApp walks the batch's calculations,
 * keeps only the prescriptions that exist in the database, and builds one row for each. Each row
 * is resolved from the current user's service provider and gets this view model's TabbedView, so
 * the row can open its prescription in the same tab host.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGenerationResult_VRCalcBatches
{
    [SRDITransient]
    public class VariableRatePrescriptionGenerationResult_VRCalcBatch_View_ViewModel: ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(VariableRatePrescriptionGenerationResult_VRCalcBatch_View);
        }

        public BindingList<VariableRatePrescriptionGenerationResult_VRCalcBatch_View_Row_ViewModel> Prescriptions { get; set; }

        private string farmName = "";
        public string FarmName
        {
            get { return farmName; }
            set
            {
                farmName = value;
                OnPropertyChanged("FarmName");
            }
        }

        Farm_Desktop farm;
        private ClientDeviceUser clientDeviceUser;

        /// <summary>
        /// The ClientDeviceUser is kept so that rows can be resolved later from its current user's
        /// service provider.
        /// </summary>
        public VariableRatePrescriptionGenerationResult_VRCalcBatch_View_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            this.clientDeviceUser = clientDeviceUser;

            Prescriptions = new BindingList<VariableRatePrescriptionGenerationResult_VRCalcBatch_View_Row_ViewModel>();
            farmName = "";
        }

        /// <summary>
        /// Rebuilds the list from scratch. Calling it again replaces the rows rather than adding to
        /// them.
        /// </summary>
        public void SetApp(CropRecordsApp app, Farm_Desktop farm, VRCalcBatch batch)
        {
            App = app;
            this.farm = farm;

            FarmName = farm.FarmName;

            HeaderText = String.Format("Auto VR Prescriptions - {0}", farm.FarmName);

            List<VariableRatePrescription> lstPrescriptions = new List<VariableRatePrescription>();
            List<VRCalc> lstCalcs = batch.VRCalcs();

            foreach (VRCalc vrCalc in lstCalcs)
            {
                VariableRatePrescription pres = vrCalc.VariableRatePrescription;
                // Calculations whose prescription is not in the database get no row. For example,
                // a batch of five calculations with two unsaved prescriptions yields three rows.
                if (pres.ExistsInDatabase)
                {
                    lstPrescriptions.Add(pres);
                }
            }

            ViewModelBase_Manager.ClearBindingList(Prescriptions);

            foreach (VariableRatePrescription prescription in lstPrescriptions)
            {
                AddPrescription(prescription);
            }
        }

        /// <summary>
        /// TabbedView is copied before SetApp, and the row needs it later, when its view command
        /// runs. A row added while this view model has no TabbedView cannot open its prescription.
        /// </summary>
        private void AddPrescription(VariableRatePrescription prescription)
        {
            VariableRatePrescriptionGenerationResult_VRCalcBatch_View_Row_ViewModel vm = clientDeviceUser.CurrentUser.ServiceProvider.GetRequiredService<VariableRatePrescriptionGenerationResult_VRCalcBatch_View_Row_ViewModel>();
            vm.TabbedView = TabbedView;

            vm.SetApp(App, clientDeviceUser, farm, prescription);
            Prescriptions.Add(vm);
        }

        /// <summary>
        /// The base dispose runs first, and the row list is cleared afterwards.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            ViewModelBase_Manager.ClearBindingList(Prescriptions);
        }
    }
}
