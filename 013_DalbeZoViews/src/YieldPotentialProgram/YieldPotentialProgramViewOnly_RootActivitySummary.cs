/*
 * Holds the root activity section of a view-only yield potential program display: a UserControl
 * code-behind and a view model with two image holders (a root activity chart and a
 * date-of-first-root-access chart). The holders are resolved from the current user's service
 * provider when the view model is built. They are filled when SetCropPlanting supplies a planting,
 * receive the parent's TabbedView on refresh, and are disposed with the view model.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace DalbeZo.Views.YieldPotentialProgram
{
    public partial class YieldPotentialProgramViewOnly_RootActivitySummary_View : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the XAML-defined layout and has to run before its elements
        /// are touched.
        /// </summary>
        public YieldPotentialProgramViewOnly_RootActivitySummary_View()
        {
            InitializeComponent();
        }
    }

    [CropRecordsPCL.SRDITransient]
    public class YieldPotentialProgramViewOnly_RootActivitySummary_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until SetCropPlanting assigns it. The load method passes it unchanged to both
        /// manager calls.
        /// </summary>
        private ICropPlanting? _cropPlanting;
        private readonly ClientDeviceUser _clientDeviceUser;
        private readonly DelegateCommand_Factory _delegateCommandFactory;
        private readonly ICurrentUser _currentUser;
        private readonly IServiceProvider _serviceProvider;

        public override Type WPFViewType()
        {
            return typeof(YieldPotentialProgramViewOnly_View);
        }

        //***** CONCRETE PROPERTIES *****//


        private YieldPotentialProgramViewOnlyImage _rootActivitySummaryChart;
        /// <summary>
        /// The setter's PropertyChanged name is a string literal, so it has to be kept in step with
        /// the property name.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage RootActivitySummaryChart
        {
            get
            {
                return _rootActivitySummaryChart;
            }
            set
            {
                _rootActivitySummaryChart = value;
                RaisePropertyChanged("RootActivitySummaryChart");
            }
        }
        private YieldPotentialProgramViewOnlyImage _rootActivitySummaryDateChart;
        public YieldPotentialProgramViewOnlyImage RootActivitySummaryDateChart
        {
            get
            {
                return _rootActivitySummaryDateChart;
            }
            set
            {
                _rootActivitySummaryDateChart = value;
                RaisePropertyChanged("RootActivitySummaryDateChart");
            }
        }

        /// <summary>
        /// GetRequiredService throws if the image holder type is not registered with the current
        /// user's provider.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        /// <summary>
        /// Receives both holders in the constructor and is not changed afterwards.
        /// RefreshChildTabbedViews iterates it.
        /// </summary>
        private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        public YieldPotentialProgramViewOnly_RootActivitySummary_ViewModel(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            // Taken before the holders are created, because the resolving helper depends on
            // _serviceProvider.
            _serviceProvider = _currentUser.ServiceProvider;

            // Header text
            HeaderText = "";
            _rootActivitySummaryChart = GetNewYieldPotentialProgramViewOnlyImage();
            _rootActivitySummaryDateChart = GetNewYieldPotentialProgramViewOnlyImage();

            YieldPotentialProgramViewOnlyImages.Add(_rootActivitySummaryChart);
            YieldPotentialProgramViewOnlyImages.Add(_rootActivitySummaryDateChart);
        }
        /// <summary>
        /// Stores the planting and loads both root activity images straight away. Calling it again
        /// reloads them for the new planting.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadElnoRexSummary();
        }

        //Load data methods
        private void LoadElnoRexSummary()
        {
            // Each holder is given the chart image that the manager builds for the planting, plus
            // a text label.
            _rootActivitySummaryChart.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPRootActivitySummaryChart(_cropPlanting), "Root Activity Chart");
            _rootActivitySummaryDateChart.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPRootActivitySummaryDateChart(_cropPlanting), "Date of First Root Access");
        }

        /// <summary>
        /// Sets every holder's TabbedView to this view model's before the base refresh.
        /// </summary>
        public override void RefreshChildTabbedViews()
        {
            foreach (YieldPotentialProgramViewOnlyImage x in YieldPotentialProgramViewOnlyImages)
            {
                x.TabbedView = this.TabbedView;
            }
            base.RefreshChildTabbedViews();
        }

        /// <summary>
        /// Swallows exceptions from the holder disposals so base.Dispose always executes.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                _rootActivitySummaryDateChart?.Dispose();
                _rootActivitySummaryChart?.Dispose();
            }
            catch (Exception) { }
            base.Dispose();
        }
    }
}
