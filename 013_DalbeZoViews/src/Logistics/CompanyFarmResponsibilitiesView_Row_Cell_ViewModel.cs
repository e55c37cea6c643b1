/*
 * Backs one cell of a farm row: the people who hold one responsibility tag for one company, farm
 * and season. SetFarmAndColumn stores that context and fills People from the stored responsibility
 * records. Every later method reads that context, so SetFarmAndColumn must run first. Adding a
 * person either saves a responsibility record directly or, when the chosen entry has an empty ID,
 * first asks the server to add a farm contact and applies the returned changes. Change events for
 * matching records then update People by verb.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows.Controls;


namespace DalbeZo.Views.Logistics;


[SRDITransient]
public class CompanyFarmResponsibilitiesView_Row_Cell_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection,ClientDeviceUser_Sync clientDeviceUserSync,CompanyFarmResponsibility_Manager companyFarmResponsibilityManager) : ViewModelBase()
{
    private ClientDeviceUser clientDeviceUser = clientDeviceUser;
    private MELLAREXServerConnection serverConnection = serverConnection;
    private ClientDeviceUser_Sync clientDeviceUserSync = clientDeviceUserSync;
    private CompanyFarmResponsibility_Manager companyFarmResponsibilityManager = companyFarmResponsibilityManager;
    private Company _company;
    private Company _grower;
    private Farm_Desktop _farm;
    private string _season = "";
    private FarmContact _farmContact;
    private Guid _cropId = Guid.Empty;
    private string _managedBy = "?";
    public BindingList<CompanyFarmResponsibilitiesView_Row_Cell_FarmContact_ViewModel> People { get; set; } = [];
    public override Guid ID
    {
        get
        {
            return _cropId;
        }
    }
    public string ManagedBy
    {
        get
        {
            return _managedBy;
        }
        set
        {
            _managedBy = value;
            OnPropertyChanged(nameof(ManagedBy));
        }
    }

    /// <summary>
    /// Used as the Responsibility value both when reading and when saving records, and the row
    /// picks which cells get an event by comparing against it.
    /// </summary>
    public string ColTag = "";

    public void SetFarmAndColumn(CropRecordsApp app, Company company,Farm_Desktop farm,string season, string colTitle, string colTag)

    {
        App = app;
        _company = company;
        _farm = farm;
        _grower = farm.OwnedByCompany;
        _farmContact = CropRecordsClientDB.Farm_Manager.GetFarmContact(farm, clientDeviceUser.Contact);
        _season = season;
        ColTag = colTag;
        GetPeople();

    }
    /// <summary>
    /// Reloads only the company, grower and farm objects; People is not rebuilt. _company must
    /// already be set by SetFarmAndColumn.
    /// </summary>
    public override void Refresh()
    {
        _company.Reload();
        _grower?.Reload();
        _farm?.Reload();
    }
    /// <summary>
    /// Clears People and then rebuilds it. Each stored record for this company, farm, season and
    /// tag gets its own view model, paired with a FarmContact loaded from the farm's database by
    /// the record's FarmContactID.
    /// </summary>
    private void GetPeople()
    {
        ViewModelBase_Manager.ClearBindingList(People);

        var responsibilities =  companyFarmResponsibilityManager.GetResponsibilities(_company, _farm, _season, ColTag);

        foreach (var r in responsibilities)
        {
            var app = new CompanyFarmResponsibilitiesView_Row_Cell_FarmContact_ViewModel();
            var fc = new FarmContact(_farm.DBInfo,r.FarmContactID);
            app.SetFarmContact(r, fc);
            People.Add(app);
        }


    }

    private RelayCommand<ViewModelBaseWPF>? addFarmContactCommand;

    public RelayCommand<ViewModelBaseWPF> AddFarmContactCommand => addFarmContactCommand ?? (addFarmContactCommand = new(AddFarmContactAction));

    /// <summary>
    /// Ignores any parameter that is not an entry from the row's FarmContacts list. An entry with a
    /// non-empty ID is used directly as the farm contact ID.
    /// </summary>
    private async Task AddFarmContactAction(ViewModelBaseWPF? vm1)
    {
        if (vm1 == null) return;
        if (vm1 is not CompanyFarmResponsibilitiesView_FarmContact_ViewModel) return;
        var vm = (CompanyFarmResponsibilitiesView_FarmContact_ViewModel)vm1;
        var contactID = vm.ID;
        var faContactID = vm.ContactID;


        if (contactID == Guid.Empty)
        {
            AddFarmContactResultDTO? result = null;
            // The server call runs on a thread-pool thread and is not awaited. The continuation
            // uses the synchronization context captured at this call, so it saves the record and
            // sets vm.FarmContactID on the calling thread. It also runs if the task fails, but
            // result is then null and it returns.
            _ = Task.Run(async () =>
            {
                result = await AddFarmContactRequest.AddFarmContact(serverConnection, _farm.FarmID, faContactID);
                if (result == null) { return; }
                if (result.Errors) { return; }
                if (!result.Success) { return; }
                // An empty Changes list only skips ProcessChanges; the continuation still adds the
                // responsibility when FarmContactID is set.
                if (result.Changes.Count<=0) { return; }
                var errorQueue = new ConcurrentQueue<string?>();
                clientDeviceUserSync.ProcessChanges(errorQueue,result.Changes);
            }).ContinueWith(t => {
                if (result == null) { return; }
                if (result.Errors) { return; }
                if (!result.Success) { return; }
                if (result.FarmContactID == Guid.Empty) { return; }
                AddResponsibilitiesIfNotExisting(result.FarmContactID);

                vm.FarmContactID = result.FarmContactID;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        if (contactID != Guid.Empty)
        {
            AddResponsibilitiesIfNotExisting(contactID);
        }
    }

    /// <summary>
    /// Saves one new record for this cell's company, farm, season and tag. It skips the save when
    /// the ID is empty, when the person is already in People, or when a stored record already
    /// exists. It never adds to People itself.
    /// </summary>
    private void AddResponsibilitiesIfNotExisting(Guid farmContactID)
    {
        if (farmContactID == Guid.Empty) return;
        if (People.Any(t => t.FarmContactID == farmContactID)) return; //Already have this person in the list
        var list = CompanyFarmResponsibility_Manager.GetResponsibilitiesForFarmContact(_company, _farm, _season, ColTag, farmContactID);
        if (list.Count != 0) return; //Already has this dude as a responsibility

        //Add this person as a responsibility
        new CompanyFarmResponsibility(_farm.DBInfo)
        {
            CompanyID = _company.CompanyID,
            FarmID = _farm.FarmID,
            FarmContactID = farmContactID,
            Season = _season,
            Responsibility = ColTag
        }.Save();

    }

    /// <summary>
    /// Returns unless the event's company, farm, season and tag all match this cell. Create then
    /// adds a view model for the record ID, Update refreshes matching items, and Destroy removes
    /// them. Any other verb does nothing.
    /// </summary>
    internal void On_CompanyFarmResponsibility_Event(CropRecordsClientDB.CompanyFarmResponsibility_EventArgs args)
    {
        if (args.CompanyID != _company.CompanyID) return;
        if (_farm.FarmID != args.FarmID) return;
        if (_season != args.Season) return;
        if (args.Responsibilty != ColTag) return;

        if (args.EventTypeVerb == CREventTypeVerb.Create)
        {
            ViewModelBase_Extended_Manager.AddNewItem<CompanyFarmResponsibilitiesView_Row_Cell_FarmContact_ViewModel>(People, _farm.DBInfo, args.CompanyFarmResponsibilityID);
            return;
        }
        if (args.EventTypeVerb == CREventTypeVerb.Update)
        {
            ViewModelBase_Manager.RefreshMatchingItems<CompanyFarmResponsibilitiesView_Row_Cell_FarmContact_ViewModel>(People, args.CompanyFarmResponsibilityID);
            return;
        }
        if (args.EventTypeVerb == CREventTypeVerb.Destroy)
        {
            ViewModelBase_Manager.RemoveMatchingItems<CompanyFarmResponsibilitiesView_Row_Cell_FarmContact_ViewModel>(People, args.CompanyFarmResponsibilityID);
            return;
        }
    }

    private RelayCommand<ViewModelBaseWPF>? deleteFarmContactResponsibilityCommand;

    public RelayCommand<ViewModelBaseWPF> DeleteFarmContactResponsibilityCommand => deleteFarmContactResponsibilityCommand ?? (deleteFarmContactResponsibilityCommand = new(DeleteFarmContactResponsibilityAction));

    /// <summary>
    /// Removes every stored record for this person's FarmContactID under this cell's company, farm,
    /// season and tag, not only the record the view model came from.
    /// </summary>
    private async Task DeleteFarmContactResponsibilityAction(ViewModelBaseWPF? vm)
    {
        if (vm == null) return;
        if (vm is not CompanyFarmResponsibilitiesView_Row_Cell_FarmContact_ViewModel) return;
        var app = (CompanyFarmResponsibilitiesView_Row_Cell_FarmContact_ViewModel)vm;
        var rlist = CompanyFarmResponsibility_Manager.GetResponsibilitiesForFarmContact(_company, _farm, _season, ColTag , app.FarmContactID);
        foreach (var r in rlist) r.Delete();
    }

    /// <summary>
    /// Acts only on an empty cell. It copies each previous-season holder of this tag, and
    /// AddResponsibilitiesIfNotExisting skips duplicates.
    /// </summary>
    public void CarryForwardResponsibilities()
    {
        if (People.Count != 0) return;

        var prevseason = GetPreviousSeason(_season);
        if (prevseason != "")
        {
            var list = companyFarmResponsibilityManager.GetResponsibilities(_company, _farm, prevseason, ColTag);
            foreach (var r in list)
            {
                AddResponsibilitiesIfNotExisting(r.FarmContactID);
            }
        }
    }

    /// <summary>
    /// Expects text of the form "&lt;word&gt; &lt;year&gt;". For example, "Spring 2024" gives "Fall
    /// 2023", and "Fall 2024" (or any first word other than Spring) gives "Spring 2024". Empty
    /// text, or text that does not split into exactly two parts, gives "". A year that fails to
    /// parse stays 0.
    /// </summary>
    private string GetPreviousSeason(string season)
    {
        if (season == "") return "";
        var a = season.Split(' ');
        if (a == null) return "";
        if (a.Length != 2) return "";
        int year = 0;
        int.TryParse(a[1], out year);
        if (a[0] == "Spring") return "Fall " + (year-1).ToString();
        return "Spring " + (year).ToString();


    }
}
