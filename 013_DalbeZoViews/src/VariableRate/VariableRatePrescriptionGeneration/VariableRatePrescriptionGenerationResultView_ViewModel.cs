/*
 * Drives the prescription-generation results tab for one farm. SetApp loads the farm named by the
 * app's navigation state and stores the generator. It then builds one crop-planting row for each
 * of the generator's crop plantings, and each row builds its own prescription and error rows. The
 * header text comes from the farm name. GenerateButtonCommand runs the generator and then opens
 * the batch view for the resulting VRCalcBatch.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionGeneration
{
    [SRDITransient]
    public class VariableRatePrescriptionGenerationResultView_ViewModel : ViewModelBase
    {
        private readonly VariableRatePrescriptionGenerationResult_VRCalcBatch_View_TabNavigator _variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator;
        private string farmName = string.Empty;
        private ClientDeviceUser clientDeviceUser;
        private VariableRatePrescriptionGenerator generator;
        private Farm_Desktop? farm;

        /// <summary>
        /// Tells the base class which WPF view presents this model.
        /// </summary>
        public override Type WPFViewType() => typeof(VariableRatePrescriptionGenerationResultView);
        #region Constructors
        public VariableRatePrescriptionGenerationResultView_ViewModel(ClientDeviceUser clientDeviceUser, VariableRatePrescriptionGenerationResult_VRCalcBatch_View_TabNavigator variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator)
        {
            this.clientDeviceUser = clientDeviceUser;
            _variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator = variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator;
            CropPlantingViewModels = new BindingList<VariableRatePrescriptionGenerationResultView_CropPlanting_ViewModel>();
        }

        /// <summary>
        /// App must be set first for its navigation state's FarmID, and generator must be assigned
        /// before GetCropPlantings iterates it. For example, a farm named "Home" gives the header
        /// "Prescription Generation Results-Home".
        /// </summary>
        public void SetApp(CropRecordsApp app, VariableRatePrescriptionGenerator generator)
        {
            App = app;
            farm = new Farm_Desktop(clientDeviceUser.UserDB.dbinfo, App.NavigationState.FarmID);
            this.FarmName = farm.FarmName;
            this.generator = generator;
            GetCropPlantings();
            
            HeaderText = string.Format("Prescription Generation Results-{0}", farm.FarmName);
        }

        private void GetCropPlantings()
        {
            // Clearing first means a repeat call replaces the rows rather than appending to them.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(CropPlantingViewModels);
            foreach (var vrpg_CropPlanting in generator.VariableRatePrescriptionGenerator_CropPlantings)
            {
                // Created with new rather than from the container. Each row receives TabbedView as
                // it stands at this moment, and the navigation commands further down check it for
                // null.
                var item = new VariableRatePrescriptionGenerationResultView_CropPlanting_ViewModel();
                item.setCropPlanting(App, clientDeviceUser, TabbedView, vrpg_CropPlanting);
                CropPlantingViewModels.Add(item);
            }
        }
        #endregion

        #region Public Variables
        public string FarmName
        {
            get => farmName;
            set
            {
                farmName = value;
                OnPropertyChanged("FarmName");
            }
        }
        #endregion

        #region Public Children
        public BindingList<VariableRatePrescriptionGenerationResultView_CropPlanting_ViewModel> CropPlantingViewModels { get; set; }
        #endregion

        #region Commands
        private ICommand? previewPrescriptionCommand;
        public ICommand PreviewPrescriptionCommand => previewPrescriptionCommand ??= new DelegateCommand(PreviewPrescriptionAction);
        private void PreviewPrescriptionAction()
        {            
        }

        private ICommand? generateButtonCommand;
        public ICommand GenerateButtonCommand => generateButtonCommand ??= new DelegateCommand(GenerateButtonAction);
        private void GenerateButtonAction()
        {
            // Generation runs even when no tabbed view is set; in that case only the follow-up tab
            // is skipped.
            generator.GeneratePrescriptions();

            if (TabbedView is not null)
            {
                _variableRatePrescriptionGenerationResultVRCalcBatchViewTabNavigator.DisplayVariableRatePrescriptionGenerationResult_VRCalcBatch_View(TabbedView, farm, generator.VRCalcBatch);
            }
        }
        #endregion

        #region Events
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }
        public override void Dispose()
        {
            // The crop-planting rows are released before the base class disposes.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(CropPlantingViewModels);
            base.Dispose();
        }
        #endregion
    }
}
