/*
 * Drives the "Jobs Created" results window: from the newly created field work orders it builds one
 * row view-model per order and reports how many there are. SetSprayWithTotalRateApp must be called
 * after construction to fill Rows and NumberOfJobs. The OK command closes the parent window.
 * Dispose clears the row list before the base dispose.
 */
using System;
using System.Collections.Generic;
using DalbeZo.Views;
using CropRecordsPCL;
using CropRecordsClientDB;
using System.ComponentModel;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsWPF;
using System.Windows.Input;
using System.Windows.Controls;
using static CropRecordsClientDB.FieldWorkOrder_Manager;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using System.Data.SqlTypes;

namespace DalbeZo.Views
{
    [SRDITransient]
    public class AddSprayToMultiple_Results_ViewModel : ViewModelBase
    {
        /// Return the View associated with this View-Model 
        override public System.Type WPFViewType()
        {
            return typeof(AddSprayToMultiple_Results_View);
        }

        #region Business // Binding
        /// <summary>
        /// Holds the last row built by SetSprayWithTotalRateApp, and stays null when that method
        /// gets an empty list.
        /// </summary>
        public AddSprayToMultiple_Results_Row_ViewModel vm;
        public BindingList<AddSprayToMultiple_Results_Row_ViewModel> Rows { get; set; } = new BindingList<AddSprayToMultiple_Results_Row_ViewModel>();



        private int numberOfJobs;

        /// <summary>
        /// The setter always raises the change notification, even when the value is unchanged.
        /// </summary>
        public int NumberOfJobs { get { return numberOfJobs; } set { numberOfJobs = value; RaisePropertyChanged("NumberOfJobs"); } }

        #region Callback

        // Called when the users want this window to close
        public event ViewModelBackEvent onBackEvent;
        /// <summary>
        /// Nothing happens when no handler is subscribed.
        /// </summary>
        public void RaiseBackEvent()
        {
            if (onBackEvent != null) onBackEvent();
        }

        #endregion

        #endregion

        #region Construction
        public AddSprayToMultiple_Results_ViewModel()
        {
            HeaderText = "Jobs Created";
            
        }
        /// <summary>
        /// Appends to Rows rather than replacing them, so NumberOfJobs counts every row added so
        /// far. Three orders on a fresh instance give three rows and NumberOfJobs 3, and an empty
        /// list gives 0.
        /// </summary>
        public void SetSprayWithTotalRateApp(CropRecordsApp app,
            List<FieldWorkOrder> newFieldWorkOrders)
        {
            App = app;
            // Each row loads its own products and priority from its work order as it is created.
            foreach (FieldWorkOrder fieldWorkOrders in newFieldWorkOrders)
                {
                    AddSprayToMultiple_Results_Row_ViewModel fieldworkorderViewModel =new AddSprayToMultiple_Results_Row_ViewModel();
                    fieldworkorderViewModel.setFieldWorkOrder(App, fieldWorkOrders);
                    Rows.Add(fieldworkorderViewModel);
                    vm = fieldworkorderViewModel;
            }
            NumberOfJobs = Rows.Count;
        }



        #endregion

        #region Commands
        // OK Pressed
        ICommand okButtonPressed;
        /// <summary>
        /// Built on first read and reused afterwards.
        /// </summary>
        public ICommand OkButtonPressed
        {
            get
            {
                if (okButtonPressed == null)
                    okButtonPressed = new DelegateCommand(OkPressed);
                return okButtonPressed;
            }
        }
        /// <summary>
        /// Closes the parent window whether or not any rows were created.
        /// </summary>
        public void OkPressed()
        {
            if (Rows.Count > 0)
            {
                base.CloseParentWindow();
            }
            else
            {
                base.CloseParentWindow();
            }

        }



        #endregion
        /// <summary>
        /// Rows are cleared before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList<AddSprayToMultiple_Results_Row_ViewModel>(Rows);
            base.Dispose();
        }
        public override bool WindowWillClose()
        {
           
            return true; // allow window to close
        }


    }
}
