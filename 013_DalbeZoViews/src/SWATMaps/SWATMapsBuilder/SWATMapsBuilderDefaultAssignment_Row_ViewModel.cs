/*
 * Backs one row of the company-to-default-map-builder grid. The row holds a company and its chosen
 * builder, lets the user pick a different builder, and hides itself when a search does not match.
 * Picking a builder updates the row at once and sends the choice to the server on a worker thread.
 * The row then reverts on the captured synchronization context if the server result is missing or
 * flagged with errors. Filter is called from outside the row and only toggles IsVisible.
 */
using System.Text.RegularExpressions;
using System.Web;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    // This class is to display the mapping company default rows in GridControl in SWATMapsAssignDefaultView
    [CropRecordsPCL.SRDITransient]
    public class SWATMapsBuilderDefaultAssignment_Row_ViewModel : ViewModelBase
    {
        // Use _ for non-GUI fields, use  camel case for variables
        private MELLAREXServerConnection _serverConnection;
        private string _companyName;
        private string _companySearchTerm;
        private string _builderDisplayName;
        private ClientDeviceUser _clientDeviceUser;

        public Guid CompanyID { get; set; } = Guid.Empty;

        public string CompanyName
        {
            get
            {
                return _companyName;
            }

            set
            {
                _companyName = value;
                Regex _nonAlphaNumericAndSpacesRegex = new Regex("[^a-zA-Z0-9 ]");
                // Keeps a stripped copy for Filter that holds only ASCII letters, digits and
                // spaces, so "A&B Farms, Ltd." can also be matched as "AB Farms Ltd". The value
                // must not be null, because Regex.Replace throws on a null input.
                _companySearchTerm = _nonAlphaNumericAndSpacesRegex.Replace(value, "");
            }
        }
        public Guid BuilderContactID { get; set; }
        public string BuilderFirstName { get; set; }
        public string BuilderLastName { get; set; }

        public string BuilderDisplayName
        {
            get
            {
                return _builderDisplayName;
            }

            set
            {
                _builderDisplayName = value;
                // Raises the change on every set, unlike IsVisible, which raises it only when the
                // value actually changes.
                RaisePropertyChanged(nameof(BuilderDisplayName));
            }
        }
        private bool _isVisible = true;
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    RaisePropertyChanged(nameof(IsVisible));
                }
            }
        }

        public SWATMapsBuilderDefaultAssignment_Row_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        public void SetupRow()
        {
        }

        #region Commands
        RelayCommand<ViewModelBaseWPF> _chooseDefaultMapperCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseDefaultMapperCommand => _chooseDefaultMapperCommand ??
                                                                          (_chooseDefaultMapperCommand = new RelayCommand<ViewModelBaseWPF>(ChooseDefaultMapperAction));
        private async Task ChooseDefaultMapperAction(ViewModelBaseWPF selectedVM)
        {
            if (selectedVM == null)
            {
                return;
            }
            if (selectedVM is UnLinkedComboBoxTextAndIDViewModel)
            {
                UnLinkedComboBoxTextAndIDViewModel linkedVM = (UnLinkedComboBoxTextAndIDViewModel)selectedVM;
                // The previous builder is captured before the optimistic update so the
                // continuation can put it back.
                Guid previousBuilderContactID = BuilderContactID;
                string previousBuilderDisplayName = BuilderDisplayName;
                BuilderContactID = linkedVM.ID;
                BuilderDisplayName = linkedVM.Text;
                SetCompanyDefaultMapBuilderResultDTO responDTO = null;
                // Use Task, or the whole app will freeze
                _ = Task.Run(async () =>
                {
                    // BuilderContactID is read here after it was set above, so the server receives
                    // the newly picked contact.
                    responDTO = await SetCompanyDefaultMapBuilderRequest.SetCompanyDefaultMapBuilder(_serverConnection, this.CompanyID, this.BuilderContactID);
                }).ContinueWith(t =>
                {
                    // The request catches its own errors and returns null, so a null result or
                    // one with errors set puts the row back to the builder it showed before.
                    if (responDTO == null || responDTO.Errors)
                    {
                        // ContinueWith also runs after a faulted task, so an exception thrown by
                        // the request leaves responDTO null and also lands here. The continuation
                        // is scheduled on the synchronization context current when the command
                        // ran, so these setters raise their change events on that context.
                        BuilderContactID = previousBuilderContactID;
                        BuilderDisplayName = previousBuilderDisplayName;
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }
        #endregion

        internal void Filter(string searchText)
        {
            // The search text is tried against both the full company name and its stripped form,
            // and the row stays visible if either comparison succeeds.
            this.IsVisible = StringSearch.LooseCompare(this.CompanyName, searchText) || 
                StringSearch.LooseCompare(this._companySearchTerm, searchText);
        }
    }
}
