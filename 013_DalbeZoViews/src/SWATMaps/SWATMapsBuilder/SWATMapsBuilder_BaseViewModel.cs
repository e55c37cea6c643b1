/*
 * Shared state for the builder screens. It holds the server connection and device user, a
 * work-order list in an unfiltered form and a bindable form, and pick lists for companies, farms
 * and fields. The constructor sets App, the header text and the dependencies, then calls the
 * virtual SetApp hook, which does nothing here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using CropRecordsClientDB;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;

namespace DalbeZo.Views.SWATMaps.SWATMapsBuilder
{

    public class SWATMapsBuilder_BaseViewModel : ViewModelBase
    {
        protected List<SwatMapFieldWorkOrdersDisplayRow> UnfilteredWorkOrderRows { get; set; } = new List<SwatMapFieldWorkOrdersDisplayRow>();
        public ObservableCollection<SwatMapFieldWorkOrdersDisplayRow> WorkOrderRows { get; set; } = new ObservableCollection<SwatMapFieldWorkOrdersDisplayRow>();

        public BindingList<UnLinkedComboBoxTextAndIDViewModel> AvailableCompanies { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> AvailableFarms { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
        public BindingList<UnLinkedComboBoxTextAndIDViewModel> AvailableFields { get; set; } = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();

        protected ClientDeviceUser _clientDeviceUser;
        protected MELLAREXServerConnection _serverConnection;


        /// <summary>
        /// Init
        /// </summary>
        /// <param name="app"></param>
        /// <param name="clientDeviceUser"></param>
        /// <param name="serverConnection"></param>
        public SWATMapsBuilder_BaseViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            App = app;
            HeaderText = "SWAT Map Builder";

            App = app;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            // SetApp runs during the base constructor, before any derived constructor body. An
            // override would therefore see the header as "SWAT Map Builder" and any fields its own
            // constructor has not yet set.
            SetApp();
        }

        protected virtual void SetApp()
        {
            
        }
    }

}
