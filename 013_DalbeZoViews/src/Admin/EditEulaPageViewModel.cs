/*
 * Edits one EULA record supplied by the caller and hands it back through a callback on save.
 * LoadData must run first: it stores the record and the send callback, splits the record's dotted
 * version into numbers and picks the header text. The bound properties read and write the record
 * directly. The version is kept in a separate int array, which SaveCommand joins back into a
 * dotted string before it awaits the callback and closes the tab.
 */
using CropRecordsWPF;
using CropRecordsPCL;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
namespace DalbeZo.Views.Admin
{
    [SRDITransient]
    public class EditEulaPageViewModel : ViewModelBase
    {
        #region Fields

        Func<EulaViewModel, Task> _sendEditedEulaToServer;
        /// <summary>
        /// Starts as three zeros, so a record without a version is saved as "0.0.0" unless the
        /// array is changed.
        /// </summary>
        int[] _eulaVersion = new int[3];
        EulaViewModel _eula;
        ICommand _saveCommand;
        ICommand _cancelCommand;

        #endregion

        #region Properties

        public int[] EulaVersion
        {
            get { return _eulaVersion; }
            set
            {
                _eulaVersion = value;
                RaisePropertyChanged("EulaVersion");
            }
        }

        /// <summary>
        /// These record properties dereference _eula, which is null until LoadData has run; setting
        /// an equal value returns early, so no change notice is raised.
        /// </summary>
        public string EulaDescription 
        { 
            get => _eula.Description; 
            set
            {
                if (value == _eula.Description) return;

                _eula.Description = value;
                RaisePropertyChanged("EulaDescription");
            }
        } 

        public string EulaText 
        { 
            get => _eula.EulaText; 
            set
            {
                if (value == _eula.EulaText) return;

                _eula.EulaText = value;
                RaisePropertyChanged("EulaText");
            }
        } 

        public bool IsEulaActive 
        { 
            get => _eula.IsActive; 
            set 
            {
                if (value == _eula.IsActive) return;

                _eula.IsActive = value;
                RaisePropertyChanged("IsEulaActive");
            }
        }


        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new DelegateCommand(async () =>
        {
            // For example, {2, 1, 0} becomes "2.1.0"; CloseTab is reached only after the send
            // callback's task completes without throwing.
            _eula.EulaVersion = string.Join(".", _eulaVersion);
            await _sendEditedEulaToServer(_eula);
            CloseTab();
        }));


        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new DelegateCommand(() => CloseTab()));
        #endregion


        #region Methods
        public override Type WPFViewType()
        {
            return typeof(EditEulaPageView);
        }

        public void LoadData(EulaViewModel eula, Func<EulaViewModel, Task> sendEditedEulaToServerAction)
        {
            _eula = eula;
            _sendEditedEulaToServer = sendEditedEulaToServerAction;
            // Each dotted part must parse as an int or int.Parse throws; "1.4" gives a two-element
            // array, which replaces the three-element default.
            if (!string.IsNullOrEmpty(_eula.EulaVersion))
                EulaVersion = Array.ConvertAll(_eula.EulaVersion.Split('.'), int.Parse);

            HeaderText = string.IsNullOrEmpty(eula.EulaVersion) ? "Add New Eula" : "Edit Eula";
        }

        #endregion
    }
}
