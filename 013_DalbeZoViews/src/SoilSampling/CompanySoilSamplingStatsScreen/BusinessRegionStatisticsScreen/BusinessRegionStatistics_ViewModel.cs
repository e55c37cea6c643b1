/*
 * Shows soil sampling statistics for each business region of one company and season. The view
 * model is built with a server connection. SetApp then stores the company name and season for
 * display, sets the header and starts the server request. GetBusinessRegionStatistics asks the
 * server for the season's region statistics and sorts the regions by FieldsTotal from highest to
 * lowest. It assigns them through Regions, whose setter raises the change notification the view
 * relies on.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CropRecordsWPF;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen.BusinessRegionStatisticsScreen
{
    [SRDITransient]
    public class BusinessRegionStatistics_ViewModel : ViewModelBase
    {
        private string _companyName = "";
        public string CompanyName { get { return _companyName; } }
        private string _season = "";
        public string Season { get { return _season; } }

        Company _company = null;
        CropRecordsPCL.ServerConnection.MELLAREXServerConnection _serverConnection;
        ClientDeviceUser _clientDeviceUser = null;

        List<GetCompanySoilSampleBusinessRegionDTO> _regions =  new List<GetCompanySoilSampleBusinessRegionDTO>();
        
        public List<GetCompanySoilSampleBusinessRegionDTO> Regions
        {
            get { return _regions; }
            set
            {
                _regions = value;
                RaisePropertyChanged(nameof(Regions));
            }
        }

        public BusinessRegionStatistics_ViewModel(CropRecordsPCL.ServerConnection.MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }
        public override Type WPFViewType()
        {
            return typeof(BusinessRegionStatistics_View);
        }
        public void SetApp(CropRecordsApp app, Company company, string season)
        {
            this.App = app;
            _company = company;
            _companyName = _company.CompanyName;
            _season = season;

            this.HeaderText = "Business Region Statistics";
            // The returned task is not awaited, so SetApp returns before Regions is filled. The
            // view updates later, when the Regions setter fires.
            GetBusinessRegionStatistics();
        }
        public async Task GetBusinessRegionStatistics()
        {
            var businessRegions = await CropRecordsPCL.ServerConnection.GetCompanySoilSampleBusinessRegionStatisticsRequest.GetCompanySoilSampleBusinessRegionStatistics(_serverConnection, _season);

            var list = businessRegions.BusinessRegions;
            list = list.OrderByDescending(x => x.FieldsTotal).ToList();
            Regions = list;
        }
    }
}
