/*
 * Presents one farm as an expandable row whose children are field view models. SetApp stores the
 * farm object, its name and its ID. Fields are fetched either when Expanded is set to true or
 * through GetFieldsCommand, and both paths go through GetFields. The fetch refreshes the farm's
 * fields in the background and rebuilds Fields on the captured context, with each child receiving
 * this row's TabbedView.
 */
using CropRecordsClientDB;
using CropRecordsPCL.JohnDeere;
using CropRecordsWPF;
using System.ComponentModel;

namespace DalbeZo.Views.JD.MyJohnDeereBrowser
{
    public class MyJohnDeere_Browser_View_Organization_Farm_ViewModel
        : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser = null;
        private Company _company = null;
        public BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_ViewModel> Fields
            { get; set; } = new BindingList<MyJohnDeere_Browser_View_Organization_Farm_Field_ViewModel>();
        private MJD_Farm _mjdFarm;
        private string _farmname;
        public string FarmName
        {
            get { return _farmname; }
            set
            {
                _farmname = value; 
                RaisePropertyChanged("FarmName");
            }
        }

        private string _farmId;
        public string FarmID
        {
            get { return _farmId; }
            set
            {
                _farmId = value;
                RaisePropertyChanged("FarmID");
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

                if (_expanded == true)
                {
                    GetFields();
                }
            }
        }

        public void SetApp
            (
            CropRecordsApp app, 
            ClientDeviceUser clientDeviceUser, 
            Company company,
            MJD_Farm mjd_farm
            )
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            // Written to the backing field, so no FarmName change notification is raised here,
            // unlike FarmID below.
            _farmname = mjd_farm.JDFarmName;
            _mjdFarm = mjd_farm;
            _company = company;
            FarmID = mjd_farm.JDFarmID;
        }

        public System.Windows.Input.ICommand GetFieldsCommand
        {
            get
            {
                // Reloads the fields without toggling the expander, using the same
                // clear-and-rebuild sequence as an expand.
                return new DelegateCommand(() =>
                {
                    GetFields();
                });
            }
        }

        private void GetFields()
        {
            try 
            {
                TryGetFields();
            }
            catch (Exception e)
            {

            }
        }

        private void TryGetFields()
        {
            bool refreshedSuccessfully = false;
            // Fields empties at once and fills again only if RefreshFields returns true, so a
            // failed refresh leaves the list empty rather than showing the old fields.
            CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Fields);
            Task.Run(async () => {
                
                var result = await _mjdFarm.RefreshFields().ConfigureAwait(true);
                refreshedSuccessfully = result;
            }).ContinueWith(t =>
            {
                if (refreshedSuccessfully == false)
                {
                    return;
                }
                // Cleared again because two overlapping fetches, such as running the command
                // during an expand, would otherwise both append the farm's fields.
                CropRecordsWPF.ViewModelBase_Manager.ClearBindingList(Fields);
                foreach (var field in _mjdFarm.Fields)
                {
                    var vm = new MyJohnDeere_Browser_View_Organization_Farm_Field_ViewModel();
                    vm.SetApp(App, _clientDeviceUser, _company, field);
                    vm.TabbedView = TabbedView;
                    Fields.Add(vm);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Hands the current TabbedView to each existing field row; new rows receive it in the fill
        /// loop.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (var field in Fields)
            {
                field.TabbedView = TabbedView;
            }
        }
    }
}
