/*
 * Holds one company checkbox row for the user viewer editor, passes every check change to the
 * parent editor, and sorts by company name.
 */
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    public class UserLorbeBexViewersEditor_Row_View_ViewModel : ViewModelBase, IComparable<UserLorbeBexViewersEditor_Row_View_ViewModel>
    {
        private UserLorbeBexViewersEditor_View_ViewModel _parent;
        private bool _isChecked;
        private string _companyName = "";
        private bool _showRow;

        public override Type WPFViewType()
        {
            return typeof(UserLorbeBexViewersEditor_Row_View);
        }

        /// <summary>
        /// Every assignment, a revert by the parent included, calls IsCheckedChanged; SetApp must
        /// have set _parent first, or this call fails on null.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
                _parent.IsCheckedChanged(this);
            }
        }
        public bool ShowRow
        {
            get { return _showRow; }
            set
            {
                _showRow = value;
                RaisePropertyChanged("ShowRow");
            }
        }
        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        public Guid CompanyID { get; private set; } = Guid.Empty;

        public UserLorbeBexViewersEditor_Row_View_ViewModel()
        {

        }

        public void SetApp(CropRecordsApp app, UserLorbeBexViewersEditor_View_ViewModel parent, string companyName, Guid companyID, bool isChecked)
        {
            App = app;
            _parent = parent;
            CompanyName = companyName;
            CompanyID = companyID;

            // Writes the field directly, so the starting state neither notifies the parent nor
            // sends a request.
            _isChecked = isChecked;
        }

        /// <summary>
        /// Used when the parent sorts its list; string.CompareTo compares company names with the
        /// current culture's rules.
        /// </summary>
        public int CompareTo(UserLorbeBexViewersEditor_Row_View_ViewModel other)
        {
            return CompanyName.CompareTo(other.CompanyName);
        }
    }
}
