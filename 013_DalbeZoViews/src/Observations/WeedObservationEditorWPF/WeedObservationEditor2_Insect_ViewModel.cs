/*
 * A view model for one insect entry on a weed observation. It shows the InsectObservationDetail
 * record's insect name, severity and distribution through change-notifying properties. UpdateData
 * takes a record and copies its values, and Reload first reloads the held record and then repeats
 * that copy. EditInsectCommand opens a WPF insect editor for the record inside a size derived from
 * the parent window. DeleteInsectCommand deletes the record without touching this view model's
 * state.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public class WeedObservationEditor2_Insect_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Its ParentWindow, when set, bounds the size of the insect editor window.
        /// </summary>
        private ViewModelBase parentViewModel;

        private string _insectName = "";
        public string InsectName
        {
            get { return _insectName; }
            set { SetProperty(ref _insectName, value, () => InsectName); }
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

        public InsectObservationDetail InsectObservationDetail { get; set; }
        private Guid _insectObservationDetailId = Guid.Empty;
        /// <summary>
        /// Set only inside UpdateData from the record's ID.
        /// </summary>
        public Guid InsectObservationDetailID { get { return _insectObservationDetailId; } }

        public WeedObservationEditor2_Insect_ViewModel(CropRecordsApp app, InsectObservationDetail insectObservationDetail, ViewModelBase parentViewModel) : base()
        {
            App = app;
            this.parentViewModel = parentViewModel;
            UpdateData(insectObservationDetail);
        }

        /// <summary>
        /// Assumes a non-null record. Assigning through the properties raises change notifications
        /// for each field.
        /// </summary>
        public void UpdateData(InsectObservationDetail insectObservationDetail)
        {
            InsectObservationDetail = insectObservationDetail;
            _insectObservationDetailId = insectObservationDetail.InsectObservationDetailID;
            InsectName = insectObservationDetail.InsectName;
            Severity = insectObservationDetail.Severity;
            Distribution = insectObservationDetail.Distribution;
        }

        public void Reload()
        {
            InsectObservationDetail.Reload();
            UpdateData(InsectObservationDetail);
        }

        private ICommand _EditInsectCommand = null;
        public ICommand EditInsectCommand
        {
            get
            {
                // Lazily created and cached for the lifetime of this view model.
                if (_EditInsectCommand == null)
                {
                    _EditInsectCommand = new DelegateCommand(EditInsect);
                }
                return _EditInsectCommand;
            }
        }
        private void EditInsect()
        {
            int WindowWidth = 800;
            int WindowHeight = 800;
            // The default size is 800 by 800. A parent window sets each side to its own size minus
            // 40, capped at 1200 by 800. For example, an 840 by 1000 parent gives 800 by 800.
            if (parentViewModel.ParentWindow != null)
            {
                WindowWidth = Convert.ToInt32(parentViewModel.ParentWindow.Width) - 40;
                if (WindowWidth > 1200) WindowWidth = 1200;
                WindowHeight = Convert.ToInt32(parentViewModel.ParentWindow.Height) - 40;
                if (WindowHeight > 800) WindowHeight = 800;
            }

            // The editor works on its own view model over the same record. Call Reload here
            // afterwards to pick up any changes it made.
            WeedObservation_InsectEditor_ViewModel vm = new WeedObservation_InsectEditor_ViewModel();
            vm.SetInsectObservationDetail(App, InsectObservationDetail);
            App.DisplayWPFWindow(null, true, "Edit Insect", ResizeMode.CanResizeWithGrip, new WeedObservation_InsectEditor_Control(), vm, WindowWidth, WindowHeight);
        }

        private ICommand _deleteInsectCommand = null;
        public ICommand DeleteInsectCommand
        {
            get
            {
                if (_deleteInsectCommand == null)
                {
                    _deleteInsectCommand = new DelegateCommand(DeleteInsect);
                }
                return _deleteInsectCommand;
            }
        }
        private void DeleteInsect()
        {
            // Deletes the record but leaves this view model's fields as they were.
            InsectObservationDetail.Delete();
        }
    }
}
