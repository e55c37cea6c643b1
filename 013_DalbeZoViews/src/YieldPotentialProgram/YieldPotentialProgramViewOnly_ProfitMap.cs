/*
 * Holds the profit section of a view-only yield potential program display: a plain UserControl
 * code-behind and a view model with four image holders (profit map legend, profit map,
 * actual-versus-expected profit chart, expenses-versus-income chart). The view model resolves the
 * holders from the current user's service provider at construction. SetCropPlanting fills them for
 * one planting. RefreshChildTabbedViews passes the parent's TabbedView down to them, and Dispose
 * releases them before the base disposal.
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
    public partial class YieldPotentialProgramViewOnly_ProfitMap_View : UserControl
    {
        /// <summary>
        /// InitializeComponent loads the XAML-defined content, so it must run before any of the
        /// control's elements are used.
        /// </summary>
        public YieldPotentialProgramViewOnly_ProfitMap_View()
        {
            InitializeComponent();
        }
    }

    [CropRecordsPCL.SRDITransient]
    public class YieldPotentialProgramViewOnly_ProfitMap_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until SetCropPlanting is called. LoadElnoRexSummary hands this value to the
        /// manager methods as is.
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


        private YieldPotentialProgramViewOnlyImage _profitMapLegend;
        /// <summary>
        /// Every property setter raises PropertyChanged using a literal name, which must match the
        /// property name for bindings to refresh.
        /// </summary>
        public YieldPotentialProgramViewOnlyImage ProfitMapLegend
        {
            get
            {
                return _profitMapLegend;
            }
            set
            {
                _profitMapLegend = value;
                RaisePropertyChanged("ProfitMapLegend");
            }
        }
        private YieldPotentialProgramViewOnlyImage _profitMap;
        public YieldPotentialProgramViewOnlyImage ProfitMap
        {
            get
            {
                return _profitMap;
            }
            set
            {
                _profitMap = value;
                RaisePropertyChanged("ProfitMap");
            }
        }
        private YieldPotentialProgramViewOnlyImage _actualVsExpectedProfitChart;
        public YieldPotentialProgramViewOnlyImage ActualVsExpectedProfitChart
        {
            get
            {
                return _actualVsExpectedProfitChart;
            }
            set
            {
                _actualVsExpectedProfitChart = value;
                RaisePropertyChanged("ActualVsExpectedProfitChart");
            }
        }
        private YieldPotentialProgramViewOnlyImage _expensesVsIncomeChart;
        public YieldPotentialProgramViewOnlyImage ExpensesVsIncomeChart
        {
            get
            {
                return _expensesVsIncomeChart;
            }
            set
            {
                _expensesVsIncomeChart = value;
                RaisePropertyChanged("ExpensesVsIncomeChart");
            }
        }

        /// <summary>
        /// Resolves a holder from the current user's provider. GetRequiredService throws when the
        /// type is not registered, which would abort construction.
        /// </summary>
        private YieldPotentialProgramViewOnlyImage GetNewYieldPotentialProgramViewOnlyImage()
        {
            return _serviceProvider.GetRequiredService<YieldPotentialProgramViewOnlyImage>();
        }

        /// <summary>
        /// Populated once in the constructor and never reassigned, so RefreshChildTabbedViews
        /// always visits the four holders created there.
        /// </summary>
        private readonly List<YieldPotentialProgramViewOnlyImage> YieldPotentialProgramViewOnlyImages = new List<YieldPotentialProgramViewOnlyImage>();

        public YieldPotentialProgramViewOnly_ProfitMap_ViewModel(
            CropRecordsApp app,
            ClientDeviceUser clientDeviceUser,
            DelegateCommand_Factory delegateCommandFactory)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _delegateCommandFactory = delegateCommandFactory;
            _currentUser = clientDeviceUser.CurrentUser;
            // Must be set before the holders below are resolved, since the resolving helper reads
            // _serviceProvider.
            _serviceProvider = _currentUser.ServiceProvider;

            // Header text
            HeaderText = "";
            // Writing the backing fields raises no PropertyChanged while the view model is being
            // built.
            _profitMapLegend = GetNewYieldPotentialProgramViewOnlyImage();
            _profitMap = GetNewYieldPotentialProgramViewOnlyImage();
            _actualVsExpectedProfitChart = GetNewYieldPotentialProgramViewOnlyImage();
            _expensesVsIncomeChart = GetNewYieldPotentialProgramViewOnlyImage();

            YieldPotentialProgramViewOnlyImages.Add(_profitMapLegend);
            YieldPotentialProgramViewOnlyImages.Add(_profitMap);
            YieldPotentialProgramViewOnlyImages.Add(_actualVsExpectedProfitChart);
            YieldPotentialProgramViewOnlyImages.Add(_expensesVsIncomeChart);
        }
        /// <summary>
        /// Sets the planting and immediately loads every profit image for it. A later call with a
        /// different planting reloads the existing holders.
        /// </summary>
        public void SetCropPlanting(ICropPlanting cropPlanting)
        {
            _cropPlanting = cropPlanting;
            LoadElnoRexSummary();
        }

        //Load data methods
        private void LoadElnoRexSummary()
        {
            // Each holder gets the image a static method on the summary images manager produces
            // for the current planting, paired with a text label.
            _profitMapLegend.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YPPProfitMapLegend(_cropPlanting), "Profit Map Legend");
            _profitMap.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YppProfitMap(_cropPlanting), "Profit Map");
            _actualVsExpectedProfitChart.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YppActualVsExpectedProfitChart(_cropPlanting), "Actual Vs Expected Profit Chart");
            _expensesVsIncomeChart.SetCropPlantingSummaryImage(CropRecordsPCL.Models.YieldPotentialProgram.CropPlantingSummaryImages.ICropPlantingSummaryImagesManager.YppExpensesVsIncomeChart(_cropPlanting), "Expenses Vs Income Chart");
        }

        /// <summary>
        /// Gives each holder the same TabbedView as this view model before the base class refreshes
        /// its children.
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
        /// Any exception thrown while disposing the holders is caught and ignored so that
        /// base.Dispose is still reached.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                _profitMapLegend?.Dispose();
                _actualVsExpectedProfitChart?.Dispose();
                _profitMap?.Dispose();
                _expensesVsIncomeChart?.Dispose();
            }
            catch (Exception) { }
            base.Dispose();
        }
    }
}
