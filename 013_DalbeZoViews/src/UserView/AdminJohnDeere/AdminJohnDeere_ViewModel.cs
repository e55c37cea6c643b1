/*
 * Fetches John Deere statistics from the server and shows them as a bindable list with one row per
 * farm, followed by an "All Farms" total. SetApp stores the app and then calls LoadData. LoadData
 * blocks on a background task for the statistics, groups the returned tuples by their first item,
 * sums their third item and refills Statistics. Any failure, or a missing user, is reported in a
 * message box instead of being thrown. Dispose empties the list before the base cleanup runs.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.JohnDeere;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Newtonsoft.Json.Serialization;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;


namespace DalbeZo.Views.UserView.AdminJohnDeere
{
    [SRDITransient]
    public class AdminJohnDeere_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(AdminJohnDeereWPF);
        }

        private ClientDeviceUser _clientDeviceUser;
        private CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;

        /// <summary>
        /// Created once per instance and refilled in place by LoadData, so a view bound to it keeps
        /// the same list object across reloads.
        /// </summary>
        private BindingList<JohnDeereStatisticView_ViewModel> _statistics = new BindingList<JohnDeereStatisticView_ViewModel>();

        public AdminJohnDeere_ViewModel(ClientDeviceUser clientDeviceUser, CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection)
        {
            this._clientDeviceUser = clientDeviceUser;
            this._serverConnection = serverConnection;
            this.HeaderText = "John Deere Statistics";
        }

        #region Properties
        public BindingList<JohnDeereStatisticView_ViewModel> Statistics
        {
            get { return _statistics; }
            set
            {
                _statistics = value;
                RaisePropertyChanged(nameof(Statistics));
            }
        }

        #endregion

        /// <summary>
        /// Calling this loads the statistics straight away, so the server request runs as part of
        /// setting the app.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadData();
        }

        public void LoadData()
        {
            if (_clientDeviceUser != null)
            {
                try
                {
                    // Builds the connection from the user's company id, the user and the server
                    // connection. A null Contact or Company throws here and lands in the catch
                    // below.
                    JDConnection JohnDeereConnection = new JDConnection(new JDConnectionInfo(_clientDeviceUser.Contact.Company.CompanyID, _clientDeviceUser, _serverConnection));

                    // Runs the fetch on a thread-pool task and blocks on Wait, so this method does
                    // not return until the statistics arrive. A fault comes out of Wait as an
                    // exception and goes to the catch block.
                    Task<GetJDStatistics2ResultDTO> t = Task.Run(() =>
                    {
                        return JohnDeereConnection.GetStatistics();
                    });
                    t.Wait();

                    // Deferred query that groups by Item1 and sums Item3. For example
                    // ("A",_,10.5), ("A",_,4.0), ("B",_,2.25) gives A=14.5 and B=2.25. It is
                    // enumerated twice, once by the foreach and once by the total's Sum.
                    var farmStats = from fieldResult in t.Result.Statistics
                            group fieldResult by fieldResult.Item1 into farmGroup
                                     select new { FarmName = farmGroup.Key, TotalAcres = farmGroup.Sum(x => x.Item3) };

                    // Emptied first so that a repeated LoadData replaces the rows instead of
                    // appending duplicates.
                    ViewModelBase_Manager.ClearBindingList(Statistics);
                    foreach (var stat in farmStats)
                    {
                        Statistics.Add(new JohnDeereStatisticView_ViewModel()
                        {
                            FarmName = stat.FarmName,
                            Acres = stat.TotalAcres.ToString("#,##0.0")
                        });
                    }

                    // The total row is always added last. "#,##0.0" gives one decimal with
                    // thousands separators, so 1234.56 shows as "1,234.6", and no statistics show
                    // as "0.0".
                    Statistics.Add(new JohnDeereStatisticView_ViewModel()
                    {
                        FarmName = "All Farms",
                        Acres = farmStats.Sum(t => t.TotalAcres).ToString("#,##0.0")
                    });

                }
                catch (Exception)
                {
                    // Catches every exception, including data errors, and reports each one as a
                    // connection failure.
                    System.Windows.MessageBox.Show("Unable to connect to server.");
                }

            }
            else
                System.Windows.MessageBox.Show("Please select a user");
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Statistics);
            base.Dispose();
        }
    }
}
