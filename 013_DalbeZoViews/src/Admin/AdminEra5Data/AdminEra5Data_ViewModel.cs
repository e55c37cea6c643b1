/*
 * Drives an admin screen that shows ERA5 weather rows for a chosen field and year. SetApp starts
 * the farm list load. Choosing a farm loads its fields, and once a field and year are chosen,
 * LoadDataCommand fetches rows from the server for that field's coordinates. The loaded rows fill
 * Era5Data, a status line and a daily max/min temperature chart built with OxyPlot, and
 * ExportCsvCommand writes the same rows to a CSV file. Server results are applied to the bound
 * lists through RunOnUIThread.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync.GetFarmsForUser;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminEra5Data
{
    [SRDITransient]
    public class AdminEra5Data_ViewModel : ViewModelBase
    {
        private readonly CropRecordsClientDB.ClientDeviceUser _clientDeviceUser;
        private readonly MELLAREXServerConnection _serverConnection;

        public AdminEra5Data_ViewModel(CropRecordsClientDB.ClientDeviceUser clientDeviceUser, MELLAREXServerConnection serverConnection)
        {
            _clientDeviceUser = clientDeviceUser;
            _serverConnection = serverConnection;
            HeaderText = "ERA5 Data Viewer";
            // Starts at the current year, which is the first entry of Years, so the picker opens
            // on a valid choice.
            _year = DateTime.Now.Year;
        }

        public override Type WPFViewType()
        {
            return typeof(AdminEra5Data_View);
        }

        /// <summary>
        /// Must run after construction for the screen to fill, because it both stores the app and
        /// starts the farm load.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            LoadFarms();
        }

        private BindingList<Farm_V2> _farms = new BindingList<Farm_V2>();
        public BindingList<Farm_V2> Farms
        {
            get { return _farms; }
            set { _farms = value; OnPropertyChanged("Farms"); }
        }

        private Farm_V2 _selectedFarm;
        public Farm_V2 SelectedFarm
        {
            get { return _selectedFarm; }
            set
            {
                _selectedFarm = value;
                OnPropertyChanged("SelectedFarm");
                // A new farm starts an asynchronous field load, and the old fields stay listed
                // until that load completes; clearing the farm empties the list at once.
                if (value != null)
                    LoadFields(value.FarmID);
                else
                    Fields.Clear();
            }
        }

        private BindingList<FieldDto> _fields = new BindingList<FieldDto>();
        public BindingList<FieldDto> Fields
        {
            get { return _fields; }
            set { _fields = value; OnPropertyChanged("Fields"); }
        }

        private FieldDto _selectedField;
        public FieldDto SelectedField
        {
            get { return _selectedField; }
            set { _selectedField = value; OnPropertyChanged("SelectedField"); }
        }

        private int _year;
        public int Year
        {
            get { return _year; }
            set { _year = value; OnPropertyChanged("Year"); }
        }

        /// <summary>
        /// Ten years, newest first: the current year down to nine years earlier.
        /// </summary>
        public List<int> Years { get; } = Enumerable.Range(DateTime.Now.Year - 9, 10).Reverse().ToList();

        private BindingList<AdminEra5DataRowDTO> _era5Data = new BindingList<AdminEra5DataRowDTO>();
        public BindingList<AdminEra5DataRowDTO> Era5Data
        {
            get { return _era5Data; }
            set { _era5Data = value; OnPropertyChanged("Era5Data"); }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; OnPropertyChanged("IsLoading"); }
        }

        private string _statusText;
        public string StatusText
        {
            get { return _statusText; }
            set { _statusText = value; OnPropertyChanged("StatusText"); }
        }

        private PlotModel _temperaturePlotModel;
        public PlotModel TemperaturePlotModel
        {
            get { return _temperaturePlotModel; }
            set { _temperaturePlotModel = value; OnPropertyChanged("TemperaturePlotModel"); }
        }

        public ICommand LoadDataCommand => new DelegateCommand(async () => await LoadData());
        public ICommand ExportCsvCommand => new DelegateCommand(ExportCsv);

        /// <summary>
        /// This is a fire-and-forget load, and a null response or a null farm list leaves Farms
        /// untouched. The list is refilled on the UI thread, sorted by FarmName, because it is
        /// bound to the view.
        /// </summary>
        private async void LoadFarms()
        {
            var result = await GetFarmsForUser3Request.GetFarmsForUser3(_serverConnection, _clientDeviceUser.ContactID);
            if (result?.Farms == null) return;
            RunOnUIThread(() =>
            {
                Farms.Clear();
                foreach (var f in result.Farms.OrderBy(f => f.FarmName))
                    Farms.Add(f);
            });
        }

        private async void LoadFields(Guid farmID)
        {
            var result = await GetFieldsForFarmRequest.GetFieldsForFarm(_serverConnection, farmID);
            if (result?.Fields == null) return;
            RunOnUIThread(() =>
            {
                Fields.Clear();
                // Resetting the selection here keeps LoadData from using a field of the previous
                // farm after the list changes.
                SelectedField = null;
                foreach (var f in result.Fields.OrderBy(f => f.FieldName))
                    Fields.Add(f);
            });
        }

        private async Task LoadData()
        {
            // Nothing is requested until a field is picked.
            if (SelectedField == null) return;
            IsLoading = true;
            StatusText = "Loading ERA5 data...";
            try
            {
                // Captured before the await, so the status line and chart title describe the field
                // that was requested even if the selection changes while waiting.
                var field = SelectedField;
                var result = await AdminGetEra5DataRequest.GetAdminEra5Data(_serverConnection, field.FieldID, field.Latitude, field.Longitude, Year);
                RunOnUIThread(() =>
                {
                    Era5Data.Clear();
                    foreach (var row in result.Rows)
                    {
                        Era5Data.Add(row);
                    }
                    StatusText = $"{result.Rows.Count} rows loaded for {field.FieldName} ({field.Latitude:F4}, {field.Longitude:F4})";
                    TemperaturePlotModel = BuildTemperaturePlot(result.Rows, field.FieldName, Year);
                });
            }
            catch (Exception ex)
            {
                // A failed request is reported both in the status line and in a modal error box,
                // and Era5Data keeps its previous rows.
                RunOnUIThread(() =>
                {
                    StatusText = "Error: " + ex.Message;
                    MessageBox.Show("Error loading ERA5 data: " + ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                });
            }
            finally
            {
                // Runs on success and on exception alike, so the busy state is switched off either
                // way.
                IsLoading = false;
            }
        }

        /// <summary>
        /// With no rows, the chart still has both axes and both series, just no points.
        /// </summary>
        private static PlotModel BuildTemperaturePlot(List<AdminEra5DataRowDTO> rows, string fieldName, int year)
        {
            var plot = new PlotModel { Title = $"Daily Max/Min Temperature - {fieldName} ({year})" };

            // Rows are grouped by the calendar date of their timestamp and then sorted, so each
            // line runs left to right with one point per day. T2m is in kelvin and subtracting
            // 273.15 gives Celsius: readings of 280.15 and 290.65 on one day give a min of 7 and a
            // max of 17.5.
            var dailyGroups = rows
                .GroupBy(r => r.Timestamp.Date)
                .OrderBy(g => g.Key)
                .Select(g => new
                {
                    Date = g.Key,
                    MaxTempC = g.Max(r => r.T2m) - 273.15,
                    MinTempC = g.Min(r => r.T2m) - 273.15
                })
                .ToList();

            // Major ticks fall on month boundaries, labelled by month and day, and the minor
            // intervals are days.
            var xAxis = new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                Title = "Date",
                StringFormat = "MMM dd",
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromRgb(230, 230, 230),
                IntervalType = DateTimeIntervalType.Months,
                MinorIntervalType = DateTimeIntervalType.Days
            };

            var yAxis = new LinearAxis
            {
                Position = AxisPosition.Left,
                Title = "Temperature (°C)",
                MajorGridlineStyle = LineStyle.Solid,
                MajorGridlineColor = OxyColor.FromRgb(230, 230, 230)
            };

            plot.Axes.Add(xAxis);
            plot.Axes.Add(yAxis);

            var maxSeries = new LineSeries
            {
                Title = "Daily Max",
                Color = OxyColor.FromRgb(220, 50, 50),
                StrokeThickness = 1.5
            };

            var minSeries = new LineSeries
            {
                Title = "Daily Min",
                Color = OxyColor.FromRgb(50, 100, 220),
                StrokeThickness = 1.5
            };

            foreach (var day in dailyGroups)
            {
                // Converts the date to the numeric x value the DateTimeAxis plots against. Both
                // series share this value, so each day's max and min line up vertically.
                var oleAutomationDate = DateTimeAxis.ToDouble(day.Date);
                maxSeries.Points.Add(new DataPoint(oleAutomationDate, day.MaxTempC));
                minSeries.Points.Add(new DataPoint(oleAutomationDate, day.MinTempC));
            }

            plot.Series.Add(maxSeries);
            plot.Series.Add(minSeries);

            return plot;
        }

        private void ExportCsv()
        {
            // Nothing is exported until data has been loaded.
            if (Era5Data.Count == 0) return;

            // The suggested name uses the current field and Year. With no field selected, the null
            // name interpolates as empty, giving ERA5__ followed by the year.
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                Filter = "CSV files (*.csv)|*.csv",
                FileName = $"ERA5_{SelectedField?.FieldName}_{Year}.csv"
            };

            if (dialog.ShowDialog() == true)
            {
                var sb = new System.Text.StringBuilder();
                // This column order must stay in step with the order of values in the row line
                // below.
                sb.AppendLine("Timestamp,Latitude,Longitude,T2m_K,D2m_K,Sp_Pa,U10_ms,V10_ms,Tp_m,Sf_m,Ssr_Jm2,Ssrd_Jm2,Strd_Jm2,Pev_m,H3Index");
                foreach (var row in Era5Data)
                {
                    // Numbers are written with the invariant culture, so the decimal separator is
                    // always a point and never blends into the field delimiters.
                    sb.AppendLine(FormattableString.Invariant($"{row.Timestamp:yyyy-MM-dd HH:mm},{row.Latitude},{row.Longitude},{row.T2m},{row.D2m},{row.Sp},{row.U10},{row.V10},{row.Tp},{row.Sf},{row.Ssr},{row.Ssrd},{row.Strd},{row.Pev},{row.H3Index}"));
                }
                // Overwrites any existing file at the chosen path; this point is reached only when
                // the dialog returned true.
                System.IO.File.WriteAllText(dialog.FileName, sb.ToString());
                StatusText = "Exported to " + dialog.FileName;
            }
        }
    }
}
