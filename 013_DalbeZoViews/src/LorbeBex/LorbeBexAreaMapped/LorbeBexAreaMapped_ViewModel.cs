/*
 * Loads the mapped area for each name in a chosen season from the server, shows the results as
 * rows with a formatted total, and exports them to CSV. SetApp fills the season list and then sets
 * SelectedSeason, whose setter starts a load. The load calls the admin request when no company ID
 * was given and the company request otherwise. Each load clears the rows, awaits the server, and
 * drops its result if a newer load began meanwhile, so only the latest selection's data is shown.
 * The export command writes the current rows to a file the user picks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync.ElnoRex.GetAdminElnoRexAreaMapped;
using CropRecordsWPF;
using Microsoft.Win32;
using System.IO;
using RenraTec.CSV;

namespace DalbeZo.Views.LorbeBex.LorbeBexAreaMapped
{
    [SRDITransient]
    public class LorbeBexAreaMapped_ViewModel : ViewModelBase
    {
        #region - Variables -

        /// <summary>
        /// Connection passed to the constructor and used by both load requests.
        /// </summary>
        private MELLAREXServerConnection _connection;
        private ClientDeviceUser? _clientDeviceUser;

        private readonly MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Stays Guid.Empty unless the two-argument SetApp assigns it; Empty selects the admin
        /// request in the load command.
        /// </summary>
        private Guid _companyID;

        private BindingList<string> _seasons;
        private string _totalArea;
        private string _selectedSeason;
        /// <summary>
        /// Counter increased at the start of every load; a load whose captured value no longer
        /// matches after its await has been overtaken and discards its result.
        /// </summary>
        private int _loadVersion;

        #endregion - Variables -

        #region - Constructor -

        /// <summary>
        /// Creates empty lists and strings so bindings have values before SetApp runs; nothing is
        /// loaded until a season is selected.
        /// </summary>
        public LorbeBexAreaMapped_ViewModel(MELLAREXServerConnection serverConnection)
        {
            this._connection = serverConnection;
            Lorbebexes = new BindingList<LorbebexAreaMapped_Row>();
            _seasons = new BindingList<string>();
            _totalArea = string.Empty;
            _selectedSeason = string.Empty;
        }

        #endregion - Constructor -

        #region - Constructor Helpers -

        public override Type WPFViewType()
        {
            return typeof(LorbeBexAreaMapped);
        }

        #endregion - Constructor Helpers -

        #region - Properties -

        /// <summary>
        /// Rows bound to the table; each load clears and refills this same list rather than
        /// replacing it.
        /// </summary>
        public BindingList<LorbebexAreaMapped_Row> Lorbebexes { get; set; }

        public BindingList<string> Seasons
        {
            get => _seasons;
            set
            {
                _seasons = value;

                RaisePropertyChanged("Seasons");
            }
        }

        public string TotalArea
        {
            get => _totalArea;
            set
            {
                _totalArea = value;
                RaisePropertyChanged("TotalArea");
            }
        }

        /// <summary>
        /// Every assignment, even of the same season, starts a fresh load, and that load reads
        /// SelectedSeason, so the field is written before the command runs.
        /// </summary>
        public string SelectedSeason
        {
            get => _selectedSeason;
            set
            {
                _selectedSeason = value;
                LoadLorbeBexAreaMappedCommand.Execute(null);
                RaisePropertyChanged("SelectedSeason");
            }
        }

        /// <summary>
        /// A new command object is built on each read; it picks the admin or company request by
        /// whether _companyID is still Guid.Empty.
        /// </summary>
        DelegateCommand LoadLorbeBexAreaMappedCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        if (_companyID == Guid.Empty)
                        {
                            await LoadLorbeBexAreaMapped();
                        }
                        else
                        {
                            await LoadLorbeBexAreaMappedForCompany();
                        }
                    });
            }
        }

        #endregion - Properties -

        #region - Public Methods -

        /// <summary>
        /// Admin entry point: _companyID is left at Guid.Empty, so the season load goes to the
        /// admin request. App is set before SelectedSeason because setting the season triggers the
        /// load.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            HeaderText = "LORBEBEX Area Mapped";
            App = app;

            (BindingList<string> availableSeasons, string currentSeason) = SeasonHelper.SetSeasonData();
            Seasons = availableSeasons;
            SelectedSeason = currentSeason;
           
        }

        /// <summary>
        /// Company entry point: _companyID must be assigned before SelectedSeason, since the season
        /// setter runs the load command that checks it.
        /// </summary>
        public void SetApp(CropRecordsApp app, Guid companyID)
        {
            App = app;
            _companyID = companyID;

            (BindingList<string> availableSeasons, string currentSeason) = SeasonHelper.SetSeasonData();
            Seasons = availableSeasons;
            SelectedSeason = currentSeason;
        }

        #endregion - Public Methods -

        #region - Methods -

        /// <summary>
        /// Rows are cleared before the request so old rows are not shown while waiting. LoadingData
        /// is reset only by a load that finishes; an overtaken load returns early and leaves that
        /// to the newer load.
        /// </summary>
        private async Task LoadLorbeBexAreaMappedForCompany()
        {
            LoadingData = true;
            Lorbebexes.Clear();

            int loadVersion = ++_loadVersion;
            var retVal = await GetCompanyLorbebexAreaMappedCall.GetCompanyLorbebexAreaMapped(_connection,
                SelectedSeason, _companyID);
            // Example: selecting season A and then B gives versions 1 and 2; if A's reply arrives
            // after B has started, 1 != 2 and A's rows are never added.
            if (loadVersion != _loadVersion)
            {
                return;
            }

            foreach (GetCompanyLorbebexAreaMapped_DTO lorbebex in retVal.LorbebexData)
            {
                Lorbebexes.Add(new LorbebexAreaMapped_Row()
                {
                    LorbebexName = lorbebex.LorbebexName,
                    AreaMapped = lorbebex.AreaMapped
                });
            }
            SetTotalArea();
            LoadingData = false;
        }

        /// <summary>
        /// Follows the same sequence as the company load but sends only the season to the admin
        /// request.
        /// </summary>
        private async Task LoadLorbeBexAreaMapped()
        {
            LoadingData = true;
            Lorbebexes.Clear();

            int loadVersion = ++_loadVersion;
            var retVal = await GetAdminElnoRexAreaMappedCall.GetAdminLorbebexAreaMapped(_connection, SelectedSeason);
            if (loadVersion != _loadVersion)
            {
                return;
            }

            foreach (GetAdminLorbebexAreaMapped_DTO lorbebex in retVal.LorbebexData)
            {
                Lorbebexes.Add(new LorbebexAreaMapped_Row()
                {
                    LorbebexName = lorbebex.LorbebexName,
                    AreaMapped = lorbebex.AreaMapped
                });
            }
            SetTotalArea();
            LoadingData = false;
        }

        /// <summary>
        /// Sums AreaMapped over all rows, giving 0 when there are none. Example: rows of 1000.0 and
        /// 234.56 give 1234.56, shown as "1,234.6" under a culture with comma grouping and a dot
        /// decimal.
        /// </summary>
        private void SetTotalArea()
        {
            var area = Lorbebexes.Sum(t => t.AreaMapped);
            TotalArea = area.ToString("0,0.0");
        }

        /// <summary>
        /// Writes the rows in their current order under two headings. The area column uses the raw
        /// double rather than AreaMappedString, so its values carry no grouping separators.
        /// </summary>
        public System.Windows.Input.ICommand ExportToCSVCommand
        {
            get
            {
                return new DelegateCommand(
                    async () =>
                    {
                        try
                        {
                            var csv = new CRCSV();

                            var headings = new List<string>
                            {
                                "Lorbebex Name",
                                "Area Mapped"
                            };

                            csv.AddHeadings(headings);

                            foreach (LorbebexAreaMapped_Row lorbebex in this.Lorbebexes)
                            {
                                var row = new List<string>();
                                row.Add(lorbebex.LorbebexName);
                                row.Add(lorbebex.AreaMapped.ToString());

                                csv.AddRow(row);
                            }

                            var sfd = new SaveFileDialog();
                            string filename = "LorbeBexesAreaMapped.csv";

                            // Suggests a fixed file name on the user's desktop; the user can
                            // change both in the dialog.
                            sfd.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), filename);

                            // ShowDialog returns false or null when the dialog is cancelled, and
                            // then nothing is saved.
                            if (sfd.ShowDialog() == true)
                            {
                                string path = sfd.FileName;
                                csv.Save(path);
                            }

                        }
                        catch (Exception ex)
                        {
                            // The error is shown to the user and then rethrown, so it still leaves
                            // the command's handler.
                            MessageBox.Show($"Could Not export csv file {ex}");
                            throw;
                        }

                    });
            }
        }

        #endregion - Methods -
    }
}
