/*
 * Backs a dialog that creates a new air drill template or edits an existing one. A caller first
 * runs SetManufactureString for a new template with a preset manufacturer, or SetAirDrillTemplate
 * for an existing template. Each of these stores the app and the parent editor and fills the drill
 * type choices. As the user types, DrillWidth and RowSpacing run the AirDrillTemplate_Manager
 * validators and recolor their borders and the OK button state. OK checks the required text
 * fields, then EditSave normalizes widths and spacings, saves only when something differs, reloads
 * the parent editor's rows and closes the window.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
namespace DalbeZo.Views.EditDropDowns.AirDrillTemplates
{
    public class AirDrillTemplatesAddProductViewModel : ViewModelBase
    {
        #region Private Declarations
        string manufacture;
        /// <summary>
        /// Null while adding a new template; EditSave tests this to choose between building a new
        /// AirDrillTemplate and updating the loaded one.
        /// </summary>
        AirDrillTemplate airdrilltemplate;
        /// <summary>
        /// Editor whose LoadData is called after OK passes validation, so its row list shows the
        /// result.
        /// </summary>
        AirDrillTemplatesEditor_ViewModel parentViewModel;
        string model;
        string drilltype;
        string drillwidth;
        string drillwidthunit;
        string rowspacing;
        string rowspacingunit;
        /// <summary>
        /// Border brushes for the width and row spacing inputs; Red marks a value the validator
        /// rejected.
        /// </summary>
        Brush changecolor;
        Brush changecolorrow;
        /// <summary>
        /// Bound enable state for the OK button. Both the DrillWidth and RowSpacing setters
        /// overwrite it, so it reflects whichever of the two was set last.
        /// </summary>
        Boolean buttonState;
        List<string> drillTypeList;
        #endregion
        #region Public Methods
        public AirDrillTemplatesAddProductViewModel()
        {
            // Created here so LoadDrillTypeList can add to it without a null check.
            this.DrillTypeLists = new List<string>();
        }
        public string Manufacture
        {
            get
            {
                return manufacture;
            }
            set
            {
                manufacture = value;
                OnPropertyChanged("Manufacture");
            }
        }
        
        public string Model
        {
            get
            {
                return model;
            }
            set
            {
                model = value;
                OnPropertyChanged("Model");
            }
        }
        public string DrillType
        {
            get
            {
                return drilltype;
            }
            set
            {
                drilltype = value;
                OnPropertyChanged("DrillType");
            }
        }
        public string DrillWidth
        {
            get
            {
                return drillwidth;
            }
            set
            {
                drillwidth = value;
                // A true result from ValidateDrillWidths is treated as a rejection: the border
                // turns red and OK is disabled. Any other result restores a Gray border and
                // enables OK.
                if (AirDrillTemplate_Manager.ValidateDrillWidths(drillwidth))
                {
                    this.ChangeColor = Brushes.Red;
                    this.ButtonState = false;
                }
                else
                {
                    this.ChangeColor = Brushes.Gray;
                    this.ButtonState = true;
                }
                OnPropertyChanged("DrillWidth");
            }
        }
        public string DrillWidthUnit
        {
            get
            {
                return drillwidthunit;
            }
            set
            {
                drillwidthunit = value;
                OnPropertyChanged("DrillWidthUnit");
            }
        }
        public string RowSpacing
        {
            get
            {
                return rowspacing;
            }
            set
            {
                rowspacing = value;
                // Same pattern as DrillWidth, with a true result from ValidateRowSpacings treated
                // as a rejection; the accepted color here is LightGray rather than Gray.
                if (AirDrillTemplate_Manager.ValidateRowSpacings(rowspacing))
                {
                    this.ChangeColorRow = Brushes.Red;
                    this.ButtonState = false;
                }
                else
                {
                    this.ChangeColorRow = Brushes.LightGray;
                    this.ButtonState = true;
                }
                OnPropertyChanged("RowSpacing");
            }
        }
        public string RowSpacingUnit
        {
            get
            {
                return rowspacingunit;
            }
            set
            {
                rowspacingunit = value;
                OnPropertyChanged("RowSpacingUnit");
            }
        }
        public Brush ChangeColor
        {
            get
            {
                return changecolor;
            }
            set
            {
                changecolor = value;
                OnPropertyChanged("ChangeColor");
            }
        }
        public Brush ChangeColorRow
        {
            get
            {
                return changecolorrow;
            }
            set
            {
                changecolorrow = value;
                OnPropertyChanged("ChangeColorRow");
            }
        }
        public Boolean ButtonState
        {
            get
            {
                return buttonState;
            }
            set
            {
                buttonState = value;
                OnPropertyChanged("ButtonState");
            }
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Prepares the dialog for a new template. Setting DrillWidth and RowSpacing to empty runs
        /// their validators, so the brushes and ButtonState are reset after them. That order keeps
        /// a rejected empty value from leaving a red border or a disabled OK button on a fresh
        /// form.
        /// </summary>
        public void SetManufactureString(CropRecordsApp app, string stringfromviewmodel, AirDrillTemplatesEditor_ViewModel parentViewModel)
        {
            this.App = app;
            this.parentViewModel = parentViewModel;
            // Cleared so EditSave takes its create branch even if this instance was used for an
            // edit before.
            this.airdrilltemplate = null;
            this.Manufacture = stringfromviewmodel;
            this.Model = "";
            this.DrillType = "";
            this.DrillWidth = "";
            this.RowSpacing = "";
            this.ChangeColor = Brushes.LightGray;
            this.ChangeColorRow = Brushes.LightGray;
            this.ButtonState = true;
            LoadDrillTypeList();
        }
        public List<string> DrillTypeLists
        {
            get
            {
                return drillTypeList;
            }
            set
            {
                drillTypeList = value;
                OnPropertyChanged("DrillTypeLists");
            }
        }
        public void LoadDrillTypeList()
        {
            // Reads the navigation state's database info, so App must already be set by one of the
            // Set methods.
            DBInfo DBinfo = this.App.NavigationState.dbinfo;
            AirDrillType airdrilltype = new AirDrillType(DBinfo);
            // Each AirDrillType contributes its DrillType text as one choice in the dropdown.
            List<AirDrillType> list = AirDrillType_Manager.AirDrillTypes(DBinfo, false);
            foreach (AirDrillType airDrillType in list)
            {
                this.DrillTypeLists.Add(airDrillType.DrillType);
            }
        }
        /// <summary>
        /// Prepares the dialog for editing. ButtonState and the brushes are set first, and the
        /// DrillWidth and RowSpacing assignments that follow rerun the validators. The stored
        /// values therefore decide the final border colors and whether OK starts enabled.
        /// </summary>
        public void SetAirDrillTemplate(CropRecordsApp app, AirDrillTemplate airdrilltemplate, AirDrillTemplatesEditor_ViewModel parentViewModel1)
        {
            this.App = app;
            this.airdrilltemplate = airdrilltemplate;
            this.parentViewModel = parentViewModel1;
            this.ButtonState = false;
            this.ChangeColor = Brushes.LightGray;
            this.ChangeColorRow = Brushes.LightGray;
            DBInfo dbinfo = app.NavigationState.dbinfo;
            this.Manufacture = airdrilltemplate.Manufacturer.ToString();
            this.Model = airdrilltemplate.Model.ToString();
            this.DrillType = airdrilltemplate.DrillType.ToString();
            this.DrillWidth = airdrilltemplate.DrillWidths;
            this.RowSpacing = airdrilltemplate.RowSpacings;
            LoadDrillTypeList();
        }
        #endregion
        #region OK commandButton
        private ICommand okCommand;
        public ICommand OkButton
        {
            get
            {
                // The command is created on first access and reused afterwards.
                return okCommand ?? (okCommand = new DelegateCommand(OkButtonCommand));
            }
        }
        /// <summary>
        /// Only Manufacture, Model and DrillType are required here; widths and spacings are checked
        /// later in EditSave.
        /// </summary>
        void OkButtonCommand()
        {
            // Null or empty fields are rejected, and SetManufactureString starts every field at "".
            if (!string.IsNullOrEmpty(this.Manufacture) && !string.IsNullOrEmpty(this.Model) && !string.IsNullOrEmpty(this.DrillType))
            {
                this.EditSave();
            }
            else
            {
                MessageBox.Show("Please Enter Manufacturer,Model and Drill Type", "Warning!!!", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        public void EditSave()
        {
            bool changed = false;
            // Both values are validated again here rather than relying on ButtonState, which
            // reflects only the last of the two fields typed into.
            bool checkdrillwidth = CropRecordsClientDB.AirDrillTemplate_Manager.ValidateDrillWidths(this.DrillWidth);
            bool checkrowspacing = CropRecordsClientDB.AirDrillTemplate_Manager.ValidateRowSpacings(this.RowSpacing);
            // If either validator rejects its value, the method returns without saving or closing,
            // and the dialog stays open with no message.
            if (!checkdrillwidth && !checkrowspacing)
            {
                // The template stores the normalized strings returned by the manager, not the raw
                // text typed, and the update branch compares against these normalized forms.
                string newdrillwidth = AirDrillTemplate_Manager.GetNewDrillWidthString(this.DrillWidth);
                string newrowspacing = AirDrillTemplate_Manager.GetNewRowSpacingsString(this.RowSpacing);
                if (this.airdrilltemplate == null)
                {
                    // A new template always gets Feet and Inches as its units; the unit properties
                    // of this view model are not read here.
                    this.airdrilltemplate = new AirDrillTemplate(this.App.NavigationState.dbinfo);
                    this.airdrilltemplate.Manufacturer = this.Manufacture;
                    this.airdrilltemplate.Model = this.Model;
                    this.airdrilltemplate.DrillType = this.DrillType;
                    this.airdrilltemplate.DrillWidths = newdrillwidth;
                    this.airdrilltemplate.DrillWidthUnit = "Feet";
                    this.airdrilltemplate.RowSpacings = newrowspacing;
                    this.airdrilltemplate.RowSpacingUnit = "Inches";
                    changed = true;
                }
                else
                {
                    // Each field is compared with the stored value and only differences are
                    // written, so changed stays false when OK is pressed without any edit.
                    if (this.airdrilltemplate.Manufacturer != this.Manufacture)
                    {
                        this.airdrilltemplate.Manufacturer = this.Manufacture;
                        changed = true;
                    }
                    if (this.airdrilltemplate.Model != this.Model)
                    {
                        this.airdrilltemplate.Model = this.Model;
                        changed = true;
                    }
                    if (this.airdrilltemplate.DrillType != this.DrillType)
                    {
                        this.airdrilltemplate.DrillType = this.DrillType;
                        changed = true;
                    }
                    if (this.airdrilltemplate.DrillWidths != newdrillwidth)
                    {
                        this.airdrilltemplate.DrillWidths = newdrillwidth;
                        changed = true;
                    }
                    if (this.airdrilltemplate.RowSpacings != newrowspacing)
                    {
                        this.airdrilltemplate.RowSpacings = newrowspacing;
                        changed = true;
                    }
                }
                // Save runs only when something changed, but the parent list is reloaded and the
                // window closed in either case.
                if (changed == true)
                {
                    this.airdrilltemplate.Save();
                }
                // LoadData rebuilds the editor's rows from the database, so the saved values
                // appear there.
                parentViewModel.LoadData();
                CloseParentWindow();
            }
        }
        #endregion
        #region cancelCommandButton
        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new DelegateCommand(CancelButtonCommand));
            }
        }
        /// <summary>
        /// Closes without writing anything; field edits live only in this view model until EditSave
        /// runs.
        /// </summary>
        void CancelButtonCommand()
        {
            CloseParentWindow();
        }
        #endregion
    }
}
