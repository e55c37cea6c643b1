/*
 * Code-behind for the weed-severity list and its row control, plus the view model for one editable
 * severity row. WeedSeverityLoadData must be called first. It binds the row to a WeedSeverity
 * record and to the parent list view model. Editing Severity saves the record only when the text
 * differs. Toggling IsSelected asks the parent to recompute its button state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using NLog;

namespace DalbeZo.Views.EditDropDowns.WeedSeverities
{
    /// <summary>
    /// Interaction logic for WeedSeveritiesView.xaml
    /// </summary>
    public partial class WeedSeveritiesView : UserControl
    {
        public WeedSeveritiesView()
        {
            InitializeComponent();
        }
    }

    public partial class WeedSeveritiesView_Row : UserControl
    {
        public WeedSeveritiesView_Row()
        {
            InitializeComponent();
        }
    }

    public class WeedSeveritiesView_Row_ViewModel : ViewModelBase
    {
        private WeedSeveritiesView_ViewModel parentViewModel;

        CropRecordsClientDB.WeedSeverity weedSeverity;
        public WeedSeverity WeedSeverity { get { return weedSeverity; } }
        Guid weedSeverityID = Guid.Empty;
        public Guid WeedSeverityID { get { return weedSeverityID; } }

        string severity = "";
        public string Severity
        {
            get
            {
                return severity;
            }
            set
            {
                severity = value;

                OnPropertyChanged("Severity");
                // The comparison runs against the in-memory record, without reloading it, and Save
                // runs only when the text changed.
                if (weedSeverity.Severity != severity)
                {
                    weedSeverity.Severity = severity;
                    weedSeverity.Save();
                }
            }
        }
        
        public WeedSeveritiesView_Row_ViewModel() { }

        /// <summary>
        /// This must run before Severity or IsSelected is set, because both setters use the record
        /// or the parent.
        /// </summary>
        public void WeedSeverityLoadData(WeedSeverity weedSeverity, WeedSeveritiesView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
            this.weedSeverity = weedSeverity;
            this.weedSeverityID = this.weedSeverity.WeedSeverityID;
            // The backing field is assigned directly, so loading does not go through the setter
            // and never saves. The notification then updates bound controls.
            this.severity = this.weedSeverity.Severity;
            OnPropertyChanged("Severity");
        }

        bool isSelected = false;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            // parentViewModel is recomputed on every assignment, even if the value did not change,
            // and must have been set by WeedSeverityLoadData.
            set
            {
                isSelected = value;
                parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
    }
}
