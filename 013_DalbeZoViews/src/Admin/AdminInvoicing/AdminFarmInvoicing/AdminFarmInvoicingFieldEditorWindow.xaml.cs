/*
 * Lets the user edit one invoicing field row in a modal window, with the row's spring, fall and
 * annual areas and its active flag copied into local fields when the window opens. The window sets
 * itself as DataContext, so its XAML binds straight to these properties and to the two commands.
 * Save and Cancel both close the window. A caller reads Save, and then the edited properties, once
 * the window has closed. The source row is only read here and never written back.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using DalbeZo;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminInvoicing.AdminFarmInvoicing
{
    /// <summary>
    /// Interaction logic for AdminFarmInvoicingFieldEditorWindow.xaml
    /// </summary>
    public partial class AdminFarmInvoicingFieldEditorWindow : Window
    {
        /// <summary>
        /// Setters raise this so bound controls refresh when a value is changed from code.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Source row. The edited values live in the fields below, so cancelling leaves the row's
        /// numbers as they were.
        /// </summary>
        AdminFarmInvoicing_FieldRow _fieldRow = default;
        bool _active = false;
        double _springSwatMapArea = 0;
        double _fallSwatMapArea = 0;
        double _annualAcres = 0;

        public AdminFarmInvoicingFieldEditorWindow(AdminFarmInvoicing_FieldRow fieldRow)
        {
            InitializeComponent();
            _fieldRow = fieldRow;
            // Snapshot of the row taken at open, which becomes the starting value of each editable
            // property.
            _springSwatMapArea = _fieldRow.SpringSwatMapArea;
            _fallSwatMapArea = _fieldRow.FallSwatMapArea;
            _annualAcres = _fieldRow.AnnualSwatArea;
            _active = _fieldRow.IsActive;
            // Bindings in the XAML resolve against this window's own properties and commands.
            DataContext = this;
        }

        public bool Active
        {
            get => _active;
            set
            {
                _active = value;
                RaisePropertyChanged(nameof(Active));
            }
        }

        public bool ShowSpringSwatMapArea
        {
            // Shows the spring editor when billed plus non-billed spring area is non-zero. For
            // example, 0 + 2.5 gives true. This uses the row's original numbers, so editing
            // SpringSwatMapArea to 0 does not hide it.
            get => (_fieldRow.SpringSwatMapArea + _fieldRow.SpringNonBilledArea) != 0;
        }

        public bool ShowFallSwatMapArea
        {
            get => (_fieldRow.FallSwatMapArea + _fieldRow.FallNonBilledArea) != 0;
        }

        public bool ShowAnnualAcres
        {
            get => _fieldRow.HasAnnualAcres;
        }

        public double SpringSwatMapArea
        {
            get => _springSwatMapArea;
            set
            {
                _springSwatMapArea = value;
                RaisePropertyChanged(nameof(SpringSwatMapArea));
            }
        }

        public double FallSwatMapArea
        {
            get => _fallSwatMapArea;
            set
            {
                _fallSwatMapArea = value;
                RaisePropertyChanged(nameof(FallSwatMapArea));
            }
        }
        public double AnnualAcres
        {
            get => _annualAcres;
            set
            {
                _annualAcres = value;
                RaisePropertyChanged(nameof(AnnualAcres));
            }
        }

        /// <summary>
        /// Stays false unless SaveCommand runs, so closing the window any other way counts as not
        /// saved.
        /// </summary>
        public bool Save { get; private set; } = false;

        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                // Each read of the property builds a new command. Save is set before Close so the
                // caller sees the choice as soon as the window has closed.
                return new DelegateCommand(async () =>
                {
                    Save = true;
                    base.Close();
                    return;
                });
            }
        }

        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    Save = false;
                    base.Close();
                    return;
                });
            }
        }
    }
}
