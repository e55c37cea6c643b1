/*
 * A view model for one disease entry on a weed observation. It exposes a DiseaseObservationDetail
 * record's disease name, severity and distribution as bindable strings. UpdateData copies those
 * values from the record, and Reload re-reads the record itself before copying again. The lazily
 * created EditDiseaseCommand opens a WPF disease editor on the same record, sized to the parent's
 * window. DeleteDiseaseCommand deletes the record. The copied strings change only through
 * UpdateData or Reload.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public class WeedObservationEditor2_Disease_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only to read ParentWindow when sizing the editor.
        /// </summary>
        private ViewModelBase parentViewModel;

        private string _DiseaseName = "";
        public string DiseaseName
        {
            get { return _DiseaseName; }
            set { SetProperty(ref _DiseaseName, value, () => DiseaseName); }
        }

        private string _severity = "";
        public string Severity
        {
            get { return _severity; }
            set { SetProperty(ref _severity, value, () => Severity); }
        }

        private string _distribution = "";
        public string Distribution
        {
            get { return _distribution; }
            set { SetProperty(ref _distribution, value, () => Distribution); }
        }

        public DiseaseObservationDetail DiseaseObservationDetail { get; set; }
        private Guid _DiseaseObservationDetailID = Guid.Empty;
        /// <summary>
        /// Exposes the ID captured by the last UpdateData call; there is no setter.
        /// </summary>
        public Guid DiseaseObservationDetailID { get { return _DiseaseObservationDetailID; } }


        public WeedObservationEditor2_Disease_ViewModel(CropRecordsApp app, DiseaseObservationDetail diseaseObservationDetail, ViewModelBase parentViewModel) : base()
        {
            App = app;
            this.parentViewModel = parentViewModel;
            UpdateData(diseaseObservationDetail);
        }

        /// <summary>
        /// The record must not be null, because its fields are read directly.
        /// </summary>
        public void UpdateData(DiseaseObservationDetail diseaseObservationDetail)
        {
            DiseaseObservationDetail = diseaseObservationDetail;
            _DiseaseObservationDetailID = diseaseObservationDetail.DiseaseObservationDetailID;
            DiseaseName = diseaseObservationDetail.DiseaseName;
            Severity = diseaseObservationDetail.Severity;
            Distribution = diseaseObservationDetail.Distribution;
        }

        public void Reload()
        {
            DiseaseObservationDetail.Reload();
            UpdateData(DiseaseObservationDetail);
        }

        private ICommand _editDiseaseCommand = null;
        public ICommand EditDiseaseCommand
        {
            get
            {
                // Created once on first use and then reused.
                if (_editDiseaseCommand == null)
                {
                    _editDiseaseCommand = new DelegateCommand(EditDisease);
                }
                return _editDiseaseCommand;
            }
        }
        private void EditDisease()
        {
            int WindowWidth = 800;
            int WindowHeight = 800;
            // Starts at 800 by 800. With a parent window, each side is the parent's size minus 40,
            // capped at 1200 wide and 800 high. For example, a 1300 by 700 parent gives 1200 by
            // 660.
            if (parentViewModel.ParentWindow != null)
            {
                WindowWidth = Convert.ToInt32(parentViewModel.ParentWindow.Width) - 40;
                if (WindowWidth > 1200) WindowWidth = 1200;
                WindowHeight = Convert.ToInt32(parentViewModel.ParentWindow.Height) - 40;
                if (WindowHeight > 800) WindowHeight = 800;
            }

            // A separate editor view model is loaded with the same record. This view model does
            // not refresh when that editor closes; Reload does that.
            WeedObservation_DiseaseEditor_ViewModel vm = new WeedObservation_DiseaseEditor_ViewModel();
            vm.SetDiseaseObservationDetail(App, DiseaseObservationDetail);
            App.DisplayWPFWindow(null, true, "Edit Disease", ResizeMode.CanResizeWithGrip, new WeedObservation_DiseaseEditor_Control(), vm, WindowWidth, WindowHeight);
        }

        private ICommand _deleteDiseaseCommand = null;
        public ICommand DeleteDiseaseCommand
        {
            get
            {
                if (_deleteDiseaseCommand == null)
                {
                    _deleteDiseaseCommand = new DelegateCommand(DeleteDisease);
                }
                return _deleteDiseaseCommand;
            }
        }
        private void DeleteDisease()
        {
            // Only the record is deleted; this view model keeps its values.
            DiseaseObservationDetail.Delete();
        }




    }
}
