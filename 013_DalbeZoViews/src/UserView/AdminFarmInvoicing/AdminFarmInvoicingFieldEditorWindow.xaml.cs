/*
 * Lets a user edit one invoicing row's spring and fall map areas, annual acres and active flag in
 * a window that binds to itself. The constructor copies those four values from the row into
 * private fields, so edits change only the window's copies and leave the row untouched. Save and
 * Cancel both close the window. Save records which of them closed it, and it stays false if the
 * window is closed any other way.
 */
using CropRecordsWPF;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.UserView.AdminFarmInvoicing
{
    /// <summary>
    /// Interaction logic for AdminFarmInvoicingFieldEditorWindow.xaml
    /// </summary>
    public partial class AdminFarmInvoicingFieldEditorWindow : Window
    {
        #region Contructor and actions

        /// <summary>
        /// Kept so the visibility flags can read the row's non-billed areas, which the window holds
        /// no copy of.
        /// </summary>
        private AdminFarmInvoicing_FieldRow _fieldRow;
        private bool _active = false;
        private double _springSwatMapArea;
        private double _fallSwatMapArea;
        private double _annualAcres;

        public AdminFarmInvoicingFieldEditorWindow(AdminFarmInvoicing_FieldRow fieldRow)
        {
            InitializeComponent();

            _fieldRow = fieldRow;

            // Snapshot taken once, so later changes to the row are not seen by the window.
            _springSwatMapArea = _fieldRow.SpringSwatMapArea;
            _fallSwatMapArea = _fieldRow.FallSwatMapArea;
            _annualAcres = _fieldRow.AnnualSwatArea;
            _active = _fieldRow.IsActive;

            DataContext = this;
        }


        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Bound Properties

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                RaisePropertyChanged("Active");
            }
        }

        /// <summary>
        /// True when billed plus non-billed spring area is non-zero. For example 0 + 3.5 shows the
        /// spring editor, while 0 + 0 hides it; the fall flag below works the same way.
        /// </summary>
        public bool ShowSpringSwatMapArea => _fieldRow.SpringSwatMapArea + _fieldRow.SpringNonBilledArea != 0 ? true : false;
        public bool ShowFallSwatMapArea => _fieldRow.FallSwatMapArea + _fieldRow.FallNonBilledArea != 0 ? true : false;
        public bool ShowAnnualAcres => _fieldRow.HasAnnualAcres;

        public double SpringSwatMapArea
        {
            get { return _springSwatMapArea; }
            set
            {
                _springSwatMapArea = value;
                RaisePropertyChanged("SpringSwatMapArea");
            }
        }

        public double FallSwatMapArea
        {
            get { return _fallSwatMapArea; }
            set
            {
                _fallSwatMapArea = value;
                RaisePropertyChanged("FallSwatMapArea");
            }
        }

        public double AnnualAcres
        {
            get => _annualAcres;
            set
            {
                _annualAcres = value;
                RaisePropertyChanged("AnnualAcres");
            }
        }

        public bool Save { get; private set; }

        /// <summary>
        /// Each read builds a new command. Setting Save before Close lets the code that opened the
        /// window read it once the window has closed.
        /// </summary>
        public ICommand SaveCommand => new DelegateCommand(async () =>
        {
            Save = true;
            Close();
        });

        public ICommand CancelCommand => new DelegateCommand(async () =>
        {
            Save = false;
            Close();
        });
        #endregion
    }
}
