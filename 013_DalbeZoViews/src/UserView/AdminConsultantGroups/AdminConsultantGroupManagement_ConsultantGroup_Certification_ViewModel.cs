/*
 * Shows and changes a company's certification category. SetApp loads the type, description and
 * current category without contacting the server. After that, each change of
 * SelectedCertificationCategory sends the new category to the server in the background and reverts
 * the selection if the call fails. CertificationCategories supplies the three choices offered.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminConsultantGroups;
[SRDITransient]
public class AdminConsultantGroupManagement_ConsultantGroup_Certification_ViewModel 
    :  ViewModelBase
{
    private ClientDeviceUser _clientDeviceUser;
    private MELLAREXServerConnection _serverConnection;
    private Guid _companyID = Guid.Empty;

    private string _certificationType = string.Empty;
    public string CertificationType
    {
        get { return _certificationType; }
        set {
            _certificationType = value;
            RaisePropertyChanged("CertificationType");
        }
    }
    private string _certificationDescription = string.Empty;
    public string CertificationDescription
    {
        get { return _certificationDescription; }
        set { 
            _certificationDescription = value;
        RaisePropertyChanged("CertificationDescription");
        }
    }
    private string _selectedCertificationCategory = string.Empty;
    public string SelectedCertificationCategory
    {
        get { return _selectedCertificationCategory; }
        set
        {
            // Skipping an unchanged value keeps repeated writes of the same selection from sending
            // another request.
            if (_selectedCertificationCategory == value) return;
            var previousCategory = _selectedCertificationCategory;
            _selectedCertificationCategory = value;
            RaisePropertyChanged("SelectedCertificationCategory");
            SetCompanyCertificationResultDTO result = null;
            Task.Run(async () =>
            {
                // Fire-and-forget: if the call fails, the previous selection is restored.
                result = await SetCompanyCertificationRequest.SetCompanyCertification(_serverConnection, _companyID, CertificationType, value, "none");
            }).ContinueWith(t =>
            {
                // Rolls back only if the field still holds this call's value. For example, if the
                // user picks Certified and then Uncertified and the first call fails, Uncertified
                // stays, because the field no longer equals Certified.
                if ((t.IsFaulted || result == null || result.Errors) && _selectedCertificationCategory == value)
                {
                    // Restores through the field, not the setter, so the rollback sends no request
                    // of its own.
                    _selectedCertificationCategory = previousCategory;
                    RaisePropertyChanged("SelectedCertificationCategory");
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }

    private AdminConsultantGroupManagement_ConsultantGroup_ViewModel _parentViewModel;

    public BindingList<string> CertificationCategories { get; set; } = new BindingList<string>
    {
        "Uncertified",
        "Certified",
        "Authorized Certifier"
    };

    public AdminConsultantGroupManagement_ConsultantGroup_Certification_ViewModel(
        ClientDeviceUser clientDeviceUser,
        MELLAREXServerConnection serverConnection)
    {
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
    }

    /// <summary>
    /// Writes the backing fields directly, so loading raises no PropertyChanged and sends no
    /// request; it must run before the view binds so the view reads these values.
    /// </summary>
    public void SetApp(CropRecordsApp app, Guid companyID, 
                        string certificationType, string certificationDescription, string certificationCategory, 
                        AdminConsultantGroupManagement_ConsultantGroup_ViewModel parentViewModel)
    {
        App = app;
        _companyID = companyID;
        _parentViewModel = parentViewModel;

        _certificationType = certificationType;
        _certificationDescription = certificationDescription;
        _selectedCertificationCategory = certificationCategory;

    }

}
