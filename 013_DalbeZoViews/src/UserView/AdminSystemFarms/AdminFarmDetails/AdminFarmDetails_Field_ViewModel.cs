/*
 * One field row in a farm's field list. The container builds it with the user, the server
 * connection and the field-details navigator. SetApp must then supply the app, farm ID, farm name
 * and field record before the row is shown. FieldPressedCommand hands those values and TabbedView
 * to the navigator to open that field's detail tab. CompareTo orders rows by FieldName using
 * StringLogicalComparer.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminSystemFarms.AdminFarmDetails
{
    [SRDITransient]
    public class AdminFarmDetails_Field_ViewModel : ViewModelBase, IComparable<AdminFarmDetails_Field_ViewModel>
    {
        private readonly AdminFieldDetails_TabNavigator _adminFieldDetailsTabNavigator;
        private ClientDeviceUser _clientDeviceUser;
        private MELLAREXServerConnection _srServerConnection;

        private Guid _farmID = Guid.Empty;
        private string _farmName = "";

        private FarmAdminGetFieldsResult_Field_DTO _fieldDto;

        private string _fieldName = "";
        public string FieldName { get { return _fieldName; } set { _fieldName = value; RaisePropertyChanged("FieldName"); } }

        public AdminFarmDetails_Field_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, AdminFieldDetails_TabNavigator adminFieldDetailsTabNavigator)
        {
            _clientDeviceUser = clientDeviceUser;
            _srServerConnection = serverConnection;
            _adminFieldDetailsTabNavigator = adminFieldDetailsTabNavigator;
        }

        /// <summary>
        /// The farm view model calls this right after resolving the row. The field record is kept
        /// whole so it can be passed on unchanged when the row is pressed.
        /// </summary>
        public void SetApp(CropRecordsApp app, Guid farmID, string farmName, FarmAdminGetFieldsResult_Field_DTO fieldDto)
        {
            App = app;
            _fieldDto = fieldDto;
            _farmID = farmID;
            _farmName = farmName;

            FieldName = fieldDto.FieldName;
        }

        public ICommand FieldPressedCommand
        {
            get
            {
                // Each read of the property creates a new command, and the command uses whatever
                // TabbedView the row holds at the moment it runs.
                return new DelegateCommand(async () =>
                    _adminFieldDetailsTabNavigator.DisplayAdminFieldDetails(TabbedView, _farmID, _farmName, _fieldDto)
                    );
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override Type WPFViewType()
        {
            return typeof(AdminFarmDetails_Field_View);
        }

        public int CompareTo(AdminFarmDetails_Field_ViewModel? other)
        {
            // other must not be null, because its FieldName is read directly.
            return StringLogicalComparer.Compare(FieldName, other.FieldName);
        }
    }
}
