/*
 * Holds one spray job row with two independent hideable check boxes, one for the field work order
 * product and one for the spray job itself. Each box is driven through its SelectedState property,
 * which derives both the bool checked value and the Visibility from a single
 * HideableCheckBoxStateWPF value. Every assignment to either checked value calls
 * RaisePropertyChanged and then raises ItemCheckChanged, so a handler reads the new state. The
 * other properties are plain auto-properties with no change notification.
 */
using System;
using System.Windows;

namespace DalbeZo.Views
{
    public class SprayWorkOrderJob_ViewModel : ViewModelBase
    {
        #region Constructors
        #endregion
        #region ItemCheckChanged Event
        /// <summary>
        /// Both check setters raise this with empty EventArgs, so a handler cannot tell which of
        /// the two boxes changed and must read the properties itself.
        /// </summary>
        public event EventHandler? ItemCheckChanged;
        protected virtual void RaiseItemCheckChanged(EventArgs e)
        {
            ItemCheckChanged?.Invoke(this, e);
        }
        #endregion
        #region Properties
        public string SprayJobDate
        {
            get { return sprayJobDate; }
            set { sprayJobDate = value; RaisePropertyChanged("SprayJobDate"); }
        }
        public Guid FieldWorkOrderID { get; set; } = Guid.Empty;
        public bool FirstOfFieldWorkOrderProduct { get; set; }
        public string SprayJobDateSaved { get; set; } = "";
        public bool IsFieldWorkOrderProductChecked
        {
            get { return isFieldWorkOrderProductChecked; }
            // There is no equality check, so assigning the same value still notifies and raises
            // ItemCheckChanged. Setting this directly leaves FieldWorkOrderProductSelectedState as
            // it was.
            set { isFieldWorkOrderProductChecked = value; RaisePropertyChanged("IsFieldWorkOrderProductChecked"); RaiseItemCheckChanged(new EventArgs()); }
        }
        public string WindowSaved { get; set; } = "";
        public string Window { get; set; } = "";
        public string Product { get; set; } = "";
        public string Rate { get; set; } = "";
        public Visibility FieldWorkOrderProductCheckVisibility
        {
            get { return fieldWorkOrderProductCheckVisibility; }
            set { fieldWorkOrderProductCheckVisibility = value; RaisePropertyChanged("FieldWorkOrderProductCheckVisibility"); }
        }
        public HideableCheckBoxStateWPF FieldWorkOrderProductSelectedState
        {
            get { return fieldWorkOrderProductSelectedState; }
            // Only Checked gives true and only Hidden hides the box; for example, Unchecked gives
            // false and Visible. RaisePropertyChanged is called only for the two derived
            // properties, not for this one.
            set { fieldWorkOrderProductSelectedState = value; IsFieldWorkOrderProductChecked = value == HideableCheckBoxStateWPF.Checked; FieldWorkOrderProductCheckVisibility = value == HideableCheckBoxStateWPF.Hidden ? Visibility.Hidden : Visibility.Visible; }
        }
        public Guid SprayReportWorkOrderID { get; set; } = Guid.Empty;
        public Guid FieldWorkOrderProductID { get; set; } = Guid.Empty;
        public Guid CropPlantingID { get; set; } = Guid.Empty;
        public bool IsSprayJobChecked
        {
            get { return isSprayJobChecked; }
            set { isSprayJobChecked = value; RaisePropertyChanged("IsSprayJobChecked"); RaiseItemCheckChanged(new EventArgs()); }
        }
        public Visibility SprayJobCheckVisibility
        {
            get { return sprayJobCheckVisibility; }
            set { sprayJobCheckVisibility = value; RaisePropertyChanged("SprayJobCheckVisibility"); }
        }
        public HideableCheckBoxStateWPF SprayJobSelectedState
        {
            get { return sprayJobSelectedState; }
            set { sprayJobSelectedState = value; IsSprayJobChecked = value == HideableCheckBoxStateWPF.Checked; SprayJobCheckVisibility = value == HideableCheckBoxStateWPF.Hidden ? Visibility.Hidden : Visibility.Visible; }
        }
        #endregion
        #region Variables
        private string sprayJobDate = "";
        private bool isFieldWorkOrderProductChecked = false;
        /// <summary>
        /// Starts hidden and unchecked, which is what the Hidden state would derive.
        /// </summary>
        private Visibility fieldWorkOrderProductCheckVisibility = Visibility.Hidden;
        private HideableCheckBoxStateWPF fieldWorkOrderProductSelectedState = HideableCheckBoxStateWPF.Hidden;
        private bool isSprayJobChecked = false;
        private Visibility sprayJobCheckVisibility = Visibility.Hidden;
        private HideableCheckBoxStateWPF sprayJobSelectedState = HideableCheckBoxStateWPF.Hidden;
        #endregion
    }
}
