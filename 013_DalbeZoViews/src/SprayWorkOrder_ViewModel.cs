/*
 * Holds one field's crop planting row, its list of spray jobs and a single hideable check box.
 * CropPlantingSelectedCheckState drives the box the same way the job rows do: only Checked sets
 * IsChecked true, only Hidden hides it, and IsChecked raises ItemCheckChanged on every assignment.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace DalbeZo.Views
{
    public class SprayWorkOrder_ViewModel : ViewModelBase
    {
        #region Constructors
        #endregion
        #region ItemCheckChanged Event 
        public event EventHandler? ItemCheckChanged;
        protected virtual void RaiseItemCheckChanged(EventArgs e)
        {
            ItemCheckChanged?.Invoke(this, e);
        }
        #endregion
        #region Properties
        public string FieldName { get; set; } = string.Empty;
        public string Crop { get; set; } = string.Empty;
        /// <summary>
        /// This object's ItemCheckChanged is raised only from IsChecked, not when a job in this
        /// list changes its own check state.
        /// </summary>
        public BindingList<SprayWorkOrderJob_ViewModel> SprayWorkOrderJobs { get; set; } = new BindingList<SprayWorkOrderJob_ViewModel>();
        public Guid SprayReportWorkOrderID { get; set; } = Guid.Empty;
        public Guid CropPlantingGroupID { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public Guid FieldID { get; set; } = Guid.Empty;
        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; RaisePropertyChanged("IsChecked"); RaiseItemCheckChanged(new EventArgs()); }
        }
        public Visibility CheckVisibility 
        {
            get { return checkVisibility; }
            set { checkVisibility = value; RaisePropertyChanged("CheckVisibility"); }
        }
        public HideableCheckBoxStateWPF CropPlantingSelectedCheckState
        {
            get { return _CropPlantingSelectedCheckState; }
            // Setting Hidden, for example, unchecks and hides the box and still raises
            // ItemCheckChanged, even if IsChecked was already false.
            set { _CropPlantingSelectedCheckState = value; IsChecked = value == HideableCheckBoxStateWPF.Checked; CheckVisibility = value == HideableCheckBoxStateWPF.Hidden ? Visibility.Hidden : Visibility.Visible; }
        }
        #endregion
        #region Variables
        private bool isChecked = false;
        private Visibility checkVisibility = Visibility.Hidden;
        private HideableCheckBoxStateWPF _CropPlantingSelectedCheckState = HideableCheckBoxStateWPF.Hidden;
        #endregion
    }
}
