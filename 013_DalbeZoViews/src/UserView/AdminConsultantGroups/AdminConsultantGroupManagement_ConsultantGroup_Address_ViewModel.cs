/*
 * Edits one address of a company. SetApp loads a server address record, or a blank one, into
 * bindable fields. EditAddressCommand opens editing, CancelChangesCommand reloads the fields from
 * the record, and SaveChangesCommand writes only the changed fields into the record and sends it
 * to the server. DeleteCommand sends the same record with its boolean argument set to true and, on
 * success, asks the parent view model to remove this row. SavingChanges is true while a request is
 * pending, and replies are handled on the synchronization context that was current when the
 * command ran.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Documents;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;

namespace DalbeZo.Views.UserView.AdminConsultantGroups;
[SRDITransient]
public class AdminConsultantGroupManagement_ConsultantGroup_Address_ViewModel
    :  ViewModelBase
{
    private MELLAREXServerConnection _serverConnection;
    private ClientDeviceUser _clientDeviceUser;
    /// <summary>
    /// Holds the last saved values. The string and bool fields below are the working copy shown in
    /// the form; save compares them against this record, and cancel reloads them from it.
    /// </summary>
    private ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1 _companyAddress;
    private Guid _companyId = Guid.Empty;
    private AdminConsultantGroupManagement_ConsultantGroup_ViewModel _parentViewModel;

    /// <summary>
    /// Bound working-copy fields. SetApp and CancelChangesCommand fill them from _companyAddress,
    /// and the public setters change only these, never the record.
    /// </summary>
    private bool _defaultAddress = false;
    private string _description = "";
    private string _country = "";
    private string _state = "";
    private string _city = "";
    private string _street = "";
    private string _postalCode = "";
    private string _attn = "";
    /// <summary>
    /// IsBeingEdited switches the form between display and edit mode; SavingChanges marks a pending
    /// server request.
    /// </summary>
    private bool _isBeingEdited = false;
    private bool _savingChanges = false;

    public AdminConsultantGroupManagement_ConsultantGroup_Address_ViewModel(
        ClientDeviceUser clientDeviceUser,
        MELLAREXServerConnection serverConnection) 
    {
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;
    }

    /// <summary>
    /// Must run before any command is used, since all of them read _companyId and _companyAddress.
    /// </summary>
    public void SetApp(CropRecordsApp app, Guid companyID,  
        ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1 companyAddress, AdminConsultantGroupManagement_ConsultantGroup_ViewModel parentViewModel)
    {
        App = app;
        _companyId = companyID;
        _parentViewModel = parentViewModel;

        _companyAddress = companyAddress;
        // With no record given, a blank one with a fresh CompanyAddressID is made, so save and
        // delete still have an ID to send.
        if (_companyAddress == null)
        {
            _companyAddress = new ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1();
            _companyAddress.CompanyAddressID = Guid.NewGuid();
        }
        // Writes the backing fields and raises each change by name; CancelChangesCommand repeats
        // the same sequence.
        _description = _companyAddress.Description;
        RaisePropertyChanged("Description");
        _defaultAddress = _companyAddress.DefaultAddress;
        RaisePropertyChanged("DefaultAddress");
        _country = _companyAddress.Country;
        RaisePropertyChanged("Country");
        _state = _companyAddress.State;
        RaisePropertyChanged("State");
        _city = _companyAddress.City;
        RaisePropertyChanged("City");
        _street = _companyAddress.Street;
        RaisePropertyChanged("Street");
        _postalCode = _companyAddress.PostalCode;
        RaisePropertyChanged("PostalCode");
        _attn = _companyAddress.Attn;
        RaisePropertyChanged("Attn");
    }
    public string Description
    {
        get { return _description; }
        set
        {
            _description = value;
            this.RaisePropertyChanged("Description");
        }
    }
    public bool DefaultAddress
    {
        get { return _defaultAddress; }
        set
        {
            _defaultAddress = value;
            this.RaisePropertyChanged("DefaultAddress");
        }
    }
    public string Country
    {
        get { return _country; }
        set
        {
            _country = value;
            this.RaisePropertyChanged("Country");
        }
    }
    public string State
    {
        get { return _state; }
        set
        {
            _state = value;
            this.RaisePropertyChanged("State");
        }
    }
    public string City
    {
        get { return _city; }
        set
        {
            _city = value;
            this.RaisePropertyChanged("City");
        }
    }
    public string Street
    {
        get { return _street; }
        set
        {
            _street = value;
            this.RaisePropertyChanged("Street");
        }
    }
    public string PostalCode
    {
        get { return _postalCode; }
        set
        {
            _postalCode = value;
            this.RaisePropertyChanged("PostalCode");
        }
    }
    public string Attn
    {
        get { return _attn; }
        set
        {
            _attn = value;
            this.RaisePropertyChanged("Attn");
        }
    }
    public bool IsBeingEdited
    {
        get { return _isBeingEdited; }
        set
        {
            _isBeingEdited = value;
            this.RaisePropertyChanged("IsBeingEdited");
        }
    }
    public bool SavingChanges
    {
        get { return _savingChanges; }
        set
        {
            _savingChanges = value;
            this.RaisePropertyChanged("SavingChanges");
        }
    }
    public ICommand EditAddressCommand
    {
        get
        {
            // A new command is built on every read of the property; it only switches the form into
            // edit mode.
            return new DelegateCommand(() =>
            {
                IsBeingEdited = true;
            });
        }
    }


    public ICommand SaveChangesCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                SavingChanges = true;

                // Each field that differs is copied into _companyAddress before the request goes
                // out. If the server rejects them, the previous values are put back.
                var previous = new ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1();
                // Copies the record's eight editable fields into the snapshot before the
                // comparisons below overwrite them.
                CopyAddressFields(_companyAddress, previous);
                // Becomes true when any of the eight fields differs from the record; only then is
                // a request sent.
                Boolean saveChanges = false;
                if(_companyAddress.Description != _description)
                {
                    _companyAddress.Description = _description;
                    saveChanges = true;
                }
                if (_companyAddress.DefaultAddress != _defaultAddress)
                {
                    _companyAddress.DefaultAddress = _defaultAddress;
                    saveChanges = true;
                }
                if (_companyAddress.Country != _country)
                {
                    _companyAddress.Country = _country;
                    saveChanges = true;
                }
                if (_companyAddress.State != _state)
                {
                    _companyAddress.State = _state;
                    saveChanges = true;
                }
                if (_companyAddress.City != _city)
                {
                    _companyAddress.City = _city;
                    saveChanges = true;
                }
                if (_companyAddress.Street != _street)
                {
                    _companyAddress.Street = _street;
                    saveChanges = true;
                }
                if (_companyAddress.PostalCode != _postalCode)
                {
                    _companyAddress.PostalCode = _postalCode;
                    saveChanges = true;
                }
                if (_companyAddress.Attn != _attn)
                {
                    _companyAddress.Attn = _attn;
                    saveChanges = true;
                }


                if (saveChanges)
                {
                    ConsultantGroupManagementEditConsultantGroupAddressResultDTO result = null;
                    // The request runs on the thread pool. The continuation is scheduled on the
                    // synchronization context captured here, so this command must run on the UI
                    // thread for the message box and property updates to land there.
                    Task.Run(async () =>
                    {
                        // Same request as DeleteCommand, with its boolean argument false here and
                        // true there.
                        result = await ConsultantGroupManagementEditConsultantGroupAddressRequest.ConsultantGroupManagementEditConsultantGroupAddress(_serverConnection, _companyId, false, _companyAddress);
                    }).ContinueWith(t =>
                    {
                        // On an exception, a null result or errors, the previous values go back
                        // into _companyAddress and the form reopens for editing.
                        if (t.Exception != null || result == null || result.Errors)
                        {
                            // Example: City was "A" and the user typed "B". The record now holds
                            // "B", and the rollback puts "A" back, while the bound City still
                            // shows "B" so the user can retry or cancel.
                            CopyAddressFields(previous, _companyAddress);
                            SavingChanges = false;
                            IsBeingEdited = true;
                            System.Windows.MessageBox.Show("The address changes could not be saved.");
                            return;
                        }
                        SavingChanges = false;
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    SavingChanges = false;
                }


                // Runs right after the request starts, not after it finishes. The form leaves edit
                // mode at once, and a failed save reopens it from the continuation.
                IsBeingEdited = false;
            });
        }
    }
    public ICommand CancelChangesCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Discards the working copy by reloading every field from _companyAddress, which
                // holds the last accepted values or the ones restored after a failed save.
                _description = _companyAddress.Description;
                RaisePropertyChanged("Description");
                _defaultAddress = _companyAddress.DefaultAddress;
                RaisePropertyChanged("DefaultAddress");
                _country = _companyAddress.Country;
                RaisePropertyChanged("Country");
                _state = _companyAddress.State;
                RaisePropertyChanged("State");
                _city = _companyAddress.City;
                RaisePropertyChanged("City");
                _street = _companyAddress.Street;
                RaisePropertyChanged("Street");
                _postalCode = _companyAddress.PostalCode;
                RaisePropertyChanged("PostalCode");
                _attn = _companyAddress.Attn;
                RaisePropertyChanged("Attn");

                IsBeingEdited = false;
            });
        }
    }
    public ICommand DeleteCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // No local change is made before the server answers; the row is removed only on
                // success.
                SavingChanges = true;
                ConsultantGroupManagementEditConsultantGroupAddressResultDTO result = null;
                Task.Run(async () =>
                {
                    // Sends the record as last saved, not the working copy, with the boolean
                    // argument true.
                    result = await ConsultantGroupManagementEditConsultantGroupAddressRequest.ConsultantGroupManagementEditConsultantGroupAddress(_serverConnection, _companyId, true, _companyAddress);
                }).ContinueWith(t =>
                {
                    // On an exception, a null or error result the row stays in the list and the
                    // user is told.
                    if (t.Exception != null || result == null || result.Errors)
                    {
                        SavingChanges = false;
                        System.Windows.MessageBox.Show("The address could not be deleted.");
                        return;
                    }
                    // Only reached on success; the parent is given this instance to remove.
                    _parentViewModel.RemoveConsultantAddress(this);
                    SavingChanges = false;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            });
        }
    }

    /// <summary>
    /// Copies the eight editable fields but not CompanyAddressID, so restoring a snapshot into
    /// _companyAddress leaves its ID unchanged.
    /// </summary>
    private static void CopyAddressFields(
        ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1 from,
        ServerSync_ConsultantGroupManagement_GetConsultantGroup_CompanyAddress_V1 to)
    {
        to.Description = from.Description;
        to.DefaultAddress = from.DefaultAddress;
        to.Country = from.Country;
        to.State = from.State;
        to.City = from.City;
        to.Street = from.Street;
        to.PostalCode = from.PostalCode;
        to.Attn = from.Attn;
    }

}
