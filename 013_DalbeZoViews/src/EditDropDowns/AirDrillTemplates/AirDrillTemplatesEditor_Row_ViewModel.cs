/*
 * Represents one air drill template as an editable row in the editor's list and writes edits
 * straight back to the database. SetAirDrillTemplate must run first: it fills the backing fields
 * directly, so loading triggers no saves, then raises notifications. After that, each text setter
 * compares its value with the template and calls Save only when they differ. DrillWidth and
 * RowSpacing first pass through the manager's validators and are normalized. The packers popup
 * updates the template's packer types and calls RefreshPackerTypes, and Delete marks the template
 * obsolete.
 */
using System;
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Threading.Tasks;

namespace DalbeZo.Views.EditDropDowns.AirDrillTemplates
{
    public class AirDrillTemplatesEditor_Row_ViewModel : ViewModelBase
    {
        #region Private Declarations
        /// <summary>
        /// Public because the packers popup reads and writes PackerTypesList through it. The
        /// setters below dereference it, so it must be set before any of them runs.
        /// </summary>
        public AirDrillTemplate airdrilltemplate;
        DBInfo dbinfo;
        string manufacturer = "";
        string model = "";
        string drillType = "";
        string drillWidth = "";
        Brush drillWidthBorderColor = Brushes.LightGray;
        string rowSpacing = "";
        Brush rowSpacingBorderColor = Brushes.LightGray;
        string packerTypes = "";
        #endregion
        #region Public Methods
        public AirDrillTemplatesEditor_Row_ViewModel()
        {
        }
        /// <summary>
        /// Returns Guid.Empty before a template is attached; the editor's
        /// RemoveAirDrillTemplateFromList matches rows by this value.
        /// </summary>
        public Guid AirDrillTemplateID
        {
            get
            {
                if (this.airdrilltemplate != null)
                {
                    return this.airdrilltemplate.AirDrillTemplateID;
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }
        /// <summary>
        /// The Manufacturer (in AirDrillTemplate) as a string
        /// </summary>
        public string Manufacturer
        {
            get
            {
                return this.manufacturer;
            }
            set
            {
                this.manufacturer = value;
                // Writes through and saves at once, so setting the same text again causes no
                // database write. No change notification is raised here.
                if (this.airdrilltemplate.Manufacturer != this.manufacturer)
                {
                    this.airdrilltemplate.Manufacturer = this.manufacturer;
                    this.airdrilltemplate.Save();
                }
            }
        }
        /// <summary>
        /// The Model (in AirDrillTemplate) as a string
        /// </summary>
        public string Model
        {
            get
            {
                return this.model;
            }
            set
            {
                this.model = value;
                if (this.airdrilltemplate.Model != this.model)
                {
                    this.airdrilltemplate.Model = this.model;
                    this.airdrilltemplate.Save();
                }
            }
        }
        /// <summary>
        /// The drill type (in AirDrillTemplate) as a string
        /// </summary>
        public string DrillType
        {
            get
            {
                return this.drillType;
            }
            set
            {
                this.drillType = value;
                if (this.airdrilltemplate.DrillType != this.drillType)
                {
                    this.airdrilltemplate.DrillType = this.drillType;
                    this.airdrilltemplate.Save();
                }
            }
        }

        /// <summary>
        /// The drill width
        /// </summary>
        public string DrillWidth
        {
            get
            {
                return this.drillWidth;
            }
            set
            {
                this.drillWidth = value;
                // Check to see if it's validated.  On invalid, color it red and don't allow it to be saved.
                if (CropRecordsClientDB.AirDrillTemplate_Manager.ValidateDrillWidths(this.drillWidth))
                {
                    // The raw text stays in drillWidth for the binding while the template keeps
                    // its previous value, since the method returns before any save.
                    this.DrillWidthBorderColor = Brushes.Red;
                    return;
                }
                // The stored value is the manager's normalized form, and the comparison uses that
                // form, so input that normalizes to the current value causes no save.
                string newdrillwidth = AirDrillTemplate_Manager.GetNewDrillWidthString(this.DrillWidth);
                if (this.airdrilltemplate.DrillWidths != newdrillwidth)
                {
                    this.airdrilltemplate.DrillWidths = newdrillwidth;
                    this.airdrilltemplate.Save();
                }
                // Gray marks an accepted value; SetAirDrillTemplate uses LightGray for the
                // untouched state.
                this.DrillWidthBorderColor = Brushes.Gray;

            }
        }
        /// <summary>
        /// Shows if the value of DrillWidth is successfully validated or not for display in the control border.
        /// </summary>
        public Brush DrillWidthBorderColor
        {
            get
            {
                return drillWidthBorderColor;
            }
            set
            {
                drillWidthBorderColor = value;
                OnPropertyChanged("DrillWidthBorderColor");
            }
        }
        /// <summary>
        /// The Row Spacing Binding
        /// </summary>
        public string RowSpacing
        {
            get
            {
                return this.rowSpacing;
            }
            set
            {
                this.rowSpacing = value;
                // Check to see if it's validated.  On invalid, color it red and don't allow it to be saved.
                if (CropRecordsClientDB.AirDrillTemplate_Manager.ValidateRowSpacings(this.rowSpacing))
                {
                    // As with DrillWidth, a rejected value stays only in rowSpacing and the
                    // template is left unchanged.
                    this.RowSpacingBorderColor = Brushes.Red;
                    return;
                }
                // Normalized the same way as drill widths, then saved only when it differs from
                // the stored string.
                string newrowspacing = AirDrillTemplate_Manager.GetNewRowSpacingsString(this.RowSpacing);
                if (this.airdrilltemplate.RowSpacings != newrowspacing)
                {
                    this.airdrilltemplate.RowSpacings = newrowspacing;
                    this.airdrilltemplate.Save();
                }
                this.RowSpacingBorderColor = Brushes.Gray;

            }
        }
        /// <summary>
        /// Shows if the value of RowSpacing is successfully validated or not for display in the control border.
        /// </summary>
        public Brush RowSpacingBorderColor
        {
            get
            {
                return rowSpacingBorderColor;
            }
            set
            {
                rowSpacingBorderColor = value;
                OnPropertyChanged("RowSpacingBorderColor");
            }
        }

        /// <summary>
        /// Read-only; it changes only through SetAirDrillTemplate or RefreshPackerTypes.
        /// </summary>
        public string PackerTypes
        {
            get 
            {
                return packerTypes;
            }
        }
        #endregion
        #region Event Handlers
        public void SetAirDrillTemplate(AirDrillTemplate airdrilltemplate, CropRecordsApp app)
        {
            this.airdrilltemplate = airdrilltemplate;
            this.App = app;
            this.dbinfo = App.NavigationState.dbinfo;
            // Backing fields are set directly instead of through the properties, whose setters
            // would compare against the template and could run validators or Save during load.
            manufacturer = airdrilltemplate.Manufacturer;
            model = airdrilltemplate.Model;
            drillType = airdrilltemplate.DrillType;
            drillWidth = airdrilltemplate.DrillWidths;
            rowSpacing = airdrilltemplate.RowSpacings;
            packerTypes = airdrilltemplate.PackerTypes;
            RaisePropertyChanged("Manufacturer");
            RaisePropertyChanged("Model");
            RaisePropertyChanged("DrillType");
            RaisePropertyChanged("DrillWidth");
            RaisePropertyChanged("RowSpacing");
            RaisePropertyChanged("PackerTypes");

            // Resets both borders to the neutral LightGray, because the loaded values are not
            // validated here.
            this.DrillWidthBorderColor = Brushes.LightGray;
            this.RowSpacingBorderColor = Brushes.LightGray;
        }
        public RelayCommand<ViewModelBaseWPF> ChooseDrillTypeCommand
        {
            get
            {
                return chooseDrillTypeCommand ?? (chooseDrillTypeCommand = new RelayCommand<ViewModelBaseWPF>(ChooseDrillTypeAction));
            }
        }

        private RelayCommand<ViewModelBaseWPF> chooseDrillTypeCommand;

        /// <summary>
        /// Only an AirDrillTemplatesEditor_AirDrillType_ViewModel argument has an effect; any other
        /// view model is ignored.
        /// </summary>
        private async Task ChooseDrillTypeAction(ViewModelBaseWPF viewModel)
        {
            if (viewModel is AirDrillTemplatesEditor_AirDrillType_ViewModel)
            {
                AirDrillTemplatesEditor_AirDrillType_ViewModel at = (AirDrillTemplatesEditor_AirDrillType_ViewModel)viewModel;
                // The DrillType setter saves a changed value but raises no notification itself,
                // hence the explicit RaisePropertyChanged.
                this.DrillType = at.DrillType;
                this.RaisePropertyChanged("DrillType");
             }
        }

        /// <summary>
        /// Called by the packers popup after it saves a new packer type list, so the row's display
        /// follows the template.
        /// </summary>
        public void RefreshPackerTypes()
        {
            packerTypes = this.airdrilltemplate.PackerTypes;
            this.RaisePropertyChanged("PackerTypes");
        }

        private ICommand deletecommand;
        public ICommand DeleteButtonPressed
        {
            get
            {
                return deletecommand ?? (deletecommand = new DelegateCommand(DeleteButtonCommand));
            }
        }
        /// <summary>
        /// Deletion is a soft delete: the template is flagged Obsolete and saved. The row is not
        /// removed here; the editor removes rows whose template is obsolete when it receives an
        /// Update notification for it.
        /// </summary>
        void DeleteButtonCommand()
        {
            if (MessageBox.Show("Are you sure you want to delete?", "Confirm Delete!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                this.airdrilltemplate.Obsolete = true;
                this.airdrilltemplate.Save();
            }
        }

        #endregion
    }
}
