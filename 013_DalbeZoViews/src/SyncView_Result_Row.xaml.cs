/*
 * Defines one line of the sync results list: a XAML row control, a view model holding the line's
 * status type and description text, and the enum of line kinds. Each setter raises a change
 * notification on every write, even when the new value equals the old one.
 */
using System;
using System.Windows.Controls;
using CropRecordsClientDB;
using System.Windows;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views
{
    public partial class SyncView_Result_Row : UserControl
    {
#pragma warning restore 1591

        public SyncView_Result_Row()
        {
            InitializeComponent();
        }
    }
    [SRDITransient]
    public class SyncView_Result_Row_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(SyncView_Result_Row);
        }

        #region Properties        

        /// <summary>
        /// The converters in this document map Info, Warning, Error and Success; any other text,
        /// including the empty default, gets gray and a question icon.
        /// </summary>
        public string StatusType
        {
            get { return _statusType; }
            set { _statusType = value;
                RaisePropertyChanged(nameof(StatusType));
            }
        }
        private string _statusType = "";

        public string Description
        {
            get { return _description; }
            set { _description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }
        private string _description = "";

        #endregion

    }

    /// <summary>
    /// The kinds of sync result line; SyncView_ViewModel turns each into its StatusType string.
    /// </summary>
    public enum SyncView_Result_Row_Type
    {
        Info,
        Warning,
        Error,
        Success
    }
}
