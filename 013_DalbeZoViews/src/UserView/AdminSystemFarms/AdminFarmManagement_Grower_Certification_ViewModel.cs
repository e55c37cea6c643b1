/*
 * Backs the certification panel for one grower company. SetApp seeds the certification fields
 * without raising change events. Choosing a new category in SelectedCertificationCategory changes
 * the selection on screen at once and sends it to the server in the background. If the request
 * throws, returns nothing or reports errors, the continuation puts back the previous category,
 * unless the user has already moved on to another one.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Threading.Tasks;


namespace DalbeZo.Views.UserView.AdminSystemFarms;
[SRDITransient]
public class AdminFarmManagement_Grower_Certification_ViewModel : ViewModelBase
{
    MELLAREXServerConnection _serverConnection;
    ClientDeviceUser _clientDeviceUser;
    AdminFarmManagement_Grower_ViewModel _parentViewModel;

    private Guid _companyID = Guid.Empty;

    private string certificationType = string.Empty;
    public string CertificationType
    {
        get { return certificationType; }
        set
        {
            certificationType = value;
            RaisePropertyChanged("CertificationType");
        }
    }

    private string certificationDescription = string.Empty;
    public string CertificationDescription
    {
        get { return certificationDescription; }
        set
        {
            certificationDescription = value;
            RaisePropertyChanged("CertificationDescription");
        }
    }

    /// <summary>
    /// The two choices offered for the category; the setter below does not check that a new value
    /// is one of them.
    /// </summary>
    public BindingList<string> CertificationCategories { get; set; } = new BindingList<string>() { "Uncertified", "Certified" };

    private string selectedCertificationCategory = string.Empty;
    public string SelectedCertificationCategory
    {
        get {  return selectedCertificationCategory; }
        set
        {
            // Re-selecting the current value sends no request.
            if (selectedCertificationCategory == value)
                return;

            // Kept for the rollback in the continuation below.
            var previousCategory = selectedCertificationCategory;
            selectedCertificationCategory = value;
            RaisePropertyChanged("SelectedCertificationCategory");

            // Fire-and-forget. If the request fails, the selection is restored.
            SetCompanyCertificationResultDTO result = null;
            Task.Run(async () =>
            {
                result = await SetCompanyCertificationRequest.SetCompanyCertification(_serverConnection, _companyID, CertificationType, value, "none");
            }).ContinueWith(t =>
            {
                // Example: switching from Uncertified to Certified with a failing request restores
                // Uncertified; if the user picked another value meanwhile, the field no longer
                // equals this value and that later choice stays.
                if (t.IsFaulted || result == null || result.Errors)
                {
                    System.Diagnostics.Debug.WriteLine(t.Exception);
                    if (selectedCertificationCategory == value)
                    {
                        // Writing the field rather than the property keeps the rollback from
                        // sending another request.
                        selectedCertificationCategory = previousCategory;
                        RaisePropertyChanged("SelectedCertificationCategory");
                    }
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }

    public AdminFarmManagement_Grower_Certification_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
    {

        this._clientDeviceUser = clientDeviceUser;
        this._serverConnection = serverConnection;
    }

    /// <summary>
    /// Writes backing fields directly, so no change events fire and no server request is sent for
    /// the initial category; call it before the view binds.
    /// </summary>
    public void SetApp(CropRecordsApp app, Guid companyID, string certificationType, string certificationDescription, string certificationCategory, AdminFarmManagement_Grower_ViewModel parentViewModel)
    {
        this.App = app;
        this._companyID = companyID;
        _parentViewModel = parentViewModel;
        this.certificationType = certificationType;
        this.certificationDescription = certificationDescription;
        this.selectedCertificationCategory = certificationCategory;
    }

}
