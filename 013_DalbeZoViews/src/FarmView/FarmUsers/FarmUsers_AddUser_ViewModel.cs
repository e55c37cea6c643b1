/*
 * Backs the add-user tab: it holds the form fields the view binds to and sends them to the server
 * to create a farm user account. SetFarm must run before AddNowCommand executes, because it
 * supplies the farm and owning company whose IDs go into the request and whose names fill the
 * labels. If the server reports success the tab closes itself. Any other outcome leaves the form
 * filled in so the user can retry.
 */
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Windows.Input;

namespace DalbeZo.Views.FarmView.FarmUsers;

[SRDITransient()]
public class FarmUsers_AddUser_ViewModel : ViewModelBase
{
    private CropRecordsClientDB.Farm_Desktop? _farm = null;
    private CropRecordsClientDB.Company? _grower = null;
    private CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
    private MELLAREXServerConnection _serverConnection;

    public override Type WPFViewType()
    {
        return typeof(FarmUsers_AddUser_View);
    }

    private string growerName = "";
    public string GrowerName
    {
        get { return growerName; }
        set 
        { 
            growerName = value; 
            RaisePropertyChanged(nameof(GrowerName)); 
        }
    }

    private string _farmName = "";
    public string FarmName
    {
        get { return _farmName; }
        set
        {
            _farmName = value;
            RaisePropertyChanged(nameof(FarmName));
        }
    }

    /// <summary>
    /// New users start with the farmer role, and this value goes straight into the request as the
    /// farmer flag.
    /// </summary>
    private bool _isFarmer = true;
    public bool IsFarmer
    {
        get { return _isFarmer; }
        set
        {
            _isFarmer = value;
            RaisePropertyChanged(nameof(IsFarmer));
        }
    }

    private string _email = "";
    public string Email
    {
        get => _email;
        set
        {
            _email = value;
            RaisePropertyChanged(nameof(Email));
        }
    }

    private string _firstName = "";
    public string FirstName
    {
        get => _firstName;
        set
        {
            _firstName = value;
            RaisePropertyChanged(nameof(FirstName));
        }
    }

    private string _lastName = "";
    public string LastName
    {
        get => _lastName;
        set
        {
            _lastName = value;
            RaisePropertyChanged(nameof(LastName));
        }
    }

    public FarmUsers_AddUser_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
    {
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
        HeaderText = "Add User";
    }
    /// <summary>
    /// The company comes from farm.OwnedByCompany, so reading CompanyName throws a
    /// NullReferenceException if the farm has no owner loaded.
    /// </summary>
    public void SetFarm(CropRecordsApp app, CropRecordsClientDB.Farm_Desktop farm)
    {
        App = app;
        _farm = farm;
        _grower = farm.OwnedByCompany;

        GrowerName = _grower.CompanyName;
        FarmName = farm.FarmName;
    }

    public ICommand AddNowCommand
    {
        get
        {
            // A new command object is built each time the property is read.
            return new DelegateCommand(async () =>
            {
                // Loading is cleared before the result is checked, so the busy state ends before
                // any message box shows.
                Loading = true; 
                var addResult = await CropRecordsPCL.ServerConnection.CreateFarmUserAccount2Request.CreateFarmUserAccount2(_serverConnection, _grower.CompanyID, _farm.FarmID, Email, IsFarmer, FirstName, LastName);
                Loading = false;
                // There are three outcomes: a null result means no response came back, Success
                // false shows the server's message, and anything else counts as created and closes
                // the tab.
                if (addResult == null)
                {
                    System.Windows.MessageBox.Show("Error Connecting");
                    return;
                }
                else if (addResult.Success == false)
                {
                    System.Windows.MessageBox.Show("Error: " + addResult.ErrorMessage);
                    return;
                }
                else
                {
                    System.Windows.MessageBox.Show("Success");
                    CloseTab();
                }
                return;
            });
        }
    }
}
