/*
 * Backs one row in a list of field work orders for map building, showing the order's field, farm,
 * company and assigned mapper, along with a notes popup. Choosing a mapper updates the displayed
 * name and contact at once. It then replaces the work order's role on the server: the old role is
 * deleted when one exists, and a new one is set. On success the row stores the farm-contact and
 * role IDs returned by the server and asks an optional refresher to refilter the list. On a failed
 * result or any exception, the displayed mapper reverts.
 */
using System.ComponentModel;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{
    public class SwatMapFieldWorkOrdersDisplayRow : ViewModelBase
    {
        private MELLAREXServerConnection _serverConnection;
        private ClientDeviceUser _clientDeviceUser;
        private string _assignedToName;
        private ISwatMapsBuilder_ViewModel_Refresher _swatMapsBuilderViewModelRefresher;
        private bool showMappingNotesPopup;

        public SwatMapFieldWorkOrdersDisplayRow(MELLAREXServerConnection serverConnection, ISwatMapsBuilder_ViewModel_Refresher swatMapsBuilderViewModelRefresher = null)
        {
            _serverConnection = serverConnection;
            _swatMapsBuilderViewModelRefresher = swatMapsBuilderViewModelRefresher;
        }

        #region Data

        public DateTime WorkOrderDate { get; set; }
        public bool Completed { get; set; }
        public DateTime CompletedDateTime { get; set; }
        public string ContactName { get; set; }
        public Guid ContactID { get; set; }
        public string FieldName { get; set; }
        public Guid FieldID { get; set; }
        public string FarmName { get; set; }
        public string FarmCompanyName { get; set; }
        public Guid FarmID { get; set; }
        public string UTMzone { get; set; }
        public string CompanyName { get; set; }
        public Guid CompanyID { get; set; }
        public string LorbeBexName { get; set; }
        public string Notes { get; set; }
        public string AssignedToName
        {
            get
            {
                return _assignedToName;
            }

            set
            {
                _assignedToName = value;
                RaisePropertyChanged(nameof(AssignedToName));
            }
        }

        /// <summary>
        /// Non-empty once a role exists for this work order. ChooseMapperAction uses it to decide
        /// whether the old role must be deleted first, and sets it from the server result.
        /// </summary>
        public Guid AssignedToFarmContactID { get; set; }
        public Guid AssignedToContactID { get; set; }
        public int Priority { get; set; }
        public long SortOrder { get; set; }
        public string FieldOperationSubType { get; set; }

        /// <summary>
        /// Role and work order IDs sent to the server; the role ID is replaced by the one the
        /// server returns after each successful mapper change.
        /// </summary>
        public Guid FieldWorkOrderRoleId { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderId { get; set; } = Guid.Empty;

        public BindingList<UnLinkedComboBoxTextAndIDViewModel> AvailableMappers { get; set; }

        private RelayCommand<ViewModelBaseWPF> _chooseMapperCommand;
        public RelayCommand<ViewModelBaseWPF> ChooseMapperCommand => _chooseMapperCommand ??
                                                                     (_chooseMapperCommand =
                                                                       new RelayCommand<ViewModelBaseWPF>(
                                                                         ChooseMapperAction));
        private async Task ChooseMapperAction(ViewModelBaseWPF fieldvm)
        {
            if (fieldvm == null)
            {
                return;
            }
            if (fieldvm is UnLinkedComboBoxTextAndIDViewModel)
            {
                var previousName = AssignedToName;
                var previousContactID = AssignedToContactID;
                try
                {
                    UnLinkedComboBoxTextAndIDViewModel linkedvm = (UnLinkedComboBoxTextAndIDViewModel)fieldvm;
                    // Read before anything changes, so an existing role is detected from the row's
                    // state at the moment of the pick.
                    var hasValue = this.AssignedToFarmContactID != Guid.Empty;
                    // The name and contact change at once. If the server call then fails, the
                    // previous mapper is restored.
                    AssignedToName = linkedvm.Text;
                    AssignedToContactID = linkedvm.ID;
                    if (hasValue)
                    {
                        // The delete's result is not checked. An exception from it jumps to the
                        // catch below, which reverts the displayed mapper without calling the set
                        // request.
                        await DeleteFieldWorkOrderRoleRequest.DeleteFieldWorkOrderRole(_serverConnection, FieldWorkOrderRoleId);
                    }

                    // Sends AssignedToContactID, which already holds the picked contact.
                    var result = await SetSwatMapBuilderFieldWorkOrderRoleRequest.SetSwatMapBuilderFieldWorkOrderRole(_serverConnection, FieldWorkOrderId, AssignedToContactID);
                    if (result == null || result.Errors)
                    {
                        AssignedToName = previousName;
                        AssignedToContactID = previousContactID;
                        return;
                    }

                    // Both IDs come from the server, so the next pick sees a non-empty farm
                    // contact and deletes this role first.
                    AssignedToFarmContactID = result.FarmContactID;
                    FieldWorkOrderRoleId = result.FieldWorkOrderRoleID;

                    // Without a refresher the list is not refiltered.
                    if (_swatMapsBuilderViewModelRefresher == null)
                    {
                        return;
                    }
                    _swatMapsBuilderViewModelRefresher.FilterWorkOrderRows();
                        
                }
                catch (Exception)
                {
                    // Any exception from either request restores only the name and contact shown
                    // before the pick.
                    AssignedToName = previousName;
                    AssignedToContactID = previousContactID;
                }
            }
        }
        /// <summary>
        /// Each read of the popup commands builds a new DelegateCommand. Both commands only set
        /// ShowMappingNotesPopup, which raises a change on every set.
        /// </summary>
        public ICommand ShowMappingNotesPopupCommand =>
      new DelegateCommand(() =>
      {
          this.ShowMappingNotesPopup = true;
      });
        public ICommand CloseMappingNotesPopupCommand =>
            new DelegateCommand(() =>
            {
                this.ShowMappingNotesPopup = false;
            });
        public bool ShowMappingNotesPopup
        {
            get
            {
                return showMappingNotesPopup;
            }
            set
            {
                showMappingNotesPopup = value;
                RaisePropertyChanged(nameof(ShowMappingNotesPopup));
            }
        }
        #endregion Data
    }
}
