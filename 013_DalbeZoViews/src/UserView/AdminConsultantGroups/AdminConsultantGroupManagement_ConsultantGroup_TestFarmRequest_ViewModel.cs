/*
 * Displays one test farm request for a company as three bindable strings: farm name, local request
 * time and status. The parameterless constructor leaves them empty until SetApp copies them from
 * the server record.
 */
using System;
using DalbeZo.Views.MainWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminConsultantGroups;
[SRDITransient]
public class AdminConsultantGroupManagement_ConsultantGroup_TestFarmRequest_ViewModel
    :  ViewModelBase
{
    private ClientDeviceUser _clientDeviceUser;

    private Guid _companyId = Guid.Empty;
    private string _status ="";
    public string Status
    {
        get { return _status; }
        set { _status = value;
            RaisePropertyChanged("Status");
        }
    }

    private string _testFarmName = "";
    public string TestFarmName
    {
        get { return _testFarmName; }
        set { _testFarmName = value;
            RaisePropertyChanged("TestFarmName");
        }
    }

    private string _requestDate = "";
    public string RequestDate
    {
        get { return _requestDate; }
        set {
            _requestDate = value;
            RaisePropertyChanged("RequestDate");
        }
    }
    public AdminConsultantGroupManagement_ConsultantGroup_TestFarmRequest_ViewModel() {}

    public void SetApp(CropRecordsApp app,
        ClientDeviceUser clientDeviceUser,
        Guid companyID, 
        ServerSync_ConsultantGroupManagement_GetConsultantGroup_CreateTestFarmRequest_V1 createTestFarmRequest)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _companyId = companyID;
        TestFarmName = createTestFarmRequest.TestFarmName;
        // RequestDateTicks is read as UTC and shown in local time in the current culture's default
        // format; e.g. ticks for 14:00 UTC appear as 16:00 on a machine at UTC+2.
        var requestDate = new DateTime(createTestFarmRequest.RequestDateTicks, 
            DateTimeKind.Utc);
        requestDate = requestDate.ToLocalTime();
        RequestDate = requestDate.ToString();
        Status = createTestFarmRequest.RequestStatus;
    }
}
