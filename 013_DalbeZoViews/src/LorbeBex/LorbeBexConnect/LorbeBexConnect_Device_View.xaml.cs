/*
 * Shows one box from the admin box list as an editable row. SetLorbeBex copies a server result
 * object into bindable properties, a filterable company list and a box number parsed from the
 * name. Edits to Notes or to the owning company are written into that same result object and sent
 * to the server on a background task. On success, the object the server returns replaces it
 * through RefreshLorbeBex. Commands open remote desktop or a browser for the box, or ask the
 * injected tab navigators to open a map, data or viewer-editor tab in TabbedView. The parsed
 * number sets both the remote desktop port and the sort order.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.LorbeBex.LorbeBexMap;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
	[SRDITransient]
	public partial class LorbeBexConnect_Device_View: UserControl
	{
		public LorbeBexConnect_Device_View()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Empty handler, so a button wired to it does nothing in this control.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
		}
	}

	/// <summary>
	/// Item view model for one box in the connect list. Sorting compares LorbeBexNumber, so boxes
	/// whose name yields no number (-1) sort before all numbered ones.
	/// </summary>
	[SRDITransient]
	public class LorbeBexConnect_Device_View_ViewModel: ViewModelBase, IComparable<LorbeBexConnect_Device_View_ViewModel>
	{

		#region Observable Properties

		// LORBEBEX
		private List<CompanySummary> _allCompanies = new List<CompanySummary>();
		private ObservableCollection<CompanySummary> _companySummaries;
		public ObservableCollection<CompanySummary> Companies
		{
			get => _companySummaries;
			set => SetProperty(ref _companySummaries, value);
		}
		private ICollectionView _companiesCollectionView;
		public ICollectionView CompaniesCollectionView
        {
            get => _companiesCollectionView;
            set => SetProperty(ref _companiesCollectionView, value);
        }

        private string _lorbeBexName = "";
		public string LorbeBexName
		{
			get => _lorbeBexName;
			set
			{
				_lorbeBexName = value;

				RefreshLorbeBexNumber();

				RaisePropertyChanged(nameof(LorbeBexName));
			}
		}

		public int LorbeBexNumber { get; private set; } = -1;
		private CompanySummary _lorbeBexOwner;
		public CompanySummary LorbeBexOwner
		{
			get => _lorbeBexOwner;
			set
            {
                // Skips the change notification when the same company is assigned again, as
                // happens on every refresh that keeps the owner.
                if (Equals(value, _lorbeBexOwner))
                    return;

                _lorbeBexOwner = value;

				RaisePropertyChanged(nameof(LorbeBexOwner));
			}
		}

		private string _lorbeBexViewers = "";
		public string LorbeBexViewers
		{
			get	=> _lorbeBexViewers;
			set
			{
				_lorbeBexViewers = value;

				RaisePropertyChanged(nameof(LorbeBexViewers));
			}
		}





		// LORBEBEX LOCATION
		private string _lastKnownDate = "";
		public string LastKnownDate
		{
			get => _lastKnownDate;
			set
			{
				_lastKnownDate = value;

				RaisePropertyChanged(nameof(LastKnownDate));
			}
		}

		private string _lastKnownPosition = "";
		public string LastKnownPosition
		{
			get => _lastKnownPosition;
			set
			{
				_lastKnownPosition = value;

				RaisePropertyChanged(nameof(LastKnownPosition));
			}
		}

		private double _latitude;
		public double Latitude
		{
			get => _latitude;
			set
			{
				_latitude = value;

				RaisePropertyChanged(nameof(Latitude));
			}
		}

		private double _longitude;
		public double Longitude
		{
			get => _longitude;
			set
			{
				_longitude = value;

				RaisePropertyChanged(nameof(Longitude));
			}
		}

		private bool _connected;
		public bool Connected
		{
			get => _connected;
			set
			{
				_connected = value;

				RaisePropertyChanged(nameof(Connected));
			}
		}

		// NOTES
		private string _notes = "";
		public string Notes
		{
			get => _notes;
			set
			{
				_notes = value;

				// Each edit is written into the server result object and sent at once. Setting
				// Notes while _lorbeBex is still null (before SetLorbeBex) would throw.
				_lorbeBex.Notes = _notes;
				SaveChanges();

				RaisePropertyChanged(nameof(Notes));
			}
		}

		private string _searchText;
		public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

		private bool _isCompaniesDropDownOpen;
		public bool IsCompaniesDropDownOpen
        {
            get => _isCompaniesDropDownOpen;
            set => SetProperty(ref _isCompaniesDropDownOpen, value);
        }

		#endregion

		/// <summary>
		/// Holds the SearchText subscription made in SetLorbeBex, so Dispose can clear it.
		/// </summary>
		private readonly List<IDisposable> _disposables = new List<IDisposable>();
		
		private readonly LorbeBexViewersEditor_View_TabNavigator _lorbeBexViewersEditorViewTabNavigator;
		private readonly LorbeBexesOnMapView_TabNavigator _lorbeBexesOnMapViewTabNavigator;
		private readonly UserLorbeBexView_TabNavigator _userLorbeBexViewTabNavigator;

		public LorbeBexConnect_Device_View_ViewModel(
			ClientDeviceUser clientDeviceUser,
			MELLAREXServerConnection serverConnection,
			LorbeBexViewersEditor_View_TabNavigator lorbeBexViewersEditorViewTabNavigator,
			LorbeBexesOnMapView_TabNavigator lorbeBexesOnMapViewTabNavigator,
			UserLorbeBexView_TabNavigator userLorbeBexViewTabNavigator)
		{
			_lorbeBexViewersEditorViewTabNavigator = lorbeBexViewersEditorViewTabNavigator;
			_lorbeBexesOnMapViewTabNavigator = lorbeBexesOnMapViewTabNavigator;
			_userLorbeBexViewTabNavigator = userLorbeBexViewTabNavigator;

			_clientDeviceUser = clientDeviceUser;
			_serverConnection = serverConnection;
		}

		private ClientDeviceUser _clientDeviceUser;
		private MELLAREXServerConnection _serverConnection;


		private LorbeBexConnect_View_ViewModel _parent;

		/// <summary>
		/// Server result object for this box. Owner and notes edits change it in place before
		/// SaveChanges sends it, and a successful save replaces it.
		/// </summary>
		private ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 _lorbeBex;

		/// <summary>
		/// Must run before any command or Notes edit is used, since they all read _lorbeBex,
		/// TabbedView or the company lists set here.
		/// </summary>
		public void SetLorbeBex(CropRecordsApp app, ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex, List<CompanySummary> companies, LorbeBexConnect_View_ViewModel parent)
		{
			App = app;
			_allCompanies = companies;
			Companies = new ObservableCollection<CompanySummary>(_allCompanies);
			_parent = parent;

			CompaniesCollectionView = CollectionViewSource.GetDefaultView(Companies);
			// A blank or whitespace search shows every company. Otherwise the name must contain
			// the text, ignoring case, so "ag" matches "Agri Co". Items that are not
			// CompanySummary are hidden.
			CompaniesCollectionView.Filter = company =>
			{
				if (company is CompanySummary c)
				{
					return string.IsNullOrWhiteSpace(_searchText) || c.CompanyName.ContainsIgnoreCase(_searchText);
				}
				return false;
			};

            // The view is not refreshed automatically when SearchText changes, so this
            // subscription re-runs the filter on each change.
            _disposables.Add(ReactiveExtensions_Helper.SubscribeToPropertyChange(this, nameof(SearchText), CompaniesCollectionView.Refresh));

			RefreshLorbeBex(lorbeBex);
		}

		private void RefreshLorbeBex(ServerSync_Admin_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex)
		{
			LorbeBexName = lorbeBex.LorbeBexName;

			// Stays null when no company in the list has the owner ID, which leaves the owner
			// picker empty.
			LorbeBexOwner = _allCompanies.FirstOrDefault(x => x.CompanyID == lorbeBex.OwnedByCompanyID);

			List<string> allViewers = new List<string>();
			foreach (var viewer in lorbeBex.LorbeBexViewers)
			{
				allViewers.Add(viewer.CompanyName);
			}

			// Joins viewer names with a bare comma and no space, for example "A,B". No viewers
			// gives an empty string.
			LorbeBexViewers = string.Join(",", allViewers);
			RefreshLorbeBexNumber();

			HeaderText = "LorbeBex";

			_lorbeBex = lorbeBex;

			// Zero ticks means no known date. LastKnownDate then keeps its previous text instead
			// of being cleared.
			if (lorbeBex.LastKnownDateTicks != 0)
			{
				// The ticks are read as UTC and shown in local time, for example "Mar 5, 2021 3:07
				// PM".
				DateTime historyDate = new DateTime(lorbeBex.LastKnownDateTicks, DateTimeKind.Utc).ToLocalTime();
				LastKnownDate = historyDate.ToString("MMM d, yyyy h:mm tt");
			}

			// The position is built in the backing field and announced once below, so bindings see
			// only the finished text. State and land location are both needed before any place
			// text appears, and the city is added only after them.
			_lastKnownPosition = "";

			if (lorbeBex.State != "" && lorbeBex.LandLocation != "")
			{
				_lastKnownPosition += (lorbeBex.State + " - " + lorbeBex.LandLocation + " ");

				if (lorbeBex.City != "")
				{
					_lastKnownPosition += (" near " + lorbeBex.City + " ");
				}
			}

			// Coordinates are appended only when both are non-zero. A box at (0, 0), or with only
			// one value set, shows no coordinates.
			if (lorbeBex.Latitude != 0 && lorbeBex.Longitude != 0)
			{
				_lastKnownPosition += ($"({lorbeBex.Latitude} {lorbeBex.Longitude})");
			}

			Latitude = lorbeBex.Latitude;
			Longitude = lorbeBex.Longitude;
			RaisePropertyChanged(nameof(LastKnownPosition));

			// Assigned to the field, not through the Notes setter, because the setter would save
			// again. That save's refresh would then save once more, without end.
			_notes = lorbeBex.Notes;
			RaisePropertyChanged(nameof(Notes));
		}

		private void RefreshLorbeBexNumber()
		{
			// Strips the known prefixes, leaving only a number. "Lorbebex17" gives 17. Other
			// prefixes, or different casing, fail to parse and give -1.
			string sb = _lorbeBexName.Replace("Lorbebex", "").Replace("LorbeBex", "").Replace("Swatunit", "");

			int n = -1;
			if (int.TryParse(sb, out n))
			{
				LorbeBexNumber = n;
			}
			else
            {
				LorbeBexNumber = -1;
			}

			RaisePropertyChanged(nameof(LorbeBexNumber));
		}

		private ICommand rdpCommand;
		public ICommand RDPCommand
		{
			get
			{
				return rdpCommand ?? (rdpCommand = new DelegateCommand(RDPAction));
			}
		}

		private void RDPAction()
		{
			if (TabbedView != null)
			{
				// Box 2 uses its own fixed port. Any other parsed number n uses 51000 + n, so box
				// 17 connects on port 51017. Unnumbered boxes (-1) do nothing.
				if (LorbeBexNumber == 2)
				{
					LaunchRemoteDesktop("tunnel.devicehub.example", "62231");
				}
				else if (LorbeBexNumber > -1)
				{
					LaunchRemoteDesktop("tunnel.devicehub.example", (51000 + LorbeBexNumber).ToString());
				}
			}
		}

		public ICommand HttpCommand
		{
			get
			{
				// A new command object is built on each get. The URL path is the box name in lower
				// case.
				return new DelegateCommand(() =>
				{
					if (TabbedView != null)
					{
						LaunchWebBrowser("https://tunnel.devicehub.example/" + _lorbeBexName.ToLower());
					}
				});
			}
		}

		public ICommand LocationCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					// The map opens only when both coordinates are non-zero. It shows this single
					// box as its only marker.
					if (_lorbeBex.Latitude != 0 && _lorbeBex.Longitude != 0)
					{
						List<LorbeBexMap_LorbeBex> lorbeBexes = new List<LorbeBexMap_LorbeBex>();
						lorbeBexes.Add(new LorbeBexMap_LorbeBex(_lorbeBex.LorbeBexName, _lorbeBex.Latitude, _lorbeBex.Longitude));

						_lorbeBexesOnMapViewTabNavigator.DisplayLorbeBexesOnMapView(TabbedView, lorbeBexes);
					}
				});
			}
		}

		public ICommand DownloadDataCommand
		{
			get
			{
				return new DelegateCommand(() =>
				{
					_userLorbeBexViewTabNavigator.DisplayUserLorbeBexView(TabbedView, _lorbeBexName);
				});
			}
		}

		private ICommand _chooseCompanyCommand;
        public ICommand ChooseCompanyCommand
        {
            get
            {
                // Runs ChooseCompanyAction synchronously. The async lambda awaits nothing.
                return _chooseCompanyCommand ?? (_chooseCompanyCommand = new RelayCommand<CompanySummary>(async (x) =>
                {
					ChooseCompanyAction(x);
				}));
            }
        }

		private ICommand _gotFocusCommand;
        public ICommand GotFocusCommand
        {
            get
            {
                // Opens the company drop-down as soon as the search box gets focus, so the
                // filtered list shows while typing.
                return _gotFocusCommand ?? (_gotFocusCommand = new DelegateCommand(() =>
                {
                    IsCompaniesDropDownOpen = true;
                }));
            }
        }

        private void ChooseCompanyAction(CompanySummary company)
		{
			if (company == null)
				return;

			// Only the ID in _lorbeBex changes here. LorbeBexOwner is updated later, when a
			// successful save returns a new object through RefreshLorbeBex.
			_lorbeBex.OwnedByCompanyID = company.CompanyID;
            SaveChanges();
		}

		private void SaveChanges()
		{
			AdminEditAddLorbeBexResultDTO result = null;

            // Name, owner ID and notes are always sent together, so each save carries the latest
            // value of all three. The call runs off the UI thread.
            Task.Run(async () =>
			{
				result = await AdminEditAddLorbeBexRequest.AdminEditAddLorbeBex(_serverConnection, _lorbeBex.LorbeBexName, _lorbeBex.OwnedByCompanyID, _lorbeBex.Notes);
			}).ContinueWith(t =>
			{
				// A null, error or unsuccessful result is dropped without notice. The local object
				// then keeps the edited values the server did not confirm.
				if (result == null)
					return;

				if (result.Errors)
					return;

				if (!result.Success)
					return;
			
				RefreshLorbeBex(result.LorbeBex);
			}, TaskScheduler.FromCurrentSynchronizationContext());
		}

		private void LaunchWebBrowser(string url)
		{
			// UseShellExecute lets the OS open the URL with its default handler. Process.Start
			// cannot launch a URL directly without it.
			System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
		}

		private void LaunchRemoteDesktop(string server, string port)
		{
			var process = new System.Diagnostics.Process
			{
				StartInfo =
				{
					FileName = Environment.ExpandEnvironmentVariables("%SystemRoot%\\system32\\mstsc.exe"),
                    Arguments = string.Format("/v {0}:{1}", server, port),
					UseShellExecute = true
				}
			};

			process.Start();
		}

		public ICommand EditLorbeBexViewers
        {
            get
            {
                return new DelegateCommand(async () =>
                {
					// Hands the editor the live result object, the full company list and the
					// parent connect view model.
					_lorbeBexViewersEditorViewTabNavigator.DisplayLorbeBexViewersEditor_View(TabbedView, _lorbeBex, _allCompanies, _parent);
				});
            }
        }

		public override void Dispose()
		{
			// Clears the subscriptions and both company lists before the base class disposes.
			_disposables.ClearList();
			Companies.ClearObservableCollection();
            _allCompanies.ClearList();

			base.Dispose();
		}

		public int CompareTo(LorbeBexConnect_Device_View_ViewModel? other)
		{
			// Two boxes with the same number, including two unnumbered ones, compare as equal.
			return LorbeBexNumber.CompareTo(other.LorbeBexNumber);
		}
	}

}
