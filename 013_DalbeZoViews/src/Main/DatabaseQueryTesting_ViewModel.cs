/*
 * View model for a testing window. Two of its commands close the owning window and a third forces
 * a garbage collection. Each command getter builds a new DelegateCommand on every read instead of
 * caching one, so two reads of the same property return different instances. The Cancel and Accept
 * commands run the same action.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.Main
{
    public class DatabaseQueryTesting_ViewModel : ViewModelBase
    {
        /************************************************************************************/
        #region Properties
        #endregion
        /************************************************************************************/

        /************************************************************************************/
        #region Constructors
        public DatabaseQueryTesting_ViewModel()
        {

        }
        #endregion
        /************************************************************************************/

        /****************************************************************************/
        #region Commands
        public ICommand CancelButtonCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // ParentWindow is inherited from ViewModelBase. Closing it ends the window
                    // without setting any result, so Cancel and Accept cannot be told apart
                    // afterwards.
                    this.ParentWindow.Close();
                });
            }
        }
        public ICommand AcceptButtonCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    this.ParentWindow.Close();
                });
            }
        }
        public ICommand GCCollectButtonCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // GC.Collect forces an immediate collection of all generations, so objects
                    // that are no longer referenced can be reclaimed while the tester watches.
                    GC.Collect();
                });
            }
        }
        public ICommand ClearCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {

                });
            }
        }
        #endregion
        /****************************************************************************/
        /************************************************************************************/
        #region OVM_ITestViewModelMemoryReference Implementation

        public void ViewModelCreated(string viewModelName)
        {
        }

        public void ViewModelDisposed(string viewModelName)
        {
        }
        #endregion
        /************************************************************************************/
    }
}
