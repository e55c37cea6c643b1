/*
 * Lets an admin choose a set of consultant groups (companies) and a date range, then export
 * per-farm acreage or invoicing data for them. SetApp seeds the selected list with an optional
 * company and starts the server fetch that fills the unselected list with every other group. The
 * add and remove actions move row view models between the two binding lists, matching rows by
 * CompanyID. The VR and scouting exports query the server once per selected group, write a CSV
 * into the daily temp directory and open it with the shell; SetApp must run first because it sets
 * the dbinfo they read.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Reports;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel;
using System.Text;
using System.Windows.Input;
using System.IO;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.UserView.AdminConsultantGroups
{
    [SRDITransient]
    public class AdminConsultantGroupsAcres_ViewModel : ViewModelBase
    {
        readonly ReportsLauncher _reportsLauncher;
        readonly AdminInvoiceReportLoader _adminInvoiceReportLoader;

        ClientDeviceUser _clientDeviceUser;
        MELLAREXServerConnection _serverConnection;
        DBInfo dbinfo;

        public override Type WPFViewType()
        {
            return typeof(AdminConsultantGroupsAcres_View);
        }

        /// <summary>
        /// Groups offered in the add popup but not chosen for export. GetConsultantGroups rebuilds
        /// it from the server, and the remove action hands rows back into it.
        /// </summary>
        private BindingList<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel> _UnSelectedConsultantGroupRows = new BindingList<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel>();
        public BindingList<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel> UnSelectedConsultantGroupRows { get { return _UnSelectedConsultantGroupRows; } set { _UnSelectedConsultantGroupRows = value; } }

        /// <summary>
        /// Groups chosen for export; every export command walks this list. When it holds exactly
        /// one row, the CSV exports add the billing address and put the group name in the file
        /// name.
        /// </summary>
        private BindingList<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel> _ConsultantGroupRows = new BindingList<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel>();
        public BindingList<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel> ConsultantGroupRows { get { return _ConsultantGroupRows; } set { _ConsultantGroupRows = value; } }

        /// <summary>
        /// Both dates default to the current moment, so the initial range is a single day. The
        /// acreage exports send only the year, month and day parts, so the time of day never
        /// reaches the server there.
        /// </summary>
        private DateTime _startDate = DateTime.Now;
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                RaisePropertyChanged("StartDate");
            }
        }

        private DateTime _endDate = DateTime.Now;
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                RaisePropertyChanged("EndDate");
            }
        }

        private bool _showAddConsultantGroupsPopup = false;
        public bool ShowAddConsultantGroupsPopup
        {
            get { return _showAddConsultantGroupsPopup; }
            set
            {
                _showAddConsultantGroupsPopup = value;
                RaisePropertyChanged("ShowAddConsultantGroupsPopup");
            }
        }

        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Only stores the injected services; SetApp must be called before the lists or exports are
        /// usable.
        /// </summary>
        public AdminConsultantGroupsAcres_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection, ReportsLauncher reportsLauncher, AdminInvoiceReportLoader adminInvoiceReportLoader, IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;

            _reportsLauncher = reportsLauncher;
            _adminInvoiceReportLoader = adminInvoiceReportLoader;
        }

        /// <summary>
        /// SetApp is where dbinfo is assigned; until then the VR and scouting exports have no temp
        /// folder to write to. A Guid.Empty companyID means nothing is preselected.
        /// </summary>
        public void SetApp(CropRecordsApp app, Guid companyID, string companyName)
        {
            App = app;
            dbinfo = _clientDeviceUser.UserDB.dbinfo;

            HeaderText = "Invoice Acres";

            if (companyID != Guid.Empty)
            {
                // The preselected row is added to the selected list before GetConsultantGroups
                // runs, so that fetch filters this CompanyID out of the unselected list.
                var cgr = _serviceProvider.GetRequiredService<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel>();
                cgr.SetApp(app, _clientDeviceUser, companyID, companyName);
                _ConsultantGroupRows.Add(cgr);
            }

            // Not awaited, so SetApp returns before the server list arrives, and any exception
            // from the fetch stays in the discarded task.
            GetConsultantGroups();
        }

        /// <summary>
        /// Asks the server for all consultant groups and rebuilds the unselected list from the
        /// reply. A null reply or one flagged with Errors returns early and leaves the current
        /// unselected rows untouched.
        /// </summary>
        public async Task GetConsultantGroups()
        {
            var getConsultantGroupsResult = await ConsultantGroupManagementGetConsultantGroupsRequest.ConsultantGroupManagementGetConsultantGroups(_serverConnection, "");
            if (getConsultantGroupsResult == null)
            {
                return;
            }

            if (getConsultantGroupsResult.Errors)
            {
                return;
            }

            // Clearing happens only after a good reply, so a failed refresh keeps the previous
            // list on screen.
            UnSelectedConsultantGroupRows.Clear();
            List<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel> newCG = new List<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel>();
            foreach (var c in getConsultantGroupsResult.Companies.Cast<ServerSync_ConsultantGroupManagement_GetConsultantGroups_Company_Result_V1>())
            {
                // Each company gets its own row view model resolved from the service provider and
                // set up with the company's ID and name.
                var consultantGroupVM = _serviceProvider.GetRequiredService<AdminConsultantGroupsAcres_ConsultantGroup_ViewModel>();
                consultantGroupVM.SetApp(App, _clientDeviceUser, c.CompanyID, c.CompanyName);
                newCG.Add(consultantGroupVM);
            }

            // Sorted with the row type's own ordering before filtering, so the unselected list is
            // filled already in order.
            newCG.Sort();

            foreach (var tempuser in newCG)
            {
                // Skips companies already selected. For example, if company A is selected and the
                // server returns A, B and C, only B and C are added.
                if (!ConsultantGroupRows.Any(x => x.CompanyID == tempuser.CompanyID))
                    UnSelectedConsultantGroupRows.Add(tempuser);
            }

        }

        /// <summary>
        /// A new DelegateCommand is built on every get. The lambda awaits one VR-acres request per
        /// selected group in turn, skipping groups whose reply is null or has Errors. If no farm
        /// comes back at all, no file is written and nothing opens.
        /// </summary>
        public ICommand ExportVRAcresCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The range is sent as separate year, month and day integers for the start and
                    // end dates.
                    int year1 = _startDate.Year;
                    int month1 = _startDate.Month;
                    int day1 = _startDate.Day;
                    int year2 = _endDate.Year;
                    int month2 = _endDate.Month;
                    int day2 = _endDate.Day;

                    string country = "";
                    string state = "";
                    string city = "";
                    string street = "";
                    string postalCode = "";
                    string attn = "";
                    List<FarmVRAcres> acresTotal = new List<FarmVRAcres>();
                    foreach (var cgr in _ConsultantGroupRows)
                    {
                        var vrAcresResult = await ConsultantGroupManagementGetConsultantGroupVRAcresRequest.ConsultantGroupManagementGetConsultantGroupVRAcres(_serverConnection, cgr.CompanyID, year1, month1, day1, year2, month2, day2);
                        if (vrAcresResult != null && !vrAcresResult.Errors)
                        {
                            // The address is read only when exactly one group is selected, and
                            // only from an entry described as "Billing". Otherwise all address
                            // parts stay empty strings.
                            if (_ConsultantGroupRows.Count == 1)//If only one, get the address
                            {
                                if (vrAcresResult.Addresses.Any(t => t.Description == "Billing"))
                                {
                                    var address = vrAcresResult.Addresses.FirstOrDefault(t => t.Description == "Billing");
                                    country = address.Country;
                                    state = address.State;
                                    city = address.City;
                                    street = address.Street;
                                    postalCode = address.PostalCode;
                                    attn = address.Attn;
                                }
                            }

                            // Each farm becomes one FarmVRAcres row tagged with the selected
                            // group's name. The same farm name under two groups therefore gives
                            // two rows.
                            foreach (var f in vrAcresResult.Farms.Cast<ServerSync_ConsultantGroupManagement_GetConsultantGroupVRAcres_Farm_Result_V1>())
                            {
                                FarmVRAcres c = new FarmVRAcres();
                                c.ConsultantGroupName = cgr.ConsultantGroupName;
                                c.FarmName = f.FarmName;
                                c.TotalVRAcres = f.TotalVRAcres;
                                c.NewVRAcres = f.NewVRAcres;
                                c.SamplingAcres = f.SamplingAcres;
                                c.NewSamplingAcres = f.NewSamplingAcres;
                                c.SamplingAcresWithNoPrescription = f.SamplingAcresWithNoPrescription;
                                c.NewSamplingAcresWithNoPrescription = f.NewSamplingAcresWithNoPrescription;
                                acresTotal.Add(c);
                            }
                        }
                    }

                    // Orders rows by farm name, then by consultant group name, using
                    // FarmVRAcres.CompareTo.
                    acresTotal.Sort();

                    if (acresTotal.Count > 0)
                    {
                        // The timestamp goes down to seconds, giving names of the form
                        // VRAcres_yyyyMMdd_HHmmss.csv. A single selected group adds its cleaned
                        // name before the timestamp.
                        string filename = string.Format("VRAcres_{0}.csv", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
                        if (_ConsultantGroupRows.Count == 1)//If only one, use the consultant group name
                        {
                            string ConsultantGroupName = _ConsultantGroupRows[0].ConsultantGroupName;
                            // The group name ends up in a file name, so it goes through the helper
                            // that strips special characters first.
                            ConsultantGroupName = CropRecordsPCL.Helper.FilePaths_Helper.RemoveSpecialCharactersFromFileName(ConsultantGroupName);
                            filename = string.Format("VRAcres_{0}_{1}.csv", ConsultantGroupName, DateTime.Now.ToString("yyyyMMdd_HHmmss"));
                        }

                        // Uses the field set in SetApp; the folder is created on demand.
                        string dataFolder = dbinfo.TempDirectoryDaily;
                        if (!Directory.Exists(dataFolder))
                            Directory.CreateDirectory(dataFolder);
                        string filepath = Path.Combine(dataFolder, filename);

                        StringBuilder sb = new StringBuilder();
                        // The first CSV line shows the range as month abbreviation, day and year,
                        // for example "Mar-5-2024 - Mar-9-2024" in an English culture.
                        sb.AppendLine(string.Format("Date Range = {0} - {1}", _startDate.ToString("MMM-d-yyyy"), _endDate.ToString("MMM-d-yyyy")));
                        if (_ConsultantGroupRows.Count == 1)//If only one, add the address
                        {
                            // The Attn line appears only when non-empty. The address line appears
                            // only if at least one part is non-empty, and a blank line follows it.
                            if (attn != "") { sb.AppendLine(string.Format("Attn,{0}", attn)); }
                            if (street != "" || city != "" || state != "" || country != "" || postalCode != "")
                            {
                                sb.AppendLine(string.Format("{0},{1},{2},{3},{4}", street, city, state, country, postalCode));
                                sb.AppendLine();
                            }
                        }
                        // The column titles span two rows; the second row completes the last four
                        // titles under the first.
                        sb.AppendLine("Farm Name,Consultant,Total VR Acres, New VR Acres,Total Sampling,New Sampling,Total Sampling Acres,New Sampling Acres");
                        sb.AppendLine(",,, ,Acres,Acres,With No Prescription,With No Prescription");

                        // Totals add up the unrounded values and are rounded only when written. So
                        // two farms of 1.004 acres each show as 1 and 1, but the total shows 2.01.
                        double TotalVRAcres = 0;
                        double TotalNewVRAcres = 0;
                        double TotalSamplingAcres = 0;
                        double TotalNewSamplingAcres = 0;
                        double TotalSamplingAcresWithNoPrescription = 0;
                        double TotalNewSamplingAcresWithNoPrescription = 0;

                        foreach (var farmAcres in acresTotal)
                        {
                            string farmName = farmAcres.FarmName;
                            // A name containing a comma is wrapped in double quotes so it stays in
                            // one CSV field.
                            if (farmName.Contains(","))
                                farmName = string.Format("\"{0}\"", farmName);
                            string consultantGroupName = farmAcres.ConsultantGroupName;
                            if (consultantGroupName.Contains(","))
                                consultantGroupName = string.Format("\"{0}\"", consultantGroupName);

                            TotalVRAcres += farmAcres.TotalVRAcres;
                            TotalNewVRAcres += farmAcres.NewVRAcres;
                            TotalSamplingAcres += farmAcres.SamplingAcres;
                            TotalNewSamplingAcres += farmAcres.NewSamplingAcres;
                            TotalSamplingAcresWithNoPrescription += farmAcres.SamplingAcresWithNoPrescription;
                            TotalNewSamplingAcresWithNoPrescription += farmAcres.NewSamplingAcresWithNoPrescription;

                            // The "0.##" format keeps at most two decimals and drops trailing
                            // zeros: 12.5 prints "12.5", 3 prints "3" and 2.346 prints "2.35".
                            sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", farmName, consultantGroupName, farmAcres.TotalVRAcres.ToString("0.##"), farmAcres.NewVRAcres.ToString("0.##"), farmAcres.SamplingAcres.ToString("0.##"), farmAcres.NewSamplingAcres.ToString("0.##"), farmAcres.SamplingAcresWithNoPrescription.ToString("0.##"), farmAcres.NewSamplingAcresWithNoPrescription.ToString("0.##")));
                        }
                        sb.AppendLine();
                        // The Total row follows a blank line and leaves the consultant column
                        // empty so the sums line up under the acreage columns.
                        sb.AppendLine(string.Format("Total,,{0},{1},{2},{3},{4},{5}", TotalVRAcres.ToString("0.##"), TotalNewVRAcres.ToString("0.##"),
                            TotalSamplingAcres.ToString("0.##"), TotalNewSamplingAcres.ToString("0.##"),
                            TotalSamplingAcresWithNoPrescription.ToString("0.##"), TotalNewSamplingAcresWithNoPrescription.ToString("0.##")));
                        System.IO.File.WriteAllText(filepath, sb.ToString());
                        // UseShellExecute lets the operating system open the CSV with the default
                        // handler for that file type rather than trying to run it.
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = filepath, UseShellExecute = true, });
                    }
                });
            }
        }

        /// <summary>
        /// Same flow as the VR export: one request per selected group, the billing address for a
        /// single group, sorting, and a timestamped CSV in the daily temp folder. Each farm here
        /// carries one scouting acreage value.
        /// </summary>
        public ICommand ExportScoutingAcresCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    int year1 = _startDate.Year;
                    int month1 = _startDate.Month;
                    int day1 = _startDate.Day;
                    int year2 = _endDate.Year;
                    int month2 = _endDate.Month;
                    int day2 = _endDate.Day;

                    string country = "";
                    string state = "";
                    string city = "";
                    string street = "";
                    string postalCode = "";
                    string attn = "";
                    List<FarmFieldScoutingAcres> acresTotal = new List<FarmFieldScoutingAcres>();
                    foreach (var cgr in _ConsultantGroupRows)
                    {
                        // Sends the same split start and end date parts as the VR export; failed
                        // or null replies are skipped without any message.
                        var scoutingAcresResult = await ConsultantGroupManagementGetConsultantGroupScoutingAcresRequest.ConsultantGroupManagementGetConsultantGroupScoutingAcres(_serverConnection, cgr.CompanyID, year1, month1, day1, year2, month2, day2);
                        if (scoutingAcresResult != null && !scoutingAcresResult.Errors)
                        {
                            if (_ConsultantGroupRows.Count == 1)//If only one, get the address
                            {
                                if (scoutingAcresResult.Addresses.Any(t => t.Description == "Billing"))
                                {
                                    var address = scoutingAcresResult.Addresses.FirstOrDefault(t => t.Description == "Billing");
                                    country = address.Country;
                                    state = address.State;
                                    city = address.City;
                                    street = address.Street;
                                    postalCode = address.PostalCode;
                                    attn = address.Attn;
                                }
                            }

                            foreach (var f in scoutingAcresResult.Farms.Cast<ServerSync_ConsultantGroupManagement_GetConsultantGroupScoutingAcres_Farm_Result_V1>())
                            {
                                FarmFieldScoutingAcres c = new FarmFieldScoutingAcres();
                                c.ConsultantGroupName = cgr.ConsultantGroupName;
                                c.FarmName = f.FarmName;
                                c.ScoutingAcres = f.ScoutingAcres;
                                acresTotal.Add(c);
                            }
                        }
                    }

                    // Orders rows by farm name, then group name, via
                    // FarmFieldScoutingAcres.CompareTo.
                    acresTotal.Sort();

                    if (acresTotal.Count > 0)
                    {
                        // File names take the form ScoutingAcres_yyyyMMdd_HHmmss.csv, with the
                        // cleaned group name inserted when exactly one group is selected.
                        string filename = string.Format("ScoutingAcres_{0}.csv", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
                        if (_ConsultantGroupRows.Count == 1)//If only one, use the consultant group name
                        {
                            string ConsultantGroupName = _ConsultantGroupRows[0].ConsultantGroupName;
                            ConsultantGroupName = CropRecordsPCL.Helper.FilePaths_Helper.RemoveSpecialCharactersFromFileName(ConsultantGroupName);
                            filename = string.Format("ScoutingAcres_{0}_{1}.csv", ConsultantGroupName, DateTime.Now.ToString("yyyyMMdd_HHmmss"));
                        }

                        string dataFolder = dbinfo.TempDirectoryDaily;
                        if (!Directory.Exists(dataFolder))
                            Directory.CreateDirectory(dataFolder);
                        string filepath = Path.Combine(dataFolder, filename);

                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine(string.Format("Date Range = {0} - {1}", _startDate.ToString("MMM-d-yyyy"), _endDate.ToString("MMM-d-yyyy")));
                        if (_ConsultantGroupRows.Count == 1)//If only one, add the address
                        {
                            if (attn != "") { sb.AppendLine(string.Format("Attn,{0}", attn)); }
                            if (street != "" || city != "" || state != "" || country != "" || postalCode != "")
                            {
                                sb.AppendLine(string.Format("{0},{1},{2},{3},{4}", street, city, state, country, postalCode));
                                sb.AppendLine();
                            }
                        }
                        // Unlike the VR export, the header here is a single row of three columns.
                        sb.AppendLine("Farm Name,Consultant,Scouting Acres");

                        double TotalScoutingAcres = 0;

                        foreach (var farmAcres in acresTotal)
                        {
                            string farmName = farmAcres.FarmName;
                            if (farmName.Contains(","))
                                farmName = string.Format("\"{0}\"", farmName);
                            string consultantGroupName = farmAcres.ConsultantGroupName;
                            if (consultantGroupName.Contains(","))
                                consultantGroupName = string.Format("\"{0}\"", consultantGroupName);

                            // The sum uses raw values; only the printed figures are rounded to two
                            // decimals.
                            TotalScoutingAcres += farmAcres.ScoutingAcres;
                            sb.AppendLine(string.Format("{0},{1},{2}", farmName, consultantGroupName, farmAcres.ScoutingAcres.ToString("0.##")));
                        }
                        sb.AppendLine();
                        sb.AppendLine(string.Format("Total,,{0}", TotalScoutingAcres.ToString("0.##")));
                        System.IO.File.WriteAllText(filepath, sb.ToString());
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = filepath, UseShellExecute = true, });
                    }
                });
            }
        }

        /// <summary>
        /// Only raises the popup flag; the view shows the add popup through the
        /// ShowAddConsultantGroupsPopup binding.
        /// </summary>
        public ICommand AddConsultantGroupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowAddConsultantGroupsPopup = true;
                });
            }
        }

        public ICommand HideAddConsultantGroupsPopupCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    ShowAddConsultantGroupsPopup = false;
                });
            }
        }

        /// <summary>
        /// Created lazily on first get and then reused. The DelegateCommand properties above
        /// instead build a new command on every get.
        /// </summary>
        private RelayCommand<ViewModelBaseWPF> removeConsultantGroupCommand;
        public RelayCommand<ViewModelBaseWPF> RemoveConsultantGroupCommand
        {
            get { return removeConsultantGroupCommand ?? (removeConsultantGroupCommand = new RelayCommand<ViewModelBaseWPF>(RemoveConsultantGroupAction)); }
        }

        /// <summary>
        /// Moves a selected row back to the unselected list and ignores any view model of another
        /// type. The CompanyID check prevents a duplicate, and the list is re-sorted so the
        /// returned row takes its ordered place. The method contains no await, so it runs to
        /// completion synchronously.
        /// </summary>
        public async Task RemoveConsultantGroupAction(ViewModelBaseWPF vm)
        {
            if (vm is AdminConsultantGroupsAcres_ConsultantGroup_ViewModel vm2)
            {
                _ConsultantGroupRows.Remove(vm2);
                if (!UnSelectedConsultantGroupRows.Any(t => t.CompanyID == vm2.CompanyID))
                    UnSelectedConsultantGroupRows.Add(vm2);
                BindingListHelper.Sort(UnSelectedConsultantGroupRows);
            }
        }

        private RelayCommand<ViewModelBaseWPF> addThisConsultantGroupCommand;
        public RelayCommand<ViewModelBaseWPF> AddThisConsultantGroupCommand
        {
            get { return addThisConsultantGroupCommand ?? (addThisConsultantGroupCommand = new RelayCommand<ViewModelBaseWPF>(AddThisConsultantGroupAction)); }
        }

        /// <summary>
        /// Mirror of the remove action: takes the row out of the unselected list, adds it to the
        /// selected list unless a row with the same CompanyID is already there, and re-sorts that
        /// list.
        /// </summary>
        public async Task AddThisConsultantGroupAction(ViewModelBaseWPF vm)
        {
            if (vm is AdminConsultantGroupsAcres_ConsultantGroup_ViewModel vm2)
            {
                _UnSelectedConsultantGroupRows.Remove(vm2);
                if (!_ConsultantGroupRows.Any(t => t.CompanyID == vm2.CompanyID))
                    _ConsultantGroupRows.Add(vm2);
                BindingListHelper.Sort(_ConsultantGroupRows);
            }
        }

        /// <summary>
        /// Builds the invoice report for the selected groups and opens it as a PDF. Groups whose
        /// company is not in the local database are left out without notice. Unlike the acreage
        /// exports, the full start and end DateTime values are passed.
        /// </summary>
        public ICommand InvoicingPDFCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    List<CropRecordsPCL.Models.ICompany> CompaniesToUse = new();

                    // This local dbinfo is read fresh from the user database and hides the field,
                    // so this command does not depend on SetApp having set it.
                    DBInfo dbinfo = _clientDeviceUser.UserDB.dbinfo;
                    foreach (var c in ConsultantGroupRows)
                    {
                        var company = new CropRecordsClientDB.Company(dbinfo, c.CompanyID);
                        if (company.ExistsInDatabase)
                            CompaniesToUse.Add(company);
                    }

                    var report = await _adminInvoiceReportLoader.LoadReport(_serverConnection, CompaniesToUse, _startDate, _endDate);
                    _reportsLauncher.PrintAndLaunchPDF(report);
                });
            }
        }

        /// <summary>
        /// Loads the same invoice report as the PDF command, converts it to CSV and opens it with
        /// the shell.
        /// </summary>
        public ICommand InvoicingCSVCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    List<CropRecordsPCL.Models.ICompany> CompaniesToUse = new();

                    DBInfo dbinfo = _clientDeviceUser.UserDB.dbinfo;
                    foreach (var c in ConsultantGroupRows)
                    {
                        var company = new CropRecordsClientDB.Company(dbinfo, c.CompanyID);
                        if (company.ExistsInDatabase)
                            CompaniesToUse.Add(company);
                    }

                    var report = await _adminInvoiceReportLoader.LoadReport(_serverConnection, CompaniesToUse, _startDate, _endDate);
                    var csv = report.ToCSV();
                    string dataFolder = dbinfo.TempDirectoryDaily;
                    if (!Directory.Exists(dataFolder))
                        Directory.CreateDirectory(dataFolder);
                    // Picks the first unused name instead of a timestamp. If
                    // CropRecordsInvoicing.csv and CropRecordsInvoicing1.csv already exist, index
                    // 0 and 1 are taken, and index 2 gives CropRecordsInvoicing2.csv.
                    string filepath = "";
                    bool found = false;
                    int index = 0;
                    while (!found)
                    {
                        string number = index == 0 ? "" : index.ToString();
                        filepath = System.IO.Path.Combine(dataFolder, "CropRecordsInvoicing" + number + ".csv");
                        if (!File.Exists(filepath))
                            found = true;
                        index++;
                    }
                    csv.Save(filepath);
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo { FileName = filepath, UseShellExecute = true, });
                });
            }
        }

        public override void Dispose()
        {
            // The selected rows' binding list is handed to the manager for clearing before the
            // base class disposes.
            ViewModelBase_Manager.ClearBindingList(_ConsultantGroupRows);
            base.Dispose();
        }

    }

    /// <summary>
    /// One row of the scouting CSV. It is comparable so List.Sort can order rows by farm name, then
    /// consultant group name.
    /// </summary>
    public class FarmFieldScoutingAcres : IComparable<FarmFieldScoutingAcres>
    {
        public string ConsultantGroupName { get; set; } = "";
        public string FarmName { get; set; } = "";
        public double ScoutingAcres { get; set; }

        public int CompareTo(FarmFieldScoutingAcres? other)
        {
            // string.CompareTo compares using the current culture. Rows for the same farm under
            // two groups are ordered by group name, for example "Alpha" before "Beta".
            int value = FarmName.CompareTo(other.FarmName);
            if (value != 0)
                return value;
            value = ConsultantGroupName.CompareTo(other.ConsultantGroupName);
            return value;
        }
    }

    /// <summary>
    /// One row of the VR CSV, holding the six acreage figures copied from the server reply for one
    /// farm of one group. It sorts the same way as the scouting row.
    /// </summary>
    public class FarmVRAcres : IComparable<FarmVRAcres>
    {
        public string ConsultantGroupName { get; set; } = "";
        public string FarmName { get; set; } = "";
        public double TotalVRAcres { get; set; }
        public double NewVRAcres { get; set; }
        public double SamplingAcres { get; set; }
        public double NewSamplingAcres { get; set; }
        public double SamplingAcresWithNoPrescription { get; set; }
        public double NewSamplingAcresWithNoPrescription { get; set; }

        public int CompareTo(FarmVRAcres? other)
        {
            // Farm name decides first; ties fall back to the consultant group name, using the same
            // culture-based string comparison.
            int value = FarmName.CompareTo(other.FarmName);
            if (value != 0)
                return value;
            value = ConsultantGroupName.CompareTo(other.ConsultantGroupName);
            return value;
        }
    }
}
