/*
 * Shows one saved fertility plan as a list row, copying its crop year, a season label, its
 * description and its title into bindable properties. FertilityPlanList_ViewModel resolves each
 * row from the service provider. It must call SetFertilityPlan before Reload or any command is
 * used, because those read the plan, farm and app stored there. Delete asks for confirmation and
 * then deletes the plan. Edit passes the plan to the injected tab navigator, and CompareTo orders
 * rows newest crop year first.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanList
{
    [SRDITransient]
    public class FertilityPlanList_Row_ViewModel : ViewModelBase, IComparable<FertilityPlanList_Row_ViewModel>
    {
        #region constructors
        public FertilityPlanList_Row_ViewModel(FertilityPlanEditor_TabNavigator fertilityPlanEditorTabNavigator)
        {
            // Kept for EditCommand, which opens the editor tab through it.
            fxf = fertilityPlanEditorTabNavigator;

            _cropYear = 1950;
            fertilityPlanID = Guid.Empty;
            _reportDate = "";
            _description = "";
            _fertilityPlanTitle = "";

        }
        #endregion constructors

        #region properties
        public int CropYear
        {
            get { return _cropYear; }
            set
            {
                _cropYear = value;
            }
        }

        public Guid FertilityPlanID
        {
            get { return fertilityPlanID; }
        }

        public string ReportDate
        {
            get { return _reportDate; }
            set
            {
                _reportDate = value;
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
            }
        }

        public string FertilityPlanTitle
        {
            get { return _fertilityPlanTitle; }
            set
            {
                _fertilityPlanTitle = value;
            }
        }

        #endregion properties

        #region methods
        public void SetFertilityPlan(CropRecordsApp app, Farm_Desktop farm, FertilityPlan fertilityPlan)
        {
            this.App = app;
            this._fertilityPlan = fertilityPlan;
            this.fertilityPlanID = fertilityPlan.FertilityPlanID;
            this._farm = farm;
            // Builds a two-year season label from the crop year, e.g. crop year 2024 gives
            // "2023-2024"; the crop year itself is stored without a change notification.
            ReportDate = (fertilityPlan.CropYear - 1).ToString() + "-" + fertilityPlan.CropYear.ToString();
            this._cropYear = fertilityPlan.CropYear;
            OnPropertyChanged("ReportDate");
            _description = fertilityPlan.Description;
            OnPropertyChanged("Description");
            _fertilityPlanTitle = fertilityPlan.FertilityPlanTitle;
            OnPropertyChanged("FertilityPlanTitle");
        }

        /// <summary>
        /// Re-reads the stored plan and refreshes every displayed value from it; the list view
        /// model calls this when an update event names this plan.
        /// </summary>
        public void Reload()
        {
            this._fertilityPlan.Reload();
            SetFertilityPlan(this.App, this._farm, this._fertilityPlan);
        }
        #endregion methods

        #region commands
        public ICommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    var r = MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo);
                    if (r == MessageBoxResult.Yes)
                    {
                        // The row is not removed here; the list drops it when it receives an
                        // Update flagged Deleted, or a Destroy event, for this plan's ID.
                        _fertilityPlan.Delete();
                    }
                });
            }
        }

        public ICommand EditCommand
        {
            get
            {

                return new DelegateCommand(() =>
                {
                    // Does nothing until the list has passed down a TabbedView, which happens in
                    // LoadData, in the Create event handler or in RefreshChildTabbedViews.
                    if (TabbedView == null) return;

                    fxf.DisplayFertilityPlanEditor(TabbedView, _farm, _fertilityPlan);

                });
            }
        }

        #endregion commands


        private FertilityPlanEditor_TabNavigator fxf;
        private FertilityPlan _fertilityPlan;
        private Farm_Desktop _farm;
        private int _cropYear;
        private Guid fertilityPlanID;
        private string _reportDate;
        private string _description;
        private string _fertilityPlanTitle;

        #region IComparable

        /// <summary>
        /// The operands are reversed so sorting is descending: for a 2025 row against a 2023 row,
        /// 2023.CompareTo(2025) is negative, so the 2025 row comes first.
        /// </summary>
        public int CompareTo(FertilityPlanList_Row_ViewModel other)
        {
            return other.CropYear.CompareTo(this.CropYear);
        }

        #endregion

    }

}
