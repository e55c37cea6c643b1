/*
 * Base view model for a report-printing screen. Subclasses supply, create, copy and refresh the
 * reports, while this class keeps the full report list, a filtered copy bound to the view, the
 * selected report, and the state of the popup that adds fields to a report. SetApp must be called
 * after construction: it stores the farm, resolves the farm contact and calls RefreshData.
 * RefreshData reloads the farm and, when the farm exists in the database, takes fresh rows from
 * GetReports and applies the text filter to them. Commands that change reports or their fields do
 * so through a hook or the report's own Delete, then reload the report list or the selected row.
 */
using CropRecordsClientDB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Reports
{
    public abstract class PrintReport_ViewModelBase : ViewModelBase
    {
        #region ----Variables-----
        /// <summary>
        /// Set by SetApp. RefreshData reloads it and reads ExistsInDatabase from it, so SetApp must
        /// run before any refresh or command that reloads data.
        /// </summary>
        protected Farm_Desktop farm;
        protected Field field;
        /// <summary>
        /// Resolved in SetApp from the farm and the device user's contact.
        /// </summary>
        protected FarmContact farmContact;
        protected ClientDeviceUser _clientDeviceUser;
        protected DBInfo dbinfo;
        /// <summary>
        /// Backing field for FilterText. It stays null until first assigned, and ApplyFilter treats
        /// null like an empty filter, so every row is shown.
        /// </summary>
        private string filterText;
        private bool isReportSelected;
        /// <summary>
        /// The full, unfiltered result of the last GetReports call. ApplyFilter rebuilds ReportRows
        /// from it, so changing the filter needs no new query.
        /// </summary>
        private List<PrintReport_ReportRow> allReports = new List<PrintReport_ReportRow>();
        private PrintReport_ReportRow reportRowSelectedItem;
        private bool showFieldsPopup;
        /// <summary>
        /// Rows of the add-fields popup. ApplyFieldChangesCommand adds the field of each row whose
        /// RowSelected is true to the selected report; the select and deselect commands flip
        /// RowSelected on every row.
        /// </summary>
        public BindingList<PrintReport_FieldsNotOnReportRow> FieldsNotOnReport { get; set; } = new BindingList<PrintReport_FieldsNotOnReportRow>();
        /// <summary>
        /// Fields selected in the report's field list, kept in step by the detail list's selection
        /// handler. DeleteFieldCommand deletes the report field behind every entry.
        /// </summary>
        public BindingList<PrintReport_Field> FieldsOnReportSelectedItems { get; set; } = new BindingList<PrintReport_Field>();
        private PrintReport_Field fieldsOnReportSelectedItem;
        private bool isReportFieldSpecific = true;
        /// <summary>
        /// Width stored while the fields column is shown. FieldsColumnWidth reports 0 when the
        /// column is hidden but keeps this value for when it is shown again.
        /// </summary>
        private int fieldsColumnWidth = 200;
        /// <summary>
        /// Read by FieldsColumnWidth. Setting it raises no change notification of its own.
        /// </summary>
        public bool ShowFieldsColumn { get; set; } = true;

        private string farmName = "";
        #endregion

        #region ----Initalisation-----
        /// <summary>
        /// Filtered rows bound to the report list. Within this class only ApplyFilter fills it.
        /// </summary>
        public BindingList<PrintReport_ReportRow> ReportRows { get; set; } = new BindingList<PrintReport_ReportRow>();
        /// <summary>
        /// Stores the app and the device user only. No data is loaded until SetApp is called.
        /// </summary>
        public PrintReport_ViewModelBase(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;

        }
        /// <summary>
        /// The steps run in order: farm, name, database info and contact are stored before
        /// RefreshData, because the refresh reads the farm. The farm must not be null, since its
        /// name is read directly.
        /// </summary>
        public void SetApp(Farm_Desktop farm, Field field = null)
        {
            this.farm = farm;
            this.field = field;
            FarmName = farm.FarmName;

            dbinfo = farm.DBInfo;
            farmContact = Farm_Manager.GetFarmContact(farm, _clientDeviceUser.Contact);

            RefreshData();
           
        }

        #endregion


        #region -----Properties------
        /// <summary>
        /// Every assignment rebuilds ReportRows at once, so setting it to empty, as the add and
        /// clear commands do, brings back every report.
        /// </summary>
        public string FilterText
        {
            get { return filterText; }
            set
            {
                filterText = value;
                ApplyFilter();
                RaisePropertyChanged("FilterText");
            }
        }

        /// <summary>
        /// Kept up to date by the ReportRowsSelectedItem setter: true whenever a row is selected.
        /// </summary>
        public bool IsReportSelected
        {
            get { return isReportSelected; }
            set
            {
                isReportSelected = value;
                RaisePropertyChanged("IsReportSelected");
            }
        }

        /// <summary>
        /// While this is false, FieldsColumnWidth returns 0 and its setter ignores new widths.
        /// </summary>
        public bool IsReportFieldSpecific
        {
            get { return isReportFieldSpecific; }
            set
            {
                isReportFieldSpecific = value;
                RaisePropertyChanged("IsReportFieldSpecific");
            }
        }
        #endregion

        #region ----Events----
        /// <summary>
        /// Raised after every assignment through ReportRowsSelectedItem, null included, after the
        /// property change has been announced.
        /// </summary>
        public event EventHandler SelectedReportChanged;


        protected virtual void RaiseSelectedReportChanged(EventArgs e)
        {
            SelectedReportChanged?.Invoke(this, e);
        }
        #endregion



        /// <summary>
        /// IsReportSelected is updated before the change notification and the event fire. Handlers
        /// of SelectedReportChanged therefore already see the matching flag.
        /// </summary>
        public PrintReport_ReportRow ReportRowsSelectedItem
        {
            get { return reportRowSelectedItem; }
            set
            {
                reportRowSelectedItem = value;
                if(reportRowSelectedItem is null)
                {
                    IsReportSelected = false;
                }
                else
                {
                    IsReportSelected = true;
                }
                RaisePropertyChanged("ReportRowsSelectedItem");
                RaiseSelectedReportChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Called by RefreshReports on each reload. Its result replaces allReports as a whole.
        /// </summary>
        protected abstract List<PrintReport_ReportRow> GetReports();
        /// <summary>
        /// Called with the selected row after fields are added to or removed from its report.
        /// </summary>
        protected abstract void RefreshFieldsOnReportRow(PrintReport_ReportRow row);
        /// <summary>
        /// Called by AddReportCommand before the filter is cleared and the list reloaded.
        /// </summary>
        protected abstract void CreateReport();
        /// <summary>
        /// Called by CopyAsNewCommand with the selected row's report.
        /// </summary>
        protected abstract void DuplicateReport(ReportBaseRow report);
        // Reports without a fields popup (spray, SWAT assessment) leave these three as they are.
        protected virtual void AddFieldToReport(ReportBaseRow report, Guid fieldID) { }
        /// <summary>
        /// Called with false by AddFieldCommand and ViewFieldsWithCropsCommand, and with true by
        /// ViewAllFieldsCommand.
        /// </summary>
        protected virtual void RefreshData_FieldsPopup(bool viewAllFields) { }


        public abstract bool IsPrinting { get; set; }

        protected virtual List<Field> GetFieldsOnReport(ReportBaseRow report) => new List<Field>();

        /// <summary>
        /// Always true here; a subclass may override it, and likewise IsCopyable.
        /// </summary>
        public virtual bool IsPrintButtonEnabled
        {
            get
            {
                return true;
            }
        }

        public virtual bool IsCopyable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Example: with both flags true, the getter returns the stored width, 200 by default. If
        /// either flag is false it returns 0, and a set to 300 is not stored, but the change is
        /// still raised so bound views read 0 again.
        /// </summary>
        public int FieldsColumnWidth
        {
            get
            {
                if (ShowFieldsColumn is false)
                {
                    return 0;
                }
                else
                {
                    if (IsReportFieldSpecific is false)
                    {
                        return 0;
                    }
                    else
                    {
                        return fieldsColumnWidth;
                    }
                }
            }
            set
            {
                if(ShowFieldsColumn is true && IsReportFieldSpecific is true)
                {
                    fieldsColumnWidth = value;
                }
                
                RaisePropertyChanged("FieldsColumnWidth");
            }
        }

        public string FarmName
        {
            get { return farmName; }
            set { farmName = value; RaisePropertyChanged("FarmName"); }
        }

        /// <summary>
        /// Opened by AddFieldCommand after the popup rows are refreshed, and closed by
        /// ClosePopupCommand and ApplyFieldChangesCommand.
        /// </summary>
        public bool ShowFieldsPopup
        {
            get { return showFieldsPopup; }
            set
            {
                showFieldsPopup = value;
                RaisePropertyChanged("ShowFieldsPopup");
            }
        }

        /// <summary>
        /// Reloads the farm first so that ExistsInDatabase reflects current storage. When the farm
        /// isn't in the database, the report lists keep their previous contents.
        /// </summary>
        protected void RefreshData()
        {
            farm?.Reload();
            if (farm.ExistsInDatabase)
            {
                RefreshReports();
            }
        }

        protected void RefreshReports()
        {
            allReports = GetReports();
            ApplyFilter();            
        }

        /// <summary>
        /// A row is kept when any of its ReportFields contains the filter text, compared
        /// case-insensitively. For example, "north" keeps a row with "North Paddock". List-change
        /// events are turned off during the rebuild and a single reset is raised at the end, so the
        /// bound list redraws once instead of once per row.
        /// </summary>
        private void ApplyFilter()
        {
            ReportRows.RaiseListChangedEvents = false;
            ReportRows.Clear();

            foreach (PrintReport_ReportRow reportRow in allReports)
            {
                bool addRow = true;

                if (string.IsNullOrWhiteSpace(FilterText) is false)
                {
                    addRow = false;

                    foreach(string s in reportRow.ReportFields)
                    {
                        if(s.ToLowerInvariant().Contains(filterText.ToLowerInvariant()))
                        {
                            addRow = true;
                            break;
                        }
                    }
                }

                if (addRow is true)
                {
                    ReportRows.Add(reportRow);
                }
            }

            ReportRows.RaiseListChangedEvents = true;
            ReportRows.ResetBindings();
        }


        #region ----------Commands------------

        /// <summary>
        /// Each read of these command properties builds a new command object. The filter is cleared
        /// before the reload so that no report is hidden by the old filter text. After the reload,
        /// the first row in GetReports order is selected.
        /// </summary>
        public ICommand AddReportCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    CreateReport();
                    FilterText = string.Empty;
                    RefreshData();
                    SetDefaultReportRow();
                });
            }
        }

        /// <summary>
        /// The first row is selected through the property, so IsReportSelected and
        /// SelectedReportChanged follow. With no rows, only the backing field is cleared, so no
        /// notification or event is raised.
        /// </summary>
        private void SetDefaultReportRow()
        {
            if(ReportRows.Count > 0)
            {
                ReportRowsSelectedItem = ReportRows[0];
            }
            else
            {
                reportRowSelectedItem = null;
            }
        }

        /// <summary>
        /// The copy is made from the selected row's report. After the reload, the first row is
        /// selected, which need not be the copy.
        /// </summary>
        public ICommand CopyAsNewCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    DuplicateReport(reportRowSelectedItem.Report);
                    RefreshData();
                    SetDefaultReportRow();
                });
            }
        }

        /// <summary>
        /// The report is taken from the selection before the prompt. It is deleted only when the
        /// user answers Yes, followed by a reload.
        /// </summary>
        public ICommand DeleteReportCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    ReportBaseRow report = ReportRowsSelectedItem.Report;
                    var result = MessageBox.Show("Are you sure you want to delete this report", "Confirm Delete", MessageBoxButton.YesNo);

                    if(result == MessageBoxResult.Yes)
                    {
                        report.Delete();
                        RefreshData();
                    }
     
                });
            }
        }
            
        


        /// <summary>
        /// Goes through the FilterText setter, so the list is rebuilt with every report.
        /// </summary>
        public ICommand ClearFilterCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    FilterText = string.Empty;

                });
            }
        }

        /// <summary>
        /// The popup rows are refreshed with the same false argument as ViewFieldsWithCropsCommand
        /// before the popup opens.
        /// </summary>
        public virtual ICommand AddFieldCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    RefreshData_FieldsPopup(false);
                    ShowFieldsPopup = true;
                });
            }
        }

        public virtual ICommand ClosePopupCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    ShowFieldsPopup = false;
                });
            }
        }

        /// <summary>
        /// Adds the field of each ticked popup row to the selected report, closes the popup, then
        /// refreshes only the selected report row instead of the whole list.
        /// </summary>
        public ICommand ApplyFieldChangesCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    foreach (PrintReport_FieldsNotOnReportRow fieldRow in FieldsNotOnReport)
                    {
                        if (fieldRow.RowSelected is true)
                        {
                            AddFieldToReport(ReportRowsSelectedItem.Report, fieldRow.Field.FieldID);
                        }
                    }

                    ShowFieldsPopup = false;
                    RefreshFieldsOnReportRow(ReportRowsSelectedItem);
                });
            }
        }

        /// <summary>
        /// List-change events are held back while every row is ticked, then one reset updates the
        /// bound popup list.
        /// </summary>
        public ICommand SelectAllFieldsCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    FieldsNotOnReport.RaiseListChangedEvents = false;

                    foreach (PrintReport_FieldsNotOnReportRow fieldRow in FieldsNotOnReport)
                    {
                        fieldRow.RowSelected = true;
                    }

                    FieldsNotOnReport.RaiseListChangedEvents = true;
                    FieldsNotOnReport.ResetBindings();
                });
            }
        }

        public ICommand DeselectAllFieldsCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    FieldsNotOnReport.RaiseListChangedEvents = false;

                    foreach (PrintReport_FieldsNotOnReportRow fieldRow in FieldsNotOnReport)
                    {
                        fieldRow.RowSelected = false;
                    }

                    FieldsNotOnReport.RaiseListChangedEvents = true;
                    FieldsNotOnReport.ResetBindings();
                });
            }
        }

        public virtual bool IsReportDetailsListEditCommandVisible
        {
            get
            {
                return false;
            }
        }

        public virtual bool IsFieldsPopupViewFieldsMenuVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Refreshes the popup rows in place without closing the popup; ViewAllFieldsCommand does
        /// the same with true.
        /// </summary>
        public ICommand ViewFieldsWithCropsCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    RefreshData_FieldsPopup(false);
                });
            }
        }

        public ICommand ViewAllFieldsCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    RefreshData_FieldsPopup(true);
                });
            }
        }

        public virtual ICommand EditFieldCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {

                });
            }
        }

        /// <summary>
        /// A single confirmation covers every selected field. After the report fields are deleted,
        /// only the selected report row is refreshed.
        /// </summary>
        public virtual ICommand DeleteFieldCommand
        {
            get
            {
                return new CropRecordsWPF.DelegateCommand(() =>
                {
                    var result = MessageBox.Show("Are you sure you want to remove these fields from the report?", "Confirm delete.", MessageBoxButton.YesNo);

                    if(result == MessageBoxResult.Yes)
                    {
                        List<PrintReport_Field> fieldsDeleted = new List<PrintReport_Field>();
                        foreach (PrintReport_Field ppPreReportField in FieldsOnReportSelectedItems)
                        {
                            ppPreReportField.ReportField.Delete();
                            fieldsDeleted.Add(ppPreReportField);

                        }

                        RefreshFieldsOnReportRow(ReportRowsSelectedItem);
                    }
                    
                });
            }
        }

        /// <summary>
        /// Single-item selection, kept apart from the multi-selection list that DeleteFieldCommand
        /// uses.
        /// </summary>
        public PrintReport_Field FieldsOnReportSelectedItem
        {
            get { return fieldsOnReportSelectedItem; }
            set { fieldsOnReportSelectedItem = value;
                RaisePropertyChanged("FieldsOnReportSelectedItem");
            }
        }
        #endregion
    }
}
