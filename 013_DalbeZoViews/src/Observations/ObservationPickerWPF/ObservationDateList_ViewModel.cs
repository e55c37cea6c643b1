/*
 * Building blocks for a date-list observation picker. ObservationDateList_ViewModel is one row: a
 * RowID, a display text and a Selected flag. ObservationPickerWPFView is the control, and it
 * exposes an ItemTemplate dependency property so a binding can supply the row template.
 * ObservationPickerWPFView_ViewModel is a base class. It keeps the BindingList of rows, with add,
 * update, remove and select helpers keyed by RowID, and the edit, delete and selection commands.
 * Its action methods are empty virtuals for subclasses to fill. Subclasses call SetApp first,
 * which sets App and starts with the Edit and Delete buttons disabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Threading.Tasks;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using System.ComponentModel;
using System.Windows.Data;

using CropRecordsPCL;
using CropRecordsPCL.Models;

using CropRecordsClientDB;
using CropRecordsClientDB_Standard;

namespace DalbeZo.Views.Observations.ObservationPickerWPF
{
    public class ObservationDateList_ViewModel : ViewModelBase
    {
        private string _dateInfo;
        private bool _selected = false;

        public string DateInfo
        {
            get { return _dateInfo; }
            set { _dateInfo = value; RaisePropertyChanged("DateInfo"); }
        }


        /// <summary>
        /// Stays Guid.Empty until SetItem gives the row its key. All list lookups match on this
        /// value.
        /// </summary>
        public Guid RowID { get; set; } = Guid.Empty;

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; RaisePropertyChanged("Selected"); }
        }


        /// <summary>
        /// Sets DateInfo through its property, so a change notification is raised even if the row
        /// is already bound.
        /// </summary>
        public void SetItem(CropRecordsApp app, Guid RowID, string text)
        {
            this.App = app;

            this.RowID = RowID;

            this.DateInfo = text;
        }

    }

    #region -------------------------  XAML control, for logic  ---------------------------
    public partial class ObservationPickerWPFView : UserControl
    {
        // ---------------------------------------------------------
        // DependencyProperty, Enables the View to be initialized using {Binding} from the ViewModel
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(
            "ItemTemplate", typeof(DataTemplate), typeof(ObservationPickerWPFView));

        /// <summary>
        /// CLR wrapper over ItemTemplateProperty. It lets XAML bind the row template from the view
        /// model.
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        // ---------------------------------------------------------
        
        public ObservationPickerWPFView()
        {
            InitializeComponent();
        }
    }

    [CropRecordsPCL.SRDITransient]
    public class ObservationPickerWPFView_ViewModel : ViewModelBase
    {
        #region View-specific properties

        private bool _observationIsSelected = false;
        public bool ObservationIsSelected
        {
            get { return _observationIsSelected; }
            set { _observationIsSelected = value; RaisePropertyChanged("ObservationIsSelected"); }
        }

        #endregion

        /// <summary>
        /// Leaves exactly the rows whose RowID matches selected and clears all others. If no row
        /// matches, every row ends up deselected. If several rows share the ID, all of them are
        /// selected.
        /// </summary>
        protected void SelectObservation(Guid RowID)
        {
            foreach (ObservationDateList_ViewModel x in this.ObservationDateList)
            {
                if (x.RowID == RowID)
                {
                    x.Selected = true;
                }
                else
                {
                    x.Selected = false;
                }
            }
        }

        public ObservationPickerWPFView_ViewModel()
        {
             
        }

        protected void SetApp(CropRecordsApp app)
        {
            App = app;

            IsEditButtonEnabled = false;
            
            IsDeleteButtonEnabled = false;
        }

        #region Observation Date List

        public BindingList<ObservationDateList_ViewModel> ObservationDateList { get; set; } = new BindingList<ObservationDateList_ViewModel>();

        /// <summary>
        /// Collects the matches first and removes them in a second loop. Removing from the
        /// BindingList inside the first foreach would invalidate that enumerator. Every row with
        /// the ID is removed and then disposed.
        /// </summary>
        protected void RemoveFromHistoryList(Guid rowID)
        {
            List<ObservationDateList_ViewModel> toRemove = new List<ObservationDateList_ViewModel>();

            foreach (ObservationDateList_ViewModel item in this.ObservationDateList)
            {
                if (item.RowID == rowID)
                {
                    toRemove.Add(item);
                }
            }

            foreach (ObservationDateList_ViewModel item in toRemove)
            {
                this.ObservationDateList.Remove(item);
                item.Dispose();
            }
        }

        /// <summary>
        /// Rewrites the text of every row with a matching ID. If none match, nothing happens.
        /// </summary>
        protected void UpdateHistoryList(Guid rowID, string text)
        {
            foreach (ObservationDateList_ViewModel listItem in this.ObservationDateList)
            {
                if (listItem.RowID.CompareTo(rowID) == 0)
                {
                    listItem.DateInfo = text;
                }
            }
        }

        /// <summary>
        /// With AddAtBeginning true, the row goes to index 0. That is the row
        /// GetFirstFromHistoryList and SelectFirstHistoryInList later treat as first.
        /// </summary>
        internal void AddToHistoryList(Guid rowID, string text, bool AddAtBeginning)
        {
            ObservationDateList_ViewModel item = new ObservationDateList_ViewModel();

            item.SetItem(App, rowID, text);

            if(AddAtBeginning)
            {
                this.ObservationDateList.Insert(0, item);
            }
            else
            {
                ObservationDateList.Add(item);
            }
        }

        internal void SelectFirstHistoryInList()
        {
            // Null when the list is empty, so ItemSelectedAction has to handle a null row.
            var item = GetFirstFromHistoryList();

            // The returned Task is not awaited. An override runs synchronously only up to its
            // first await.
            this.ItemSelectedAction(item);
        }

        internal ObservationDateList_ViewModel GetFirstFromHistoryList()
        {
            ObservationDateList_ViewModel item = null;

            // An empty list gives null instead of throwing on index 0.
            if (ObservationDateList.Count > 0)
            {
                item = ObservationDateList[0];
            }

            return item;
        }

        #endregion

        #region Buttons

        #region AddNew Or Edit Command

        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
                return _addCommand ?? (_addCommand = new CropRecordsWPF.DelegateCommand(AddAction));
            }
        }
        private System.Windows.Input.ICommand _addCommand;

        protected virtual void AddAction()
        {
            // By default, Add behaves like Edit. Subclasses override AddAction to tell the two
            // apart.
            this.EditAction();
        }

        #endregion 

        #region Edit Command

        public bool IsEditButtonEnabled
        {
            get
            {
                return this.isEditButtonEnabled;
            }
            set
            {
                this.isEditButtonEnabled = value;
                OnPropertyChanged("IsEditButtonEnabled");
            }
        }

        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new CropRecordsWPF.DelegateCommand(EditAction));
            }
        }
        private bool isEditButtonEnabled;
        private System.Windows.Input.ICommand _editCommand;

        /// <summary>
        /// Empty here. Subclasses supply the edit behaviour, and AddAction also reaches this
        /// method.
        /// </summary>
        protected virtual void EditAction()
        {
        }

        #endregion

        #region Delete Command

        public bool IsDeleteButtonEnabled
        {
            get
            {
                return this.isDeleteButtonEnabled;
            }
            set
            {
                this.isDeleteButtonEnabled = value;
                OnPropertyChanged("IsDeleteButtonEnabled");
            }
        }

        /// <summary>
        /// The delete command is exposed under the name DeleteBtnPressed, so XAML has to bind to
        /// that name.
        /// </summary>
        public System.Windows.Input.ICommand DeleteBtnPressed
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new CropRecordsWPF.DelegateCommand(DeleteAction));
            }
        }

        private bool isDeleteButtonEnabled;
        private System.Windows.Input.ICommand _deleteCommand;

#pragma warning disable CA1822 // Mark members as static
        protected virtual void DeleteAction()
#pragma warning restore CA1822 // Mark members as static
        {
        }

        #endregion

        #endregion

        #region Selection changed command

        private CropRecordsWPF.RelayCommand<ObservationDateList_ViewModel> itemSelectedCommand;

        public CropRecordsWPF.RelayCommand<ObservationDateList_ViewModel> ItemSelectedCommand
        {
            get
            {
                // Cached after first use. It wraps ItemSelectedAction, which receives the chosen
                // row view model.
                return itemSelectedCommand ?? (itemSelectedCommand = new CropRecordsWPF.RelayCommand<ObservationDateList_ViewModel>(ItemSelectedAction));
            }
        }
        
        /// <summary>
        /// Empty here. Overrides react to a chosen row and may receive null from
        /// SelectFirstHistoryInList.
        /// </summary>
        protected async virtual Task ItemSelectedAction(ObservationDateList_ViewModel viewModel)
        {
        }

        #endregion
    }

    #endregion
}
