/*
 * Presents one field operation and its measurement types as an expandable tree row. SetApp copies
 * the operation's type, machine type, season and times into bindable properties. Expanding the row
 * starts a background refresh of the operation's measurement types, and a continuation on the
 * captured synchronization context rebuilds MeasurementTypes with one child view model per item.
 * Child rows share this row's TabbedView, and a command saves the operation as a zipped shapefile.
 */
using CropRecordsClientDB;
using CropRecordsPCL.JohnDeere;
using CropRecordsPCL.Models;
using System.ComponentModel;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
    public class MyJohnDeere_Browser_View_Organization_Farm_Field_FieldOperation_ViewModel
        : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser = null;
        private MJD_FieldOperation _mjd_fieldoperation = null;
        private Company _company = null;
        /// <summary>
        /// Bound by the view; it is cleared and refilled on each expand and cleared on Dispose.
        /// </summary>
        public BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_FieldOperationMeasurementType_ViewModel> MeasurementTypes { get; set; }
            = new BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_FieldOperationMeasurementType_ViewModel>();
        private string _fieldOperationType = "";
        public string FieldOperationType
        {
            get { return _fieldOperationType; }
            set
            {
                _fieldOperationType = value;
                RaisePropertyChanged("FieldOperationType");
            }
        }

        private string _adaptMachineType = "";
        public string AdaptMachineType
        {
            get { return _adaptMachineType; }
            set
            {
                _adaptMachineType = value;
                RaisePropertyChanged("AdaptMachineType");
            }
        }

        private string _cropSeason = "";
        public string CropSeason
        {
            get { return _cropSeason; }
            set
            {
                _cropSeason = value;
                RaisePropertyChanged("CropSeason");
            }
        }


        /// <summary>
        /// These three dates hold DateTime.MinValue until SetApp copies the operation's values.
        /// </summary>
        private DateTime _modifiedTime = DateTime.MinValue;
        public DateTime ModifiedTime
        {
            get { return _modifiedTime; }
            set
            {
                _modifiedTime = value;
                RaisePropertyChanged("ModifiedTime");
            }
        }

        private DateTime _startDate = DateTime.MinValue;
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged("StartDate");
            }
        }

        private DateTime _endDate = DateTime.MinValue;
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                RaisePropertyChanged("EndDate");
            }
        }

        private bool _expanded = false;
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                RaisePropertyChanged("Expanded");
                // Each assignment of true fetches again, even when the row was already expanded;
                // collapsing keeps the loaded children.
                if (_expanded == true)
                {
                    GetMeasurementTypes();
                }
            }
        }

        public void SetApp
            (
            CropRecordsApp app, 
            ClientDeviceUser clientDeviceUser, 
            Company company, 
            MJD_FieldOperation mjd_fieldoperation
            )
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _mjd_fieldoperation = mjd_fieldoperation;
            _company = company;
            FieldOperationType = mjd_fieldoperation.FieldOperationType;
            AdaptMachineType = mjd_fieldoperation.AdaptMachineType;
            CropSeason = mjd_fieldoperation.CropSeason;
            ModifiedTime = mjd_fieldoperation.ModifiedTime;
            StartDate = mjd_fieldoperation.StartDate;
            EndDate = mjd_fieldoperation.EndDate;
        }

        private void GetMeasurementTypes()
        {
            // Only exceptions thrown while starting the refresh land here. A failure inside the
            // background task ends in that task, and its continuation sees refreshedSuccessfully
            // still false and leaves the list empty.
            try
            {
                TryGetMeasurementTypes();
            }
            catch (Exception e)
            {

            }
        }

        private void TryGetMeasurementTypes()
        {
            bool refreshedSuccessfully = false;
            // Emptying first shows a blank list while the fetch runs, so children from an earlier
            // expand don't linger.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MeasurementTypes);
            // The flag is written by the background task and read by the continuation.
            // ContinueWith starts only after the task has ended, so the read sees the final value.
            Task.Run(async () => {
                var result = await _mjd_fieldoperation.RefreshFieldOperationMeasurementTypes().ConfigureAwait(true);
                refreshedSuccessfully = result;
            }).ContinueWith(t =>
            {
                // ContinueWith runs even when the task faulted, so this check is what keeps a
                // failed or false refresh from rebuilding the list.
                if (refreshedSuccessfully == false)
                {
                    return;
                }
                // Clearing again means the last continuation to run wins. If the row is expanded
                // twice quickly, both continuations fill from the same source list, and without
                // this clear the second one would append a duplicate of every measurement type.
                CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MeasurementTypes);
                // This runs on the synchronization context that was current when the refresh
                // started, so additions to the bound list happen on the thread that owns the view.
                foreach (var mjd_fieldoperationmeasurementtype in _mjd_fieldoperation.FieldOperationMeasurementTypes)
                {
                    var newfieldoperationmesaurmenttype = new MyJohnDeere_Browser_View_Organization_Farm_Field_FieldOperationMeasurementType_ViewModel();
                    newfieldoperationmesaurmenttype.SetApp(App, _clientDeviceUser, _company, mjd_fieldoperationmeasurementtype);
                    newfieldoperationmesaurmenttype.TabbedView = TabbedView;
                    MeasurementTypes.Add(newfieldoperationmesaurmenttype);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Copies this row's TabbedView to each child already in the list; children created later
        /// receive it in the fill loop instead.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var mjd_fieldoperationmeasurementtype in MeasurementTypes)
            {
                mjd_fieldoperationmeasurementtype.TabbedView = TabbedView;
            }
        }

        public System.Windows.Input.ICommand DownloadSHPCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(async () =>
                {
                    var dlg = new Microsoft.Win32.SaveFileDialog();

                    // Type and season are joined with no separator, so a type of seeding and a
                    // season of S1 suggest seedingS1.zip.
                    dlg.FileName = _fieldOperationType + _cropSeason + ".zip";

                    if (dlg.ShowDialog() == true)
                    {
                        var filepath = new FilePathApp(dlg.FileName);
                        await _mjd_fieldoperation.GetFieldOperationShpZip(filepath);
                    }
                });
            }
        }

        public override void Dispose()
        {
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(MeasurementTypes);
            base.Dispose();
        }
    }
}
