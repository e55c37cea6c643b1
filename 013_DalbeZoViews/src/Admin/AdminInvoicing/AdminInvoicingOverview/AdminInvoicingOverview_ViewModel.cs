/*
 * View model for a partner invoicing overview. It fetches the company list from the server, wraps
 * each company in a row object, and keeps two lists: every loaded row, and the rows that currently
 * pass the search text and hide-empty filter. Calls run in a fixed order: SetApp starts
 * LoadPartners, which fills the rows and then calls FilterCompanies. FilterCompanies updates each
 * row's visibility, rebuilds the visible list and sums the totals over visible rows. Commands
 * export the visible rows to CSV and hand non-empty companies or past invoices to the tab
 * navigators.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

using DalbeZo.Views.Invoices;
using DalbeZo.Views.Invoices.CreateInvoices;

using CropRecordsClientDB;

using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;

using CropRecordsWPF;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;

using System.IO;
using RenraTec.CSV;
using Periods = CropRecordsPCL.SwatConstants.Periods;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminInvoicingOverview;

[SRDITransient]
public class AdminInvoicingOverview_ViewModel : ViewModelBase
{
    #region Initialization

    public override Type WPFViewType() => typeof(AdminInvoicingOverview_View);


    /// <summary>
    /// Both navigators are used only by the invoice commands, which pass them the current
    /// TabbedView so they can open new tabs.
    /// </summary>
    private readonly CreateInvoices_TabNavigator _createInvoicesTabNavigator;
    private readonly PastInvoices_TabNavigator _pastInvoicesTabNavigator;
    /// <summary>
    /// Given to every row in SetCompany during a load, so all rows share this user.
    /// </summary>
    private ClientDeviceUser _cdu;
    /// <summary>
    /// Used only by LoadPartners to request the company list.
    /// </summary>
    private MELLAREXServerConnection _serverConnection;
    /// <summary>
    /// Used to resolve one row object per company during a load, rather than creating the rows with
    /// new.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// Only stores its dependencies and sets the header. No data is loaded until SetApp is called.
    /// </summary>
    public AdminInvoicingOverview_ViewModel(
        ClientDeviceUser clientDeviceUser,
        MELLAREXServerConnection serverConnection,
        CreateInvoices_TabNavigator createInvoicesTabNavigator,
        PastInvoices_TabNavigator pastInvoicesTabNavigator,
        IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _createInvoicesTabNavigator = createInvoicesTabNavigator;
        _pastInvoicesTabNavigator = pastInvoicesTabNavigator;
        _cdu = clientDeviceUser;
        _serverConnection = serverConnection;
        HeaderText = "Partner Invoicing";
    }

    /// <summary>
    /// Holds every loaded row, including those hidden by search or by the hide-empty flag.
    /// Replacing it through the setter raises a change for Partners only, and leaves
    /// VisiblePartners and the totals as they were.
    /// </summary>
    BindingList<AdminInvoicingOverview_CompanyRow> _partners = new();
    public BindingList<AdminInvoicingOverview_CompanyRow> Partners
    {
        get { return _partners; }
        set
        {
            _partners = value;
            RaisePropertyChanged("Partners");
        }
    }

    /// <summary>
    /// Starts as true, so rows from the first load hide empty partners. LoadPartners copies it into
    /// each new row, and the HideEmptyPartners setter pushes changes to rows already loaded.
    /// </summary>
    bool _hideEmptyPartners = true;

    /// <summary>
    /// A snapshot of the rows in _partners whose IsVisible was true at the last rebuild. It does
    /// not follow later visibility changes until RebuildVisiblePartners runs again.
    /// </summary>
    public ObservableCollection<AdminInvoicingOverview_CompanyRow> VisiblePartners { get; } = new();

    /// <summary>
    /// Clears the list and re-adds matching rows in _partners order, so the visible order always
    /// follows load order. Anything that changes row visibility must call this afterward.
    /// </summary>
    private void RebuildVisiblePartners()
    {
        VisiblePartners.Clear();
        foreach (var p in _partners)
        {
            if (p.IsVisible)
                VisiblePartners.Add(p);
        }
    }

    /// <summary>
    /// Raised by each LoadPartners call. A load that finds a different number after its server call
    /// drops its result, so only the newest of overlapping loads fills the list. For example, load
    /// A takes version 1 and load B takes version 2 before A's reply arrives. When A's reply comes
    /// back, 1 != 2, so A returns without adding rows, and only B's companies appear.
    /// </summary>
    int _loadVersion = 0;
    bool _isLoading = false;
    public bool IsLoading { get { return _isLoading; } set { _isLoading = value; RaisePropertyChanged("IsLoading"); } }

    #endregion

    #region Totals
    /// <summary>
    /// The totals below are sums over visible rows only. They are written as fields by
    /// CalculateTotals, which raises their change notifications together once summing is done.
    /// </summary>
    int _thisYearFieldsMappedTotal = 0;
    public int ThisYearFieldsMappedTotal { get { return _thisYearFieldsMappedTotal; } }

    int _lastYearFieldsMappedTotal = 0;
    public int LastYearFieldsMappedTotal { get { return _lastYearFieldsMappedTotal; } }

    double _thisSpringNewMappedAcresTotal = 0;
    public double ThisSpringNewMappedAcresTotal { get { return _thisSpringNewMappedAcresTotal; } }

    double _thisSpringNonBilledAcresTotal = 0;
    public double ThisSpringNonBilledAcresTotal { get { return _thisSpringNonBilledAcresTotal; } }

    double _thisSpringDemoAcresTotal = 0;
    public double ThisSpringDemoAcresTotal { get { return _thisSpringDemoAcresTotal; } }

    double _thisFallNewMappedAcresTotal = 0;
    public double ThisFallNewMappedAcresTotal { get { return _thisFallNewMappedAcresTotal; } }

    double _thisFallNonBilledAcresTotal = 0;
    public double ThisFallNonBilledAcresTotal { get { return _thisFallNonBilledAcresTotal; } }

    double _thisFallDemoAcresTotal = 0;
    public double ThisFallDemoAcresTotal { get { return _thisFallDemoAcresTotal; } }

    double _thisYearNewMappedAcresTotal = 0;
    public double ThisYearNewMappedAcresTotal { get { return _thisYearNewMappedAcresTotal; } }

    double _thisYearNonBilledAcresTotal = 0;
    public double ThisYearNonBilledAcresTotal { get { return _thisYearNonBilledAcresTotal; } }

    double _thisYearDemoAcresTotal = 0;
    public double ThisYearDemoAcresTotal { get { return _thisYearDemoAcresTotal; } }

    double _lastSpringNewMappedAcresTotal = 0;
    public double LastSpringNewMappedAcresTotal { get { return _lastSpringNewMappedAcresTotal; } }

    double _lastSpringNonBilledAcresTotal = 0;
    public double LastSpringNonBilledAcresTotal { get { return _lastSpringNonBilledAcresTotal; } }

    double _lastSpringDemoAcresTotal = 0;
    public double LastSpringDemoAcresTotal { get { return _lastSpringDemoAcresTotal; } }

    double _lastFallNewMappedAcresTotal = 0;
    public double LastFallNewMappedAcresTotal { get { return _lastFallNewMappedAcresTotal; } }

    double _lastFallNonBilledAcresTotal = 0;
    public double LastFallNonBilledAcresTotal { get { return _lastFallNonBilledAcresTotal; } }

    double _lastFallDemoAcresTotal = 0;
    public double LastFallDemoAcresTotal { get { return _lastFallDemoAcresTotal; } }

    double _lastYearNewMappedAcresTotal = 0;
    public double LastYearNewMappedAcresTotal { get { return _lastYearNewMappedAcresTotal; } }

    double _lastYearNonBilledAcresTotal = 0;
    public double LastYearNonBilledAcresTotal { get { return _lastYearNonBilledAcresTotal; } }

    double _lastYearDemoAcresTotal = 0;
    public double LastYearDemoAcresTotal { get { return _lastYearDemoAcresTotal; } }

    double _thisYearAnnualAcresFallTotal = 0;
    public double ThisYearAnnualAcresFallTotal { get { return _thisYearAnnualAcresFallTotal; } }
    double _thisYearAnnualAcresSpringTotal = 0;
    public double ThisYearAnnualAcresSpringTotal { get { return _thisYearAnnualAcresSpringTotal; } }

    double _lastYearAnnualAcresTotal = 0;
    public double LastYearAnnualAcresTotal { get { return _lastYearAnnualAcresTotal; } }

    double _thisYearScoutingAcresTotal = 0;
    public double ThisYearScoutingAcresTotal { get { return _thisYearScoutingAcresTotal; } }

    double _lastYearScoutingAcresTotal = 0;
    public double LastYearScoutingAcresTotal { get { return _lastYearScoutingAcresTotal; } }

    int _thisYearDemoCountTotal = 0;
    public int ThisYearDemoCountTotal { get { return _thisYearDemoCountTotal; } }

    int _lastYearDemoCountTotal = 0;
    public int LastYearDemoCountTotal { get { return _lastYearDemoCountTotal; } }

    int _thisYearRxFilesTotal = 0;
    public int ThisYearRxFilesTotal { get { return _thisYearRxFilesTotal; } }

    int _lastYearRxFilesTotal = 0;
    public int LastYearRxFilesTotal { get { return _lastYearRxFilesTotal; } }

    int _thisYearRxFilesMadeByBeldavioTotal = 0;
    public int ThisYearRxFilesMadeByBeldavioTotal { get { return _thisYearRxFilesMadeByBeldavioTotal; } }

    int _lastYearRxFilesMadeByBeldavioTotal = 0;
    public int LastYearRxFilesMadeByBeldavioTotal { get { return _lastYearRxFilesMadeByBeldavioTotal; } }

    int _thisYearRxFilesMadeByPartnerTotal = 0;
    public int ThisYearRxFilesMadeByPartnerTotal { get { return _thisYearRxFilesMadeByPartnerTotal; } }

    int _lastYearRxFilesMadeByPartnerTotal = 0;
    public int LastYearRxFilesMadeByPartnerTotal { get { return _lastYearRxFilesMadeByPartnerTotal; } }

    /// <summary>
    /// These four have public setters that raise a change. CalculateTotals still writes their
    /// fields directly and raises the notification after the loop, like the read-only totals.
    /// </summary>
    double _thisYearElnoRexAcresTotal = 0.0;
    public double ThisYearElnoRexAcresTotal { get { return _thisYearElnoRexAcresTotal; } set { _thisYearElnoRexAcresTotal = value; RaisePropertyChanged("ThisYearElnoRexAcresTotal"); } }

    double _lastYearElnoRexAcresTotal = 0.0;
    public double LastYearElnoRexAcresTotal { get { return _lastYearElnoRexAcresTotal; } set { _lastYearElnoRexAcresTotal = value; RaisePropertyChanged("LastYearElnoRexAcresTotal"); } }

    double _thisYearYppAcresTotal = 0.0;
    public double ThisYearYppAcresTotal { get { return _thisYearYppAcresTotal; } set { _thisYearYppAcresTotal = value; RaisePropertyChanged("ThisYearYppAcresTotal"); } }

    double _lastYearYppAcresTotal = 0.0;
    public double LastYearYppAcresTotal { get { return _lastYearYppAcresTotal; } set { _lastYearYppAcresTotal = value; RaisePropertyChanged("LastYearYppAcresTotal"); } }
    #endregion

    #region Properties
    /// <summary>
    /// Starts as null, and that value goes to each row's Filter until the text is first set.
    /// </summary>
    string _searchText;
    public string SearchText
    {
        get { return _searchText; }
        set
        {
            // Setting the same text again does nothing. A real change refilters the rows and
            // rebuilds both the visible list and the totals through FilterCompanies.
            if (_searchText != value)
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
                FilterCompanies();
            }
        }
    }

    /// <summary>
    /// The flag lives on each row as HideEmpty, so changing it here copies it to every loaded row
    /// before the visible list is rebuilt.
    /// </summary>
    public bool HideEmptyPartners
    {
        get { return _hideEmptyPartners; }
        set
        {
            if (_hideEmptyPartners != value)
            {
                _hideEmptyPartners = value;
                RaisePropertyChanged("HideEmptyPartners");
                foreach (var p in _partners)
                {
                    p.HideEmpty = _hideEmptyPartners;
                }
                RebuildVisiblePartners();
            }
        }
    }
    #endregion

    #region Commands
    /// <summary>
    /// Each read of this property returns a new command. The reload task is started but not
    /// awaited.
    /// </summary>
    public ICommand RefreshCommand => new DelegateCommand(() =>
    {
        LoadPartners();
    });

    /// <summary>
    /// Writes one line per row of Partners that is visible, in load order, so the file matches the
    /// filtered view rather than every loaded company.
    /// </summary>
    public ICommand ExportToCSVCommand => new DelegateCommand(async () =>
    {
        try
        {
            CRCSV csv = new CRCSV();
            List<string> headings = new List<string>() {"Consultant", "Consultant Status",
                "Fields Mapped This Year",
                "Demo Fields This Year",
                Periods.Labels.ThisSpringNewMappedAcres, Periods.Labels.ThisSpringNonBilledAcres, Periods.Labels.ThisSpringDemoAcres,
                Periods.Labels.ThisFallNewMappedAcres, Periods.Labels.ThisFallNonBilledAcres, Periods.Labels.ThisFallDemoAcres,
                "This Year's New Mapped Acres", "This Year's Non-Billed Acres", "This Year's Demo Acres",
                "Fields Mapped Last Year",
                "Demo Fields Last Year",
                Periods.Labels.LastSpringNewMappedAcres, Periods.Labels.LastSpringNonBilledAcres, Periods.Labels.LastSpringDemoAcres,
                Periods.Labels.LastFallNewMappedAcres, Periods.Labels.LastFallNonBilledAcres, Periods.Labels.LastFallDemoAcres,
                "Last Year's New Mapped Acres", "Last Year's Non-Billed Acres", "Last Year's Demo Acres",
                Periods.Labels.ThisYearSpringAnnualAcres,Periods.Labels.ThisYearFallAnnualAcres,
                "Last Year's Annual Acres",
                "This Year's Scouting Acres",
                "Last Year's Scouting Acres",
                "This Year's RX Files Made By Beldavio", "This Year's RX Files Made By Partner", "This Year's RX Files Total",
                "Last Year's RX Files Made By Beldavio", "Last Year's RX Files Made By Partner", "Last Year's RX Files Total",
                "This Year's SWAT CAM Acres",
                "Last Year's SWAT CAM Acres",
                "This Year's YPP Acres",
                "Last Year's YPP Acres"
            };
            // Headings and the values added below match by position only: there are 39 of each.
            // Adding, removing or moving a column means changing both lists at the same place.
            csv.AddHeadings(headings);
            foreach (var p in Partners)
            {
                if (p.IsVisible)
                {
                    List<string> row = new List<string>();
                    row.Add(p.CompanyName);
                    // Any column is matched by position, not by name. For example, the two "SWAT
                    // CAM Acres" headings sit over ThisYearElnoRexAcres and LastYearElnoRexAcres.
                    row.Add(p.BillingTierName);
                    row.Add(p.ThisYearFieldsMapped.ToString());
                    row.Add(p.ThisYearDemoCount.ToString());
                    // ToString without arguments formats with the current culture, so a value such
                    // as 12.5 is written with the decimal separator of the machine's culture.
                    row.Add(p.ThisSpringNewMappedAcres.ToString());
                    row.Add(p.ThisSpringNonBilledAcres.ToString());
                    row.Add(p.ThisSpringDemoAcres.ToString());
                    row.Add(p.ThisFallNewMappedAcres.ToString());
                    row.Add(p.ThisFallNonBilledAcres.ToString());
                    row.Add(p.ThisFallDemoAcres.ToString());
                    row.Add(p.ThisYearNewMappedAcres.ToString());
                    row.Add(p.ThisYearNonBilledAcres.ToString());
                    row.Add(p.ThisYearDemoAcres.ToString());
                    row.Add(p.LastYearFieldsMapped.ToString());
                    row.Add(p.LastYearDemoCount.ToString());
                    row.Add(p.LastSpringNewMappedAcres.ToString());
                    row.Add(p.LastSpringNonBilledAcres.ToString());
                    row.Add(p.LastSpringDemoAcres.ToString());
                    row.Add(p.LastFallNewMappedAcres.ToString());
                    row.Add(p.LastFallNonBilledAcres.ToString());
                    row.Add(p.LastFallDemoAcres.ToString());
                    row.Add(p.LastYearNewMappedAcres.ToString());
                    row.Add(p.LastYearNonBilledAcres.ToString());
                    row.Add(p.LastYearDemoAcres.ToString());
                    // Spring comes before fall here, matching the order of the two annual-acres
                    // headings.
                    row.Add(p.ThisYearAnnualAcresSpring.ToString());
                    row.Add(p.ThisYearAnnualAcresFall.ToString());
                    row.Add(p.LastYearAnnualAcres.ToString());
                    row.Add(p.ThisYearScoutingAcres.ToString());
                    row.Add(p.LastYearScoutingAcres.ToString());
                    row.Add(p.ThisYearRxFilesMadeByBeldavio.ToString());
                    row.Add(p.ThisYearRxFilesMadeByPartner.ToString());
                    row.Add(p.ThisYearRxFilesTotal.ToString());
                    row.Add(p.LastYearRxFilesMadeByBeldavio.ToString());
                    row.Add(p.LastYearRxFilesMadeByPartner.ToString());
                    row.Add(p.LastYearRxFilesTotal.ToString());
                    row.Add(p.ThisYearElnoRexAcres.ToString());
                    row.Add(p.LastYearElnoRexAcres.ToString());
                    row.Add(p.ThisYearYppAcres.ToString());
                    row.Add(p.LastYearYppAcres.ToString());
                    csv.AddRow(row);
                }
            }

            // Configure save file dialog box
            var dialog = new Microsoft.Win32.SaveFileDialog()
            {
                FileName = "AllPartnersInvoicing.csv",
                Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*",
                DefaultExt = "csv",
                AddExtension = true
            };
            // Puts the desktop folder in front of the default name, so the dialog opens on the
            // desktop with the file name filled in.
            dialog.FileName = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop), dialog.FileName);

            // Show save file dialog box
            bool? result = dialog.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // The file is written only if the user confirms. Cancelling leaves nothing
                // written, and the built csv is discarded.
                string filename = dialog.FileName;
                csv.Save(filename);
            }
        }
        catch (Exception e)
        {
            // The exception text is shown to the user, then rethrown so it still reaches whatever
            // invokes the command delegate.
            System.Windows.MessageBox.Show($"Could Not export csv file {e}");
            throw;
        }
    });

    private ICommand _createInvoicesCommand;
    /// <summary>
    /// Cached with ??=, so every read returns the same command instance, unlike RefreshCommand and
    /// ExportToCSVCommand.
    /// </summary>
    public ICommand CreateInvoicesCommand => _createInvoicesCommand ??= new DelegateCommand(async () =>
    {
        // Picks rows by IsEmpty only, so companies hidden by the search text are still included.
        // The query is lazy and runs when the navigator enumerates it, against _partners as it is
        // at that moment.
        var companies = _partners.Where(p => !p.IsEmpty)
              .Select(partner => new CompanySummary(partner.CompanyID, partner.CompanyName));

        _createInvoicesTabNavigator.DisplayCreateBeldavioInvoicesSelection(TabbedView, companies);
    });

    
    private ICommand _showPastInvoicesCommand;
    public ICommand ShowPastInvoicesCommand => _showPastInvoicesCommand ??= new DelegateCommand(() =>
    {
        // Opens the past invoices view in the current TabbedView through the navigator.
        _pastInvoicesTabNavigator.DisplayPastInvoices(TabbedView, true);
    });
    #endregion

    #region Methods
    /// <summary>
    /// App must be set before loading, because each new row takes this view model's TabbedView.
    /// LoadPartners is not awaited, so this returns before any rows arrive.
    /// </summary>
    public void SetApp(CropRecordsApp app)
    {
        App = app;
        LoadPartners();
    }

    /// <summary>
    /// Shows the loading state, clears both lists, fetches the companies, builds one row per
    /// company, then refilters so the visible list and totals match the new rows.
    /// </summary>
    public async Task LoadPartners()
    {
        IsLoading = true;
        int version = ++_loadVersion;
        // Both lists are emptied before the request, so old rows disappear while the new data
        // loads.
        ViewModelBase_Manager.ClearBindingList<AdminInvoicingOverview_CompanyRow>(Partners);
        VisiblePartners.Clear();
        var dto = await GetLivingReportCompaniesRequest.GetLivingReportCompanies(_serverConnection);
        // A newer load has started during the await, and it owns the lists now. Returning here
        // keeps this reply from mixing its rows into that load's result.
        if (version != _loadVersion)
            return;
        // When dto is null, no rows are added. The later FilterCompanies call then leaves the
        // visible list empty and sets every total to zero.
        if (dto != null)
        {
            foreach (var c in dto.Companies)
            {
                var o = _serviceProvider.GetRequiredService<AdminInvoicingOverview_CompanyRow>();
                // SetCompany runs first with the shared user and the company data. Then the row
                // gets this view's TabbedView and the current hide-empty flag, so its visibility
                // agrees with the checkbox from the start.
                o.SetCompany(_cdu, c);
                o.TabbedView = TabbedView;
                o.HideEmpty = _hideEmptyPartners;
                _partners.Add(o);
            }
        }
        RaisePropertyChanged("Partners");
        // The visible list must be rebuilt after all rows are added, because it is a snapshot of
        // _partners filtered by IsVisible and does not track later additions. FilterCompanies
        // applies any search text still entered (an empty one keeps every row) before rebuilding
        // it and the totals, so the list and totals match it.
        FilterCompanies();
        IsLoading = false;
    }

    /// <summary>
    /// Goes through the SearchText setter, so the rows are refiltered only if the text was not
    /// already empty.
    /// </summary>
    public ICommand ClearSearchText => new DelegateCommand(() => SearchText = "");

    /// <summary>
    /// Every total is reset to zero first, because the loop only adds. Without the reset, each call
    /// would add onto the last result. Only rows with IsVisible true are summed. For example,
    /// visible rows with ThisSpringNewMappedAcres of 10.5 and 4, plus a hidden row with 100, give a
    /// total of 14.5.
    /// </summary>
    public void CalculateTotals()
    {
        _thisYearAnnualAcresFallTotal = 0;
        _thisYearAnnualAcresSpringTotal = 0;
        _lastYearAnnualAcresTotal = 0;

        _thisYearFieldsMappedTotal = 0;
        _lastYearFieldsMappedTotal = 0;

        _thisYearDemoCountTotal = 0;
        _lastYearDemoCountTotal = 0;

        _thisYearScoutingAcresTotal = 0;
        _lastYearScoutingAcresTotal = 0;

        _thisSpringNewMappedAcresTotal = 0;
        _thisSpringNonBilledAcresTotal = 0;
        _thisSpringDemoAcresTotal = 0;

        _thisFallNewMappedAcresTotal = 0;
        _thisFallNonBilledAcresTotal = 0;
        _thisFallDemoAcresTotal = 0;

        _thisYearNewMappedAcresTotal = 0;
        _thisYearNonBilledAcresTotal = 0;
        _thisYearDemoAcresTotal = 0;

        _lastSpringNewMappedAcresTotal = 0;
        _lastSpringNonBilledAcresTotal = 0;
        _lastSpringDemoAcresTotal = 0;

        _lastFallNewMappedAcresTotal = 0;
        _lastFallNonBilledAcresTotal = 0;
        _lastFallDemoAcresTotal = 0;

        _lastYearNewMappedAcresTotal = 0;
        _lastYearNonBilledAcresTotal = 0;
        _lastYearDemoAcresTotal = 0;

        _thisYearRxFilesTotal = 0;
        _lastYearRxFilesTotal = 0;

        _thisYearRxFilesMadeByBeldavioTotal = 0;
        _lastYearRxFilesMadeByBeldavioTotal = 0;

        _thisYearRxFilesMadeByPartnerTotal = 0;
        _lastYearRxFilesMadeByPartnerTotal = 0;

        _thisYearElnoRexAcresTotal = 0;
        _lastYearElnoRexAcresTotal = 0;

        _thisYearYppAcresTotal = 0;
        _lastYearYppAcresTotal = 0;

        // Reads _partners filtered by IsVisible, not VisiblePartners. When called from
        // FilterCompanies, both give the same rows, because the list has just been rebuilt.
        foreach (var p in _partners)
        {
            if (p.IsVisible)
            {
                _thisYearAnnualAcresFallTotal += p.ThisYearAnnualAcresFall;
                _thisYearAnnualAcresSpringTotal += p.ThisYearAnnualAcresSpring;
                _thisYearFieldsMappedTotal += p.ThisYearFieldsMapped;
                _thisYearDemoCountTotal += p.ThisYearDemoCount;
                _thisYearScoutingAcresTotal += p.ThisYearScoutingAcres;

                _thisSpringNewMappedAcresTotal += p.ThisSpringNewMappedAcres;
                _thisSpringNonBilledAcresTotal += p.ThisSpringNonBilledAcres;
                _thisSpringDemoAcresTotal += p.ThisSpringDemoAcres;

                _thisFallNewMappedAcresTotal += p.ThisFallNewMappedAcres;
                _thisFallNonBilledAcresTotal += p.ThisFallNonBilledAcres;
                _thisFallDemoAcresTotal += p.ThisFallDemoAcres;

                _thisYearNewMappedAcresTotal += p.ThisYearNewMappedAcres;
                _thisYearNonBilledAcresTotal += p.ThisYearNonBilledAcres;
                _thisYearDemoAcresTotal += p.ThisYearDemoAcres;

                _lastYearAnnualAcresTotal += p.LastYearAnnualAcres;
                _lastYearFieldsMappedTotal += p.LastYearFieldsMapped;
                _lastYearDemoCountTotal += p.LastYearDemoCount;
                _lastYearScoutingAcresTotal += p.LastYearScoutingAcres;

                _lastSpringNewMappedAcresTotal += p.LastSpringNewMappedAcres;
                _lastSpringNonBilledAcresTotal += p.LastSpringNonBilledAcres;
                _lastSpringDemoAcresTotal += p.LastSpringDemoAcres;

                _lastFallNewMappedAcresTotal += p.LastFallNewMappedAcres;
                _lastFallNonBilledAcresTotal += p.LastFallNonBilledAcres;
                _lastFallDemoAcresTotal += p.LastFallDemoAcres;

                _lastYearNewMappedAcresTotal += p.LastYearNewMappedAcres;
                _lastYearNonBilledAcresTotal += p.LastYearNonBilledAcres;
                _lastYearDemoAcresTotal += p.LastYearDemoAcres;

                _thisYearRxFilesTotal += p.ThisYearRxFilesTotal;
                _lastYearRxFilesTotal += p.LastYearRxFilesTotal;

                _thisYearRxFilesMadeByBeldavioTotal += p.ThisYearRxFilesMadeByBeldavio;
                _lastYearRxFilesMadeByBeldavioTotal += p.LastYearRxFilesMadeByBeldavio;

                _thisYearRxFilesMadeByPartnerTotal += p.ThisYearRxFilesMadeByPartner;
                _lastYearRxFilesMadeByPartnerTotal += p.LastYearRxFilesMadeByPartner;

                _thisYearElnoRexAcresTotal += p.ThisYearElnoRexAcres;
                _lastYearElnoRexAcresTotal += p.LastYearElnoRexAcres;

                _thisYearYppAcresTotal += p.ThisYearYppAcres;
                _lastYearYppAcresTotal += p.LastYearYppAcres;
            }
        }

        // Notifications are raised only after all sums are complete, so bindings never read a
        // partly summed total.
        RaisePropertyChanged("ThisYearAnnualAcresSpringTotal");
        RaisePropertyChanged("ThisYearAnnualAcresFallTotal");
        RaisePropertyChanged("LastYearAnnualAcresTotal");
        RaisePropertyChanged("ThisYearFieldsMappedTotal");
        RaisePropertyChanged("LastYearFieldsMappedTotal");
        RaisePropertyChanged("ThisYearScoutingAcresTotal");
        RaisePropertyChanged("LastYearScoutingAcresTotal");

        RaisePropertyChanged("ThisSpringNewMappedAcresTotal");
        RaisePropertyChanged("ThisSpringNonBilledAcresTotal");
        RaisePropertyChanged("ThisSpringDemoAcresTotal");
        RaisePropertyChanged("ThisFallNewMappedAcresTotal");
        RaisePropertyChanged("ThisFallNonBilledAcresTotal");
        RaisePropertyChanged("ThisFallDemoAcresTotal");
        RaisePropertyChanged("ThisYearNewMappedAcresTotal");
        RaisePropertyChanged("ThisYearNonBilledAcresTotal");
        RaisePropertyChanged("ThisYearDemoAcresTotal");
        RaisePropertyChanged("LastSpringNewMappedAcresTotal");
        RaisePropertyChanged("LastSpringNonBilledAcresTotal");
        RaisePropertyChanged("LastSpringDemoAcresTotal");
        RaisePropertyChanged("LastFallNewMappedAcresTotal");
        RaisePropertyChanged("LastFallNonBilledAcresTotal");
        RaisePropertyChanged("LastFallDemoAcresTotal");
        RaisePropertyChanged("LastYearNewMappedAcresTotal");
        RaisePropertyChanged("LastYearNonBilledAcresTotal");
        RaisePropertyChanged("LastYearDemoAcresTotal");

        RaisePropertyChanged("ThisYearDemoCountTotal");
        RaisePropertyChanged("LastYearDemoCountTotal");

        RaisePropertyChanged("ThisYearRxFilesTotal");
        RaisePropertyChanged("LastYearRxFilesTotal");

        RaisePropertyChanged("ThisYearRxFilesMadeByBeldavioTotal");
        RaisePropertyChanged("LastYearRxFilesMadeByBeldavioTotal");

        RaisePropertyChanged("ThisYearRxFilesMadeByPartnerTotal");
        RaisePropertyChanged("LastYearRxFilesMadeByPartnerTotal");

        RaisePropertyChanged("ThisYearElnoRexAcresTotal");
        RaisePropertyChanged("LastYearElnoRexAcresTotal");

        RaisePropertyChanged("ThisYearYppAcresTotal");
        RaisePropertyChanged("LastYearYppAcresTotal");
    }

    /// <summary>
    /// Row visibility has to be updated first, because both the visible list and the totals read
    /// IsVisible. Swapping the order would leave both one step behind the search text.
    /// </summary>
    private void FilterCompanies()
    {
        foreach (var member in _partners)
        {
            // Each row decides its own match against the text, which may be null or empty.
            member.Filter(_searchText);
        }

        RebuildVisiblePartners();

        CalculateTotals();
    }

    public override void Dispose()
    {
        // The rows are cleared through the manager helper before the base class disposes.
        ViewModelBase_Manager.ClearBindingList<AdminInvoicingOverview_CompanyRow>(_partners);
        base.Dispose();
    }

    public override void RefreshChildTabbedViews()
    {
        // Passes every loaded row, including hidden ones, to the base helper.
        RefreshTabbedViews<AdminInvoicingOverview_CompanyRow>(_partners);
    }
    #endregion

}
