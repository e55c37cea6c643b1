/*
 * Counts how many instances of each view-model type are alive, keeping rows by name in
 * ActiveObjectRows. ViewModelCreated and ViewModelDisposed are the interface callbacks that raise
 * and lower the counts. A row is removed and disposed once its count reaches zero. The commands
 * close the parent window, force a garbage collection, or clear the list.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.Main
{
    public class MemoryLeakTesting_ViewModel : ViewModelBase, CropRecordsWPF.Views.Main.MemoryLeakTesting.IMemoryLeakTesting
    {
        /************************************************************************************/
        #region Properties
        public BindingList<MemoryLeakTesting_VMRow_ViewModel> ActiveObjectRows { get; set; }
        #endregion
        /************************************************************************************/

        /************************************************************************************/
        #region Constructors
        public MemoryLeakTesting_ViewModel()
        {
            // The list must exist before either callback runs, because both query it with Where.
            this.ActiveObjectRows = new BindingList<MemoryLeakTesting_VMRow_ViewModel>();
        }
        #endregion
        /************************************************************************************/

        /****************************************************************************/
        #region Commands
        private ICommand cancelCommand;
        public ICommand CancelButtonCommand
        {
            get
            {
                // The ?? assignment creates the command on the first read and returns that same
                // instance on every later read.
                return cancelCommand ?? (cancelCommand = new DelegateCommand(this.CancelButtonPressed));
            }
        }
        private void CancelButtonPressed()
        {
            this.ParentWindow.Close();
        }


        private ICommand acceptCommand;
        public ICommand AcceptButtonCommand
        {
            get
            {
                return acceptCommand ?? (acceptCommand = new DelegateCommand(this.AcceptButtonPressed));
            }
        }
        private void AcceptButtonPressed()
        {
            this.ParentWindow.Close();
        }


        private ICommand gcCollectButtonCommand;
        public ICommand GCCollectButtonCommand
        {
            get
            {
                return gcCollectButtonCommand ?? (gcCollectButtonCommand = new DelegateCommand(this.GCCollectButtonPressed));
            }
        }
        private void GCCollectButtonPressed()
        {
            GC.Collect();
        }

        public ICommand ClearCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Unlike the three cached commands above, this getter builds a new
                    // DelegateCommand on each read.
                    ViewModelBase_Manager.ClearBindingList(this.ActiveObjectRows);
                });
            }
        }

        #endregion
        /****************************************************************************/

        /************************************************************************************/
        #region OVM_ITestViewModelMemoryReference Implementation

        /// <summary>
        /// This is a document designed to track all view models and report on memory condition
        /// </summary>
        public void ViewModelCreated(string viewModelName)
        {
            // Increments every row whose name matches. A new row is added only when none matched,
            // so this path keeps at most one row per name. Example: two calls to
            // ViewModelCreated("A") give one row with a count of 2.
            bool hasExisting = false;

            List<MemoryLeakTesting_VMRow_ViewModel> viewModels = this.ActiveObjectRows.Where(t => t.ViewModelType == viewModelName).ToList();

            if (viewModels != null && viewModels.Count() > 0)
            {
                foreach (MemoryLeakTesting_VMRow_ViewModel viewModelBase in viewModels)
                {
                    viewModelBase.ViewModelCount++;

                    hasExisting = true;
                }
            }

            if (!hasExisting)
            {
                MemoryLeakTesting_VMRow_ViewModel viewModelBase = new MemoryLeakTesting_VMRow_ViewModel();
                viewModelBase.ViewModelCount = 1;
                viewModelBase.ViewModelType = viewModelName;
                this.ActiveObjectRows.Add(viewModelBase);
            }
        }

        public void ViewModelDisposed(string viewModelName)
        {
            // Any exception from the lookup, the removal or the row's Dispose is caught and
            // discarded, so a failing call leaves the counts as far as they got.
            try
            {
                // Looping over a ToList copy lets the loop remove rows from ActiveObjectRows
                // without invalidating the enumeration.
                List<MemoryLeakTesting_VMRow_ViewModel> viewModels = this.ActiveObjectRows.Where(t => t.ViewModelType == viewModelName).ToList();

                if (viewModels != null && viewModels.Count() > 0)
                {
                    foreach (MemoryLeakTesting_VMRow_ViewModel viewModelBase in viewModels)
                    {
                        // Continuing the example: ViewModelDisposed("A") lowers the count to 1,
                        // and a second call lowers it to 0, which removes and disposes the row. A
                        // name with no row does nothing.
                        viewModelBase.ViewModelCount--;
                        if (viewModelBase.ViewModelCount <= 0)
                        {
                            this.ActiveObjectRows.Remove(viewModelBase);
                            viewModelBase.Dispose();
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        /************************************************************************************/
    }
}
