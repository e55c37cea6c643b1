/*
 * Edits the signed-in user's own contact details and device description, and offers clipboard,
 * support-query and logout commands. SetUser must run first. It loads the device user's contact
 * into the backing fields, assigning them directly so no setter fires, and then raises change
 * notifications for the view. After that, each contact setter stores the new value, notifies, and
 * reloads the contact from storage. It saves only if the stored value differs, so an unchanged
 * edit causes no write. The commands reach the server through the injected connection.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Clipboard = System.Windows.Clipboard;

namespace DalbeZo.Views.UserView.UserSettings;

[SRDITransient]
public class UserSettingsView_ViewModel : ViewModelBase
{
    private readonly ClientDeviceUser _clientDeviceUser;
    private readonly MELLAREXServerConnection _serverConnection;

    /// <summary>
    /// Every string field starts empty, so bindings read "" rather than null until SetUser runs.
    /// When the device user has no contact, the contact fields stay empty.
    /// </summary>
    public UserSettingsView_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
    {
        _clientDeviceUser = clientDeviceUser;
        _serverConnection = serverConnection;

        _firstName = "";
        _userJobTitle = string.Empty;
        _lastName = "";
        _addressLine1 = "";
        _addressLine2 = "";
        _city = "";
        _state = "";
        _postalCode = "";
        _email1 = "";
        _email2 = "";
        _mobile = "";
        _work = "";
        _home = "";
        _fax = "";
        _clientDeviceID = "";
        _clientDeviceUserID = "";
        clientDeviceDescription = "";
    }

    public override Type WPFViewType()
    {
        return typeof(UserSettingsView);
    }

    private bool _isAdministrator;
    /// <summary>
    /// A display-only flag: the setter just notifies and nothing is saved. SetUser fills it from
    /// the device user.
    /// </summary>
    public bool IsAdministrator
    {
        get { return _isAdministrator; }         
        set { _isAdministrator = value; RaisePropertyChanged("IsAdministrator");}
    }

    private bool _isDebug;
    /// <summary>
    /// SetUser fills this from GlobalFlags.IsDebug(); like IsAdministrator, it is never written
    /// back.
    /// </summary>
    public bool IsDebug
    {
        get { return _isDebug; }
        set { _isDebug = value; RaisePropertyChanged("IsDebug"); }
    }

    private string _firstName;
    /// <summary>
    /// Before SetUser runs the contact is null, so an edit only changes the field. After that, the
    /// contact is reloaded first so the comparison uses the stored value rather than a stale copy.
    /// The header is rebuilt only when a save actually happened.
    /// </summary>
    public string FirstName
    {
        get { return _firstName; }
        set
        {
            _firstName = value; 
            RaisePropertyChanged("FirstName");
            if (_contact != null)
            {
                _contact.Reload();
                if (_contact.FirstName != _firstName)
                {
                    _contact.FirstName = _firstName;
                    _contact.Save();
                    UpdateHeaderText();
                }
            }
        }
    }
    private string _userJobTitle;
    /// <summary>
    /// Follows the same reload, compare and save pattern as the other contact fields, written with
    /// early returns. Changing the job title does not touch the header.
    /// </summary>
    public string UserJobTitle
    {
        get { return _userJobTitle; }
        set
        {
            _userJobTitle = value;
            RaisePropertyChanged("UserJobTitle");
            if (_contact == null) return;
            _contact.Reload();
            if (_contact.UserJobTitle == _userJobTitle) return;
            _contact.UserJobTitle = _userJobTitle;
            _contact.Save();
        }
    }
        
    private string _lastName;
    /// <summary>
    /// As with FirstName, a saved change here also rebuilds the header text.
    /// </summary>
    public string LastName
    {
        get { return _lastName; }
        set
        {
            _lastName = value; 
            RaisePropertyChanged("LastName");
            if (_contact != null)
            {
                _contact.Reload();
                if (_contact.LastName != _lastName)
                {
                    _contact.LastName = _lastName;
                    _contact.Save();
                    UpdateHeaderText();
                }
            }
        }
    }
    private string _addressLine1;
    public string AddressLine1
    {
        get { return _addressLine1; }
        set
        {
            _addressLine1 = value;
            RaisePropertyChanged("AddressLine1");
            if (_contact == null) return;
            _contact.Reload();
            if (_contact.AddressLine1 == _addressLine1) return;
            _contact.AddressLine1 = _addressLine1;
            _contact.Save();
        }
    }
    private string _addressLine2;
    public string AddressLine2
    {
        get { return _addressLine2; }
        set
        {
            _addressLine2 = value;
            RaisePropertyChanged("AddressLine2");
            if (_contact == null) return;
            _contact.Reload();
            if (_contact.AddressLine2 == _addressLine2) return;
            _contact.AddressLine2 = _addressLine2;
            _contact.Save();
        }
    }
    private string _city;
    public string City
    {
        get { return _city; }
        set
        {
            _city = value;
            RaisePropertyChanged("City");
            if (_contact == null) return;
            _contact.Reload();
            if (_contact.City == _city) return;
            _contact.City = _city;
            _contact.Save();
        }
    }
    private string _state;
    /// <summary>
    /// Bound as State but stored in the contact's Province field, both here and when SetUser loads
    /// it.
    /// </summary>
    public string State
    {
        get { return _state; }
        set
        {
            _state = value;
            RaisePropertyChanged("State");
            if (_contact == null) return;
            _contact.Reload();
            if (_contact.Province == _state) return;
            _contact.Province = _state;
            _contact.Save();
        }
    }
    private string _postalCode;
    public string PostalCode
    {
        get { return _postalCode; }
        set
        {
            _postalCode = value;
            RaisePropertyChanged("PostalCode");
            if (_contact == null) return;
            _contact.Reload();
            if (_contact.PostalCode == _postalCode) return;
            _contact.PostalCode = _postalCode;
            _contact.Save();
        }
    }
    private string _email1;
    /// <summary>
    /// Email1 maps to the contact's Email field, while Email2 below maps to Email2.
    /// </summary>
    public string Email1
    {
        get { return _email1; }
        set
        {
            _email1 = value;
            RaisePropertyChanged("Email1");
            if (_contact == null) return;
            _contact.Reload();
            if (_contact.Email == _email1) return;
            _contact.Email = _email1;
            _contact.Save();
        }
    }
    private string _email2;
    public string Email2
    {
        get { return _email2; }
        set
        {
            _email2 = value;
            RaisePropertyChanged("Email2");
            if (_contact != null)
            {
                _contact.Reload();
                if (_contact.Email2 != _email2)
                {
                    _contact.Email2 = _email2;
                    _contact.Save();
                }
            }
        }
    }
    private string _mobile;
    /// <summary>
    /// Mobile, Work and Home map to the contact's Cellular, BusinessPhone and HomePhone fields
    /// respectively.
    /// </summary>
    public string Mobile
    {
        get { return _mobile; }
        set
        {
            _mobile = value;
            RaisePropertyChanged("Mobile");
            if (_contact != null)
            {
                _contact.Reload();
                if (_contact.Cellular != _mobile)
                {
                    _contact.Cellular = _mobile;
                    _contact.Save();
                }
            }
        }
    }
    private string _work;
    public string Work
    {
        get { return _work; }
        set
        {
            _work = value;
            RaisePropertyChanged("Work");
            if (_contact != null)
            {
                _contact.Reload();
                if (_contact.BusinessPhone != _work)
                {
                    _contact.BusinessPhone = _work;
                    _contact.Save();
                }
            }
        }
    }
    private string _home;
    public string Home
    {
        get { return _home; }
        set
        {
            _home = value;
            RaisePropertyChanged("Home");
            if (_contact != null)
            {
                _contact.Reload();
                if (_contact.HomePhone != _home)
                {
                    _contact.HomePhone = _home;
                    _contact.Save();
                }
            }
        }
    }
    private string _fax;
    public string Fax
    {
        get { return _fax; }
        set
        {
            _fax = value;
            RaisePropertyChanged("Fax");
            if (_contact != null)
            {
                _contact.Reload();
                if (_contact.Fax != _fax)
                {
                    _contact.Fax = _fax;
                    _contact.Save();
                }
            }
        }
    }
    private string _clientDeviceID;
    /// <summary>
    /// ClientDeviceID and ClientDeviceUserID hold the device user's IDs as text for display and for
    /// the copy commands. Their setters only notify and save nothing.
    /// </summary>
    public string ClientDeviceID
    {
        get { return _clientDeviceID; }
        set
        {
            _clientDeviceID = value;
            RaisePropertyChanged("ClientDeviceID");
        }
    }
    private string _clientDeviceUserID;
    public string ClientDeviceUserID
    {
        get { return _clientDeviceUserID; }
        set
        {
            _clientDeviceUserID = value;
            RaisePropertyChanged("ClientDeviceUserID");
        }
    }
    /// <summary>
    /// Saved on the device user record as UserDescription, not on the contact. Because it does not
    /// depend on the contact, it reloads and writes even before SetUser has run.
    /// </summary>
    public string ClientDeviceDescription
    {
        get { return clientDeviceDescription; }
        set
        {
            clientDeviceDescription = value;
            RaisePropertyChanged("ClientDeviceDescription");
                        
            _clientDeviceUser.Reload();
            if (_clientDeviceUser.UserDescription != clientDeviceDescription)
            {
                _clientDeviceUser.UserDescription = clientDeviceDescription;
                _clientDeviceUser.Save();
            }
        }
    }

    /// <summary>
    /// For example, first name "Sam" with an empty last name gives "Settings - Sam " with a
    /// trailing space. Only SetUser and the FirstName and LastName setters call this.
    /// </summary>
    private void UpdateHeaderText()
    {
        HeaderText = "Settings - " + _firstName + " " + _lastName;
    }
  
    /// <summary>
    /// Null until SetUser runs, and it stays null when the device user has no contact. Every
    /// contact setter checks it before touching storage.
    /// </summary>
    private Contact _contact;

    private string clientDeviceDescription;

    /// <summary>
    /// Must be called before the view is used. Fields are assigned directly instead of through the
    /// public setters, because those setters would reload and save the contact. The change
    /// notifications are raised by hand instead.
    /// </summary>
    public void SetUser(CropRecordsApp app)
    {
        App = app;
        IsDebug = GlobalFlags.IsDebug();
        _contact = _clientDeviceUser?.Contact;
        IsAdministrator = _clientDeviceUser.IsAdministrator;
        ClientDeviceID = _clientDeviceUser.ClientDeviceID.ToString();
        ClientDeviceUserID = _clientDeviceUser.ClientDeviceUserID.ToString();
        // Assigned to the field directly, bypassing the ClientDeviceDescription setter, so loading
        // never writes the description back.
        clientDeviceDescription = _clientDeviceUser.UserDescription;

        RaisePropertyChanged("ClientDeviceDescription");
        
        // When the contact is missing, the contact fields keep their constructor values and the
        // header text is not set here.
        if (_contact != null)
        {
            _firstName = _contact.FirstName;
            RaisePropertyChanged("FirstName");
            _lastName = _contact.LastName;
            RaisePropertyChanged("LastName");
            UpdateHeaderText();
            _addressLine1 = _contact.AddressLine1;
            RaisePropertyChanged("AddressLine1");
            _addressLine2 = _contact.AddressLine2;
            RaisePropertyChanged("AddressLine2");
            _city = _contact.City;
            RaisePropertyChanged("City");
            _state = _contact.Province;
            RaisePropertyChanged("State");
            _postalCode = _contact.PostalCode;
            RaisePropertyChanged("PostalCode");
            _email1 = _contact.Email;
            RaisePropertyChanged("Email1");
            _email2 = _contact.Email2;
            RaisePropertyChanged("Email2");
            _mobile = _contact.Cellular;
            RaisePropertyChanged("Mobile");
            _work = _contact.BusinessPhone;
            RaisePropertyChanged("Work");
            _home = _contact.HomePhone;
            RaisePropertyChanged("Home");
            _fax = _contact.Fax;
            RaisePropertyChanged("Fax");
            _userJobTitle = _contact.UserJobTitle;
            RaisePropertyChanged("UserJobTitle");
        }
    }  
    
    /// <summary>
    /// Each of these command properties builds a new DelegateCommand every time it is read. For an
    /// ID abc, the clipboard receives clientdeviceid='abc'.
    /// </summary>
    public ICommand CopyClientDeviceIDCommand =>
        new DelegateCommand(() => 
            {
                Clipboard.SetDataObject($"clientdeviceid='{_clientDeviceID}'");
            });
    
    public ICommand CopyClientDeviceUserIDCommand =>
        new DelegateCommand(() => 
        {
            Clipboard.SetDataObject($"clientdeviceuserid='{_clientDeviceUserID}'");
        });
    /// <summary>
    /// Answers pending support queries from the server. It fetches the queued requests, builds one
    /// result row per request, and sends all the rows back in a single call.
    /// </summary>
    public ICommand SupportQueryCommand =>
        new DelegateCommand(async () =>
        {
            try
            {
                GetClientDeviceQueriesResultDTO? clientDeviceQueries = await GetClientDeviceQueriesRequest.GetClientDeviceQueries(serverConnection: _serverConnection);
                var results = new List<ServerSync_SendClientDeviceQueriesResults_Request_Row_V1>();
                // A null result means nothing came back, and the handler ends without sending
                // anything.
                if (clientDeviceQueries == null) return;

                foreach (ServerSync_GetClientDeviceQueries_Result_Row_V1 clientDeviceQuery in clientDeviceQueries.Requests)
                {
                    // Each row carries this device's ID and echoes the request's ID. Its ResultSQL
                    // is a fixed message followed by the current UTC tick count, so each reply
                    // text differs.
                    var result = new ServerSync_SendClientDeviceQueriesResults_Request_Row_V1()
                    {
                        ClientDeviceID = _clientDeviceUser.ClientDeviceID,
                        ClientDeviceQueryRequestID = clientDeviceQuery.ClientDeviceQueryRequestID,
                        ResultSQL = $"This worked {DateTime.UtcNow.Ticks}"
                    };

                    results.Add(result);
                }

                // An empty request list sends nothing.
                if (results.Count > 0)
                {
                    await SendClientDeviceQueriesResultsRequest.SyncSendClientDeviceQueriesResults(serverConnection: _serverConnection, rows: results);
                    return;
                }
            }
            catch (Exception e)
            {
                // Any failure, whether from the fetch or the send, is written to the console and
                // then rethrown.
                Console.WriteLine(e);
                throw;
            }
        });
    
 public ICommand TestTokenLoginCommand =>
        new DelegateCommand(async () =>
        {
        });
  
    public ICommand LogoutCommand =>
        new DelegateCommand(async () =>
        {
            // Passing CancellationToken.None means this logout call cannot be cancelled.
            await _serverConnection.Logout(System.Threading.CancellationToken.None);
        });
    
    /// <summary>
    /// Works the same as Logout, but calls LogoutEverywhere on the connection, also with no
    /// cancellation.
    /// </summary>
    public ICommand LogoutEverywhereCommand =>
        new DelegateCommand(async () =>
        {
            await _serverConnection.LogoutEverywhere(System.Threading.CancellationToken.None);
        });
}
