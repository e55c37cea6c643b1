/*
 * Row model holding a view-model type name and a count. Each setter raises a property-changed
 * notification, so a bound view refreshes whenever either value is assigned.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows.Controls;

namespace DalbeZo.Views.Main
{
    public class DatabaseQueryTesting_VMRow_ViewModel : ViewModelBase
    {
        /************************************************************************************/
        #region Properties
        private string viewModelType = "";
        public string ViewModelType
        {
            get { return viewModelType; }
            // The string passed to RaisePropertyChanged must match the property name exactly, or
            // bound views will not notice the change.
            set { viewModelType = value; RaisePropertyChanged("ViewModelType"); }
        }

        /// <summary>
        /// Holds zero until it is assigned.
        /// </summary>
        private int viewModelCount;
        public int ViewModelCount
        {
            get { return viewModelCount; }
            set { viewModelCount = value; RaisePropertyChanged("ViewModelCount"); }
        }
        #endregion
        /************************************************************************************/

        /************************************************************************************/
        #region Constructors
        public DatabaseQueryTesting_VMRow_ViewModel()
        {

        }
        #endregion
        /************************************************************************************/
    }
}
