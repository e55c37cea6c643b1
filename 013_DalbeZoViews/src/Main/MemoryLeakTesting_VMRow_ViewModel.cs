/*
 * Row model for the memory-leak list, holding one view-model type name and its live-instance
 * count. MemoryLeakTesting_ViewModel raises and lowers ViewModelCount, and removes the row once
 * the count reaches zero.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows.Controls;

namespace DalbeZo.Views.Main
{
    public class MemoryLeakTesting_VMRow_ViewModel : ViewModelBase
    {
        /************************************************************************************/
        #region Properties
        private string viewModelType = "";
        public string ViewModelType
        {
            get { return viewModelType; }
            set { viewModelType = value; RaisePropertyChanged("ViewModelType"); }
        }

        private int viewModelCount;
        public int ViewModelCount
        {
            get { return viewModelCount; }
            // Each increment or decrement goes through this setter and raises a notification, so
            // the bound list shows every change at once.
            set { viewModelCount = value; RaisePropertyChanged("ViewModelCount"); }
        }
        #endregion
        /************************************************************************************/

        /************************************************************************************/
        #region Constructors
        public MemoryLeakTesting_VMRow_ViewModel()
        {

        }
        #endregion
        /************************************************************************************/
    }
}
