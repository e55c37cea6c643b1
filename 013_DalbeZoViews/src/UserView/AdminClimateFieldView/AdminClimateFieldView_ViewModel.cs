/*
 * Fetches field statistics from the server and shows one row per farm with its summed acres, plus
 * an "All Farms" total row. SetApp stores the app and loads at once. LoadData needs App to be set,
 * because it reads the selected user from App's navigation state and stops with a message when
 * none is chosen. The request runs on a worker task that LoadData waits on, so the caller is held
 * until the server answers, and any failure ends in a single "Unable to connect" message.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace DalbeZo.Views.UserView.AdminClimateFieldView
{
    [SRDITransient]
    public class AdminClimateFieldView_ViewModel : ViewModelBase
    {
        ClientDeviceUser _clientDeviceUser;
        MELLAREXServerConnection _serverConnection;

        public override Type WPFViewType()
        {
            return typeof(AdminClimateFieldViewWPF);
        }

        public AdminClimateFieldView_ViewModel(ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            base.HeaderText = "Climate FieldView Statistics";
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
        }

        private BindingList<ClimateFieldViewStatisticView_ViewModel> _statistics = new BindingList<ClimateFieldViewStatisticView_ViewModel>();
        public BindingList<ClimateFieldViewStatisticView_ViewModel> Statistics
        {
            get { return this._statistics; }
            set
            {
                this._statistics = value;
                this.RaisePropertyChanged("Statistics");
            }
        }
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
            this.LoadData();
        }

        public void LoadData()
        {
            if (App.NavigationState.ClientDeviceUser == null)
            {
                MessageBox.Show("Please select a user");
                return;
            }
            try
            {
                var task = Task.Run(async () =>
                {
                    var statistics = await GetCFVStatistics2Request.GetCFVStatistics2(_serverConnection);
                    return statistics;
                });
                // Wait rethrows a failed request as an exception, which the catch below turns into
                // the connection message.
                task.Wait();
                // Groups the result tuples by Item1 and sums Item3: ("North", _, 10.5), ("North",
                // _, 4.5) and ("South", _, 2) give North 15.0 and South 2.0. The query is
                // deferred, so the Sum for the total row runs the grouping again.
                var distinctFields = task.Result.Statistics
                    .GroupBy(fieldResult => fieldResult.Item1)
                    .Select(farmGroup => new { FarmName = farmGroup.Key, TotalAcres = farmGroup.Sum(x => x.Item3) });
                // Clears the old rows first so that a reload does not append duplicates.
                ViewModelBase_Manager.ClearBindingList(Statistics);
                foreach (var farm in distinctFields)
                {
                    Statistics.Add(new ClimateFieldViewStatisticView_ViewModel()
                    {
                        FarmName = farm.FarmName,
                        Acres = $"{farm.TotalAcres:#,##0.0}"
                    });
                }
                // Added last; with the example above it reads 17.0, and with no statistics it
                // reads 0.0. The format adds group separators and one decimal, so 1234.56 shows as
                // 1,234.6.
                Statistics.Add(new ClimateFieldViewStatisticView_ViewModel()
                {
                    FarmName = "All Farms",
                    Acres = $"{distinctFields.Sum(t => t.TotalAcres):#,##0.0}"
                });
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to connect to server.");
                return;
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(_statistics);
            base.Dispose();
        }




    }
}
