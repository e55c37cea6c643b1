/*
 * A view model for one crop health entry on a weed observation. It mirrors a
 * CropHealthObservationDetail record's name, severity and distribution as bindable properties.
 * UpdateData copies the record's fields in, and Reload refreshes the record from its store before
 * copying again. EditCropHealthCommand opens a WPF editor window for the record, sized from the
 * parent view model's window. DeleteCropHealthCommand deletes the record. Neither command updates
 * this view model's copied properties.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Observations.WeedObservationEditorWPF
{
    public class WeedObservationEditor2_CropHealth_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Gives access to the hosting window so the editor can be sized to fit inside it.
        /// </summary>
        private ViewModelBase parentViewModel;
        private string _cropHealthName = "";
        public string CropHealthName
        {
            get { return _cropHealthName; }
            set { SetProperty(ref _cropHealthName, value, () => CropHealthName); }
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

        public CropHealthObservationDetail CropHealthObservationDetail { get; set; }
        private Guid _CropHealthObservationDetailID = Guid.Empty;
        /// <summary>
        /// Read-only copy of the record's ID, changed only through UpdateData.
        /// </summary>
        public Guid CropHealthObservationDetailID { get { return _CropHealthObservationDetailID; } }

        public WeedObservationEditor2_CropHealth_ViewModel(CropRecordsApp app, CropHealthObservationDetail crophealthObservationDetail, ViewModelBase parentViewModel) : base()
        {
            App = app;
            this.parentViewModel = parentViewModel;
            UpdateData(crophealthObservationDetail);
        }

        /// <summary>
        /// Expects a non-null record. Each property assignment goes through SetProperty, so bound
        /// controls refresh.
        /// </summary>
        public void UpdateData(CropHealthObservationDetail crophealthObservationDetail)
        {
            CropHealthObservationDetail = crophealthObservationDetail;
            _CropHealthObservationDetailID = crophealthObservationDetail.CropHealthObservationDetailID;
            CropHealthName = crophealthObservationDetail.CropHealthName;
            Severity = crophealthObservationDetail.Severity;
            Distribution = crophealthObservationDetail.Distribution;
        }


        public void Reload()
        {
            CropHealthObservationDetail.Reload();
            UpdateData(CropHealthObservationDetail);
        }

        private ICommand _EditCropHealthCommand = null;
        public ICommand EditCropHealthCommand
        {
            get
            {
                // Built on first access and cached, so all bindings share one command.
                if (_EditCropHealthCommand == null)
                {
                    _EditCropHealthCommand = new DelegateCommand(EditCropHealth);
                }
                return _EditCropHealthCommand;
            }
        }
        private void EditCropHealth()
        {
            int WindowWidth = 800;
            int WindowHeight = 800;
            // Without a parent window the editor is 800 by 800. Otherwise it is 40 smaller than
            // the parent in each direction, capped at 1200 wide and 800 high. For example, a 1000
            // by 900 parent gives 960 by 800.
            if (parentViewModel.ParentWindow != null)
            {
                WindowWidth = Convert.ToInt32(parentViewModel.ParentWindow.Width) - 40;
                if (WindowWidth > 1200) WindowWidth = 1200;
                WindowHeight = Convert.ToInt32(parentViewModel.ParentWindow.Height) - 40;
                if (WindowHeight > 800) WindowHeight = 800;
            }

            // The editor gets its own view model over the same record. This view model's copied
            // strings stay as they are until Reload copies them again.
            WeedObservation_CropHealthEditor_ViewModel vm = new WeedObservation_CropHealthEditor_ViewModel();
            vm.SetCropHealthObservationDetail(App, CropHealthObservationDetail);
            App.DisplayWPFWindow(null, true, "Edit CropHealth", ResizeMode.CanResizeWithGrip, new WeedObservation_CropHealthEditor_Control(), vm, WindowWidth, WindowHeight);
        }

        private ICommand _deleteCropHealthCommand = null;
        public ICommand DeleteCropHealthCommand
        {
            get
            {
                if (_deleteCropHealthCommand == null)
                {
                    _deleteCropHealthCommand = new DelegateCommand(DeleteCropHealth);
                }
                return _deleteCropHealthCommand;
            }
        }
        private void DeleteCropHealth()
        {
            // Deletes only the record; this view model and its properties are left unchanged.
            CropHealthObservationDetail.Delete();
        }
    }
}
