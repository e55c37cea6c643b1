/*
 * Builds one row of the responsibilities grid: one farm, with its candidate contacts, one cell per
 * standard responsibility, and two notes. The row is created through dependency injection and
 * stays empty until SetFarm supplies the company, farm and season. SetFarm then fills
 * FarmContacts, resolves and sets up each cell, and loads both notes. The Note and SeasonNote
 * setters write through to stored note records. Responsibility change events are filtered by
 * company, farm and season and passed to the cells whose tag matches.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.Logistics;


[SRDITransient]
public class CompanyFarmResponsibilitiesView_Row_ViewModel: ViewModelBase
{

    /// <summary>
    /// Holds one cell per entry of StandardResponsibilities, in that order, and each cell's ColTag
    /// is that entry's Tag.
    /// </summary>
    public BindingList<CompanyFarmResponsibilitiesView_Row_Cell_ViewModel> Cells { get; set; } = new();
    public BindingList<CompanyFarmResponsibilitiesView_FarmContact_ViewModel> FarmContacts { get; set; } = new();

    private Company _company;
    private Company _grower;
    private Farm_Desktop _farm;
    private ClientDeviceUser _clientDeviceUser;
    private FarmContact _farmContact;
    private string _season="";
    private Guid _farmId = Guid.Empty;
    private string _note = "";
    private string _seasonNote = "";
    /// <summary>
    /// This field caches the farm-wide note, stored with Season ""; the next field caches the note
    /// for _season.
    /// </summary>
    private CompanyFarmResponsibilityNote? _companyFarmResponsibilityNote;
    private CompanyFarmResponsibilityNote? _companyFarmResponsibilityNoteSeason;
    private readonly IServiceProvider _serviceProvider;
    private string _farmName = "";
    public override Guid ID
    {
        get
        {
            return _farmId;
        }
    }
    public string Note
    {
        get
        {
            return _note;
        }
        // Looks up the farm-wide record if none is cached, and creates an unsaved one if none
        // exists. Otherwise it reloads the record, so the comparison is against the stored text.
        // It saves only when that text differs, so setting the text already stored causes no save.
        set
        {
            _note = value;
            RaisePropertyChanged(nameof(Note));
            if (_companyFarmResponsibilityNote==null)
            {
                _companyFarmResponsibilityNote = CompanyFarmResponsibilityNote_Manager.GetCompanyFarmResponsibilityNotes(_company, _farm, "");

            }
            if (_companyFarmResponsibilityNote == null)
            {
                _companyFarmResponsibilityNote = new CompanyFarmResponsibilityNote(_farm.DBInfo)
                {
                    CompanyID = _company.CompanyID,
                    FarmID = _farm.FarmID,
                    Season = "",
                };
            }
            else
            {
                _companyFarmResponsibilityNote.Reload();
            }
            if (_companyFarmResponsibilityNote != null && _companyFarmResponsibilityNote.Note != _note)
            {
                _companyFarmResponsibilityNote.Note = _note;
                _companyFarmResponsibilityNote.Save();
            }
        }
    }


    public string SeasonNote
    {
        get
        {
            return _seasonNote;
        }
        // Works like Note, but on the record whose Season is _season, so each season keeps its own
        // note beside the farm-wide one.
        set
        {
            _seasonNote = value;
            RaisePropertyChanged(nameof(SeasonNote));
            if (_companyFarmResponsibilityNoteSeason == null)
            {
                _companyFarmResponsibilityNoteSeason = CompanyFarmResponsibilityNote_Manager.GetCompanyFarmResponsibilityNotes(_company, _farm, _season);

            }
            if (_companyFarmResponsibilityNoteSeason == null)
            {
                _companyFarmResponsibilityNoteSeason = new CompanyFarmResponsibilityNote(_farm.DBInfo)
                {
                    CompanyID = _company.CompanyID,
                    FarmID = _farm.FarmID,
                    Season = _season,
                };
            }
            else
            {
                _companyFarmResponsibilityNoteSeason.Reload();
            }
            if (_companyFarmResponsibilityNoteSeason != null && _companyFarmResponsibilityNoteSeason.Note != _seasonNote)
            {
                _companyFarmResponsibilityNoteSeason.Note = _seasonNote;
                _companyFarmResponsibilityNoteSeason.Save();
            }
        }
    }
    /// <summary>
    /// Writes the backing field instead of calling the Note setter, so loading never saves. A
    /// missing record shows as "".
    /// </summary>
    private void GetNote()
    {
        _companyFarmResponsibilityNote = CompanyFarmResponsibilityNote_Manager.GetCompanyFarmResponsibilityNotes(_company, _farm,"");
        if (_companyFarmResponsibilityNote != null)
        {
            _note = _companyFarmResponsibilityNote.Note;
        }
        else
        {
            _note = "";
        }
        RaisePropertyChanged(nameof(Note));
    }
    /// <summary>
    /// Does the same as GetNote for the current season's record.
    /// </summary>
    private void GetSeasonNote()
    {
        _companyFarmResponsibilityNoteSeason = CompanyFarmResponsibilityNote_Manager.GetCompanyFarmResponsibilityNotes(_company, _farm, _season);
        if (_companyFarmResponsibilityNoteSeason != null)
        {
            _seasonNote = _companyFarmResponsibilityNoteSeason.Note;
        }
        else
        {
            _seasonNote = "";
        }
        RaisePropertyChanged(nameof(SeasonNote));
    }
    /// <summary>
    /// Only stores the dependencies; the service provider is kept for resolving cells in GetCells.
    /// </summary>
    public CompanyFarmResponsibilitiesView_Row_ViewModel(
        ClientDeviceUser clientDeviceUser,
        IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _clientDeviceUser = clientDeviceUser;
       
    }

    /// <summary>
    /// This has to be called in the controlling viewmodel when the rows are created.
    /// </summary>
    /// <param name="app"></param>
    /// <param name="company"></param>
    /// <param name="farm"></param>
    /// <param name="season"></param>
    public void SetFarm(CropRecordsApp app, Company company,Farm_Desktop farm, string season)

    {
        // App must be set before GetFarmContacts and GetCells, because they pass it to each child
        // view model.
        App = app;
        _company = company;
        _farm = farm;
        // ID and the event filter both compare against this copy of the farm ID.
        _farmId = farm.FarmID;
        _grower = farm.OwnedByCompany;
        _farmContact  = CropRecordsClientDB.Farm_Manager.GetFarmContact(farm, _clientDeviceUser.Contact);
        _season = season;
        _farmName = farm.FarmName;
        OnPropertyChanged(nameof(FarmName));
        GetFarmContacts();
        GetCells();
        GetNote();
        GetSeasonNote();
    }

    /// <summary>
    /// Adds the farm's contacts for this company first. It then adds company contacts whose
    /// ContactID is not yet listed, so a person linked both ways appears once, as a farm contact.
    /// The combined list is then sorted.
    /// </summary>
    private void GetFarmContacts()
    {
        ViewModelBase_Manager.ClearBindingList<CompanyFarmResponsibilitiesView_FarmContact_ViewModel>(FarmContacts);

        var contacts = Farm_Manager.FarmContactsForCompany(_farm, _company);
        foreach (var contact in contacts)
        {
            var app = new CompanyFarmResponsibilitiesView_FarmContact_ViewModel();
            app.SetFarmContact(App, contact);
            FarmContacts.Add(app);
        }
        foreach (var contact in Company_Manager.Contacts(_company))
        {
            if (FarmContacts.Any(t => t.ContactID == contact.ContactID)) continue;
            var app = new CompanyFarmResponsibilitiesView_FarmContact_ViewModel();
            app.SetContact(App, contact);
            FarmContacts.Add(app);
        }
        BindingListHelper.Sort(FarmContacts);
    }
    /// <summary>
    /// Each cell comes from the service provider (GetRequiredService throws if the type is not
    /// registered) and receives the entry's Title and Tag.
    /// </summary>
    private void GetCells()
    {
        ViewModelBase_Manager.ClearBindingList(Cells);
        var list = ICompanyFarmResponsibility_Manager.StandardResponsibilities();

        foreach (var item in list)
        {
            var app = _serviceProvider.GetRequiredService<CompanyFarmResponsibilitiesView_Row_Cell_ViewModel>();
            app.SetFarmAndColumn(App,_company, _farm, _season, item.Title, item.Tag);
            Cells.Add(app);
        }

    }
    /// <summary>
    /// Reloads the company, grower and farm; cells, contacts and notes are not rebuilt.
    /// </summary>
    public override void Refresh()
    {
        _company.Reload();
        _grower?.Reload();
        _farm?.Reload();
    }

    /// <summary>
    /// Returns for another company, farm or season, then forwards the event to each cell whose
    /// ColTag matches. The cell repeats the checks and applies the verb. ToList copies the matching
    /// cells before the loop.
    /// </summary>
    internal void On_CompanyFarmResponsibility_Event(CropRecordsClientDB.CompanyFarmResponsibility_EventArgs args)
    {
        if (args.CompanyID != _company.CompanyID) return;

        if (_farmId != args.FarmID) return;
        if (_season != args.Season) return;
        {
            foreach (var cell in Cells.Where(t=> t.ColTag  == args.Responsibilty).ToList())
            {
                cell.On_CompanyFarmResponsibility_Event(args);
            }
        }

    }

    public string FarmName
    {
        get
        {
            return _farmName;
        }
        set
        {
            _farmName = value;
            OnPropertyChanged(nameof(FarmName));
        }
    }

    /// <summary>
    /// Each cell copies last season's holders only if it currently has no people.
    /// </summary>
    public void CarryForwardResponsibilities()
    {
        foreach (var cell in Cells)
        {
            cell.CarryForwardResponsibilities();
        }
    }
}
