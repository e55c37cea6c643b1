/*
 * Shows one lorbebex as a row in the user's list. SetLorbeBex copies a server sync result into
 * bindable display properties, and setting LorbeBexName parses a number from the name. That number
 * sets the sort order through CompareTo and picks the remote desktop port. The commands either
 * open other tabs through the injected tab navigators, passing the TabbedView that the parent list
 * assigns, or start external processes for a browser or a remote desktop session.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.LorbeBex.LorbeBexMap;
using CropRecordsClientDB;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using CropRecordsPCL;

namespace DalbeZo.Views.LorbeBex.UserLorbeBexes
{
    [SRDITransient]
    public class UserLorbeBexes_Device_View_ViewModel : ViewModelBase, IComparable<UserLorbeBexes_Device_View_ViewModel>
    {
        LorbeBexesOnMapView_TabNavigator _lorbeBexesOnMapViewTabNavigator;
        UserLorbeBexView_TabNavigator _userLorbeBexViewTabNavigator;
        UserLorbeBexViewersEditor_View_TabNavigator _userLorbeBexViewersEditorViewTabNavigator;
        ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Keeps the server result after SetLorbeBex; LocationCommand reads coordinates from it and
        /// the viewers editor receives it as it is.
        /// </summary>
        private ServerSync_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex;
        private UserLorbeBexes_View_ViewModel _parent;
        private List< ServerSync_GetLorbeBexes_Company_Result_V1> _companies;

        public UserLorbeBexes_Device_View_ViewModel(
            LorbeBexesOnMapView_TabNavigator lorbeBexesOnMapViewTabNavigator,
            UserLorbeBexView_TabNavigator userLorbeBexViewTabNavigator,
            UserLorbeBexViewersEditor_View_TabNavigator userLorbeBexViewersEditorViewTabNavigator
            )
        {
            _lorbeBexesOnMapViewTabNavigator = lorbeBexesOnMapViewTabNavigator;
            _userLorbeBexViewTabNavigator = userLorbeBexViewTabNavigator;
            _userLorbeBexViewersEditorViewTabNavigator = userLorbeBexViewersEditorViewTabNavigator;
            _lorbeBexName = "";
            // Stays -1 until a name that parses is set, so a row built but never filled sorts as
            // unnumbered and opens no remote desktop session.
            lorbeBexNumber = -1;
            _lastKnownDate = "";
            _lastKnownPosition = "";
            _lorbeBexViewers = "";
        }

        private string _lorbeBexName;
        public string LorbeBexName
        {
            get { return _lorbeBexName; }
            set
            {
                _lorbeBexName = value;
                // The number is parsed from the name each time the name is set, so LorbeBexNumber
                // always follows LorbeBexName.
                RefreshLorbeBexNumber();
                RaisePropertyChanged("LorbeBexName");
            }
        }

        private int lorbeBexNumber;
        public int LorbeBexNumber
        {
            get => lorbeBexNumber;
        }

        private void RefreshLorbeBexNumber()
        {
            // Strips known prefixes and parses the remaining text: "Lorbebex12" gives 12,
            // "Swatunit3" gives 3, and anything that is not an integer gives -1; a null name would
            // throw here.
            string lorbeBexNumtoString = _lorbeBexName.Replace("Lorbebex", "").Replace("LorbeBex", "").Replace("Swatunit", "");
            int lorbeBexNum = -1;
            bool success = int.TryParse(lorbeBexNumtoString, out lorbeBexNum);
            if (success)
            {
                lorbeBexNumber = lorbeBexNum;
            }
            else
            {
                lorbeBexNumber = -1;
            }
            RaisePropertyChanged("LorbeBexNumber");
        }

        private double _latitude;
        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; RaisePropertyChanged("Latitude"); }
        }

        private double _longitude;
        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; RaisePropertyChanged("Longitude"); }
        }

        private string _lastKnownDate;
        public string LastKnownDate
        {
            get { return _lastKnownDate; }
            set { _lastKnownDate = value; RaisePropertyChanged("LastKnownDate"); }
        }

        private string _lastKnownPosition;
        public string LastKnownPosition
        {
            get { return _lastKnownPosition; }
            set { _lastKnownPosition = value; RaisePropertyChanged("LastKnownPosition"); }
        }

        private bool _connected;
        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; RaisePropertyChanged("Connected"); }
        }

        private String _lorbeBexViewers;
        public String LorbeBexViewers
        {
            get { return _lorbeBexViewers; }
            set { _lorbeBexViewers = value; RaisePropertyChanged("LorbeBexViewers"); }
        }
        

        public void SetLorbeBex(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            ServerSync_GetLorbeBexes_LorbeBex_Result_V1 lorbeBex,
            UserLorbeBexes_View_ViewModel parent,
            List<ServerSync_GetLorbeBexes_Company_Result_V1> companies
            )
        {

            App = app;
            _clientDeviceUser = clientDeviceUser;
            // Any previous position text is replaced below, but LastKnownDate keeps its old value
            // when the new result has no date.
            LorbeBexName = lorbeBex.LorbeBexName;

            // LorbeBexName's setter has already parsed the number, so this repeats the same result.
            RefreshLorbeBexNumber();

            HeaderText = "LORBEBEX";


            this.lorbeBex = lorbeBex;
            this._parent = parent;
            this._companies = companies;

            List<string> lorbeBexViewers = new List<string>();
            // Joins the viewing companies with commas, so companies "A" and "B" give "A,B", and an
            // empty list gives "".
            foreach (var lorbeBexViewer in lorbeBex.LorbeBexViewers)
            {
                lorbeBexViewers.Add(lorbeBexViewer.CompanyName);
            }
            LorbeBexViewers = string.Join(",", lorbeBexViewers);


            // A tick value of 0 means no known date, and the text stays as it was.
            if (lorbeBex.LastKnownDateTicks != 0)
            {
                DateTime lastKnownDate = new DateTime(lorbeBex.LastKnownDateTicks, DateTimeKind.Utc).ToLocalTime();
                // Ticks are read as UTC and shown in local time, for example "Mar 1, 2024 3:05
                // PM".
                LastKnownDate = lastKnownDate.ToString("MMM d, yyyy h:mm tt");
            }
            _lastKnownPosition = "";
            // State and land location are both needed for any place text; with state "S", location
            // "L", city "C" and coordinates 1.5 and 2.5 the result is "S - L near C (1.5 2.5)".
            if (lorbeBex.State != "" && lorbeBex.LandLocation != "")
            {
                // The position text is written to the field directly, so no LastKnownPosition
                // change notification is raised by SetLorbeBex.
                _lastKnownPosition = _lastKnownPosition + lorbeBex.State + " - " + lorbeBex.LandLocation;
                if (lorbeBex.City != "")
                {
                    _lastKnownPosition = _lastKnownPosition + " near " + lorbeBex.City + " ";
                }
            }
            // A latitude or longitude of exactly 0 counts as no position, so the coordinates are
            // left out.
            if (lorbeBex.Latitude != 0 && lorbeBex.Longitude != 0)
            {
                _lastKnownPosition = _lastKnownPosition + $"({lorbeBex.Latitude} {lorbeBex.Longitude})";
            }

            Latitude = lorbeBex.Latitude;
            Longitude = lorbeBex.Longitude;
        }

        private ICommand rdpCommand;
        public ICommand RDPCommand
        {
            get
            {
                // This command is created once and cached, unlike the other commands, which build
                // a new DelegateCommand on every get.
                return rdpCommand ?? (rdpCommand = new DelegateCommand(new Action(this.RDPAction)));
            }
        }

        private void RDPAction()
        {
            // Does nothing until the parent list has assigned TabbedView.
            if (TabbedView != null)
            {
                // Number 2 uses the fixed port 62231; any other number from 0 up uses 51000 plus
                // the number, so Lorbebex5 gives 51005; an unparsed name (-1) starts nothing.
                if (lorbeBexNumber == 2)
                {
                    LaunchRemoteDesktop("gateway.example", "62231");
                }else if (lorbeBexNumber > -1)
                {
                    LaunchRemoteDesktop("gateway.example", (51000 + lorbeBexNumber).ToString());
                }
                
            }
        }

        public ICommand HttpCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    if (TabbedView != null)
                    {
                        // The path is the lowercased name, so "Lorbebex12" opens ".../lorbebex12".
                        LaunchWebBrowser("https://gateway.example/" + _lorbeBexName.ToLower());
                    }
                }));
            }
        }

        public ICommand LocationCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    // Uses the stored server result rather than the Latitude and Longitude
                    // properties, and opens nothing when either coordinate is 0.
                    if (lorbeBex.Latitude != 0 && lorbeBex.Longitude != 0)
                    {
                        List<LorbeBexMap_LorbeBex> lorbeBexMap_LorbeBexes = new List<LorbeBexMap_LorbeBex>();
                        lorbeBexMap_LorbeBexes.Add(
                            new LorbeBexMap_LorbeBex(lorbeBex.LorbeBexName, lorbeBex.Latitude, lorbeBex.Longitude)
                            );
                        _lorbeBexesOnMapViewTabNavigator.DisplayLorbeBexesOnMapView(TabbedView, lorbeBexMap_LorbeBexes);
                    }
                }));
            }
        }
        public ICommand DownloadDataCommand
        {
            get
            {
                return new DelegateCommand(new Action(() =>
                {
                    // Opens the single-lorbebex download and upload view for this name.
                    _userLorbeBexViewTabNavigator.DisplayUserLorbeBexView(TabbedView, _lorbeBexName);

                }));
            }
        }

        public ICommand EditLorbeBexViewers
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Passes the stored result, the company list and the parent list view model to
                    // the viewers editor tab.
                    _userLorbeBexViewersEditorViewTabNavigator.DisplayUserLorbeBexViewersEditor_View(TabbedView, lorbeBex, _companies, _parent);
                });
            }
        }
        private void LaunchWebBrowser(string url)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = url, // URL to navigate to
                UseShellExecute = true // Required for web redirects
            };
            System.Diagnostics.Process.Start(startInfo);
        }
        private void LaunchRemoteDesktop(string server, string port)
        {
            // Launch the Remote Desktop Connection process
            System.Diagnostics.Process process = new System.Diagnostics.Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = System.Environment.ExpandEnvironmentVariables(@"%SystemRoot%\system32\mstsc.exe"),
                    Arguments = $"/v {server}:{port}", // Specify the RDP server address
                    UseShellExecute = true
                }
            };
            process.Start();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public int CompareTo(UserLorbeBexes_Device_View_ViewModel other)
        {
            // Orders rows by parsed number in ascending order, so names that do not parse (-1)
            // come first; other must not be null.
            return this.lorbeBexNumber.CompareTo(other.LorbeBexNumber);
        }
    }
}
