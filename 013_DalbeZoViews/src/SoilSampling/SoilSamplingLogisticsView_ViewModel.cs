/*
 * Drives the soil sampling logistics screen for one farm and season. SetApp supplies the company,
 * the optional grower and the farm. Each change of farm, season or sample-ID filter calls
 * GetFields, which clears the rows and rebuilds one row per field of the farm. Every rebuild makes
 * one package list, one fixed list of named packages, a consultant list and the depth choices for
 * the farm's units, and gives the same instances to every row. Each row is resolved from the
 * service provider and shares this screen's SourceScreen and TabbedView.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models.Farm.Farm;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using static CropRecordsPCL.SwatConstants;

namespace DalbeZo.Views.SoilSampling
{
    /// <summary>
    /// The soil sampling logistics screen of one farm: a row per field for the chosen season, with
    /// the company's sample packages and the sample-ID filter handed to every row.
    /// </summary>
    [SRDITransient]
    public class SoilSamplingLogisticsView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// _company is the consultant company whose sample packages fill the rows, and _grower may
        /// be null.
        /// </summary>
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly IServiceProvider _serviceProvider;
        private Company _company;
        private Company _grower;
        private Farm_Desktop _farm;
        /// <summary>
        /// The constructor fills these through SetSeasonData, together with the Seasons list.
        /// </summary>
        private string _season = "";
        private string _cropYear = "";
        private string _sampleIDFilter = "All";

        public SoilSamplingLogisticsView_ViewModel(ClientDeviceUser clientDeviceUser, IServiceProvider serviceProvider)
        {
            _clientDeviceUser = clientDeviceUser;
            _serviceProvider = serviceProvider;
            // A new ID for each screen instance, copied to every row so that rows can be traced
            // back to this screen.
            SourceScreen = Guid.NewGuid();
            ViewModelHelpers.SetSeasonData(Seasons, ref _season, ref _cropYear);
        }

        /// <summary>
        /// The grower's name wins when a grower is set, otherwise the company's. The result is null
        /// when neither is set.
        /// </summary>
        public string CompanyName => _grower != null ? _grower.CompanyName : _company?.CompanyName;
        public string FarmName => _farm?.FarmName;
        public BindingList<string> Seasons { get; set; } = new BindingList<string>();
        public BindingList<string> SampleIDFilters { get; set; } = new BindingList<string> { "All", "Zones", "Polygrid", "Knoll-Midslope-Depression" };
        public BindingList<SoilSamplingLogisticsView_Row_ViewModel> Fields { get; set; } = new BindingList<SoilSamplingLogisticsView_Row_ViewModel>();

        public string Season
        {
            get => _season;
            // Each assignment rebuilds all rows, even when the value is unchanged.
            set { _season = value; RaisePropertyChanged(nameof(Season)); GetFields(); }
        }

        public string SampleIDFilter
        {
            get => _sampleIDFilter;
            set { _sampleIDFilter = value; RaisePropertyChanged(nameof(SampleIDFilter)); GetFields(); }
        }

        public override Type WPFViewType() => typeof(SoilSamplingLogisticsView);

        /// <summary>
        /// Until this runs, _farm is null and GetFields leaves the list empty, so a Season or
        /// filter change made earlier shows no rows.
        /// </summary>
        public void SetApp(CropRecordsApp app, Company company, Company grower, Farm_Desktop farm)
        {
            App = app;
            _company = company;
            _grower = grower;
            _farm = farm;
            RaisePropertyChanged(nameof(CompanyName));
            RaisePropertyChanged(nameof(FarmName));
            GetFields();
        }

        private void GetFields()
        {
            // The list is cleared before the farm check, so a rebuild with no farm ends with an
            // empty list rather than stale rows.
            ViewModelBase_Manager.ClearBindingList(Fields);
            if (_farm == null) return;

            // The list is built once per rebuild, and the same instance goes to every row.
            var packages = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
            foreach (CompanySoilSamplePackage package in Company_Manager.CompanySoilSamplePackages(_company))
            {
                packages.Add(new UnLinkedComboBoxTextAndIDViewModel(package.SoilSamplePackageName, package.CompanySoilSamplePackageID));
            }
            // These five fixed names all carry Guid.Empty, so only their text tells them apart.
            var telveVexPackages = new BindingList<UnLinkedComboBoxTextAndIDViewModel>();
            foreach (string package in new[] { SwatConstants.TelveVexs.LogisticsSamplingPackages.AnnualBasic, SwatConstants.TelveVexs.LogisticsSamplingPackages.CompositeBasic,
                SwatConstants.TelveVexs.LogisticsSamplingPackages.AnnualComplete, SwatConstants.TelveVexs.LogisticsSamplingPackages.CompleteNew, SwatConstants.TelveVexs.LogisticsSamplingPackages.CompositeComplete })
            {
                telveVexPackages.Add(new UnLinkedComboBoxTextAndIDViewModel(package, Guid.Empty));
            }
            // The single consultant company, wrapped in a list, as SetField takes it.
            var consultantCompanies = new List<Company> { _company };
            // The depth choices follow the farm's unit system, metric or imperial.
            ImmutableList<string> depthOptions = _farm.IsMetric() ? SoilDepths.DepthOptionsMetric : SoilDepths.DepthOptionsImperial;

            foreach (Field field in _farm.Fields())
            {
                // Each field gets its own row object, resolved from the service provider.
                var row = _serviceProvider.GetRequiredService<SoilSamplingLogisticsView_Row_ViewModel>();
                row.SourceScreen = SourceScreen;
                row.TabbedView = TabbedView;
                // The last soil test date passed to the row leaves out VRMR tests.
                row.SetField(App, _clientDeviceUser, _company, _grower, _farm, field, field.MostRecentSoilTestDate(includeVRMR: false), _season, _sampleIDFilter, consultantCompanies, depthOptions);
                row.SetPackages(packages, telveVexPackages);
                Fields.Add(row);
            }
        }

        public override void Dispose()
        {
            // The rows are cleared before the base class is disposed.
            ViewModelBase_Manager.ClearBindingList(Fields);
            base.Dispose();
        }
    }
}
