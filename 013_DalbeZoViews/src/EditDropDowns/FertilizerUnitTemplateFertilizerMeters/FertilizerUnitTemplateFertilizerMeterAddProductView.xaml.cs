/*
 * Backs a small dialog that either adds a new fertilizing unit template fertilizer meter record or
 * changes the Description of an existing one. The editor calls SetDrillTypeString to prepare an
 * add, and each list row calls EditManufactureString to prepare an edit. One of the two must run
 * before the dialog's commands, because both store the window and the parent view model that those
 * commands use. Ok checks for a non-empty Description and hands off to EditSave, which writes the
 * record, has the parent list reload and closes the window.
 */
namespace DalbeZo.Views.EditDropDowns.FertilizerUnitTemplateFertilizerMeters
{
    /// <summary>
    /// Interaction logic for FertilizerUnitTemplateFertilizerMeterAddProductView.xaml
    /// </summary>
    public partial class FertilizerUnitTemplateFertilizerMeterAddProductView : System.Windows.Controls.UserControl
    {
        public FertilizerUnitTemplateFertilizerMeterAddProductView()
        {
            InitializeComponent();
        }
    }

    public class FertilizerUnitTemplateFertilizerMeterAddProductViewModel : ViewModelBase
    {
        private CropRecordsApp _App;
        private System.Windows.Window win;
        private FertilizerUnitTemplateFertilizerMeterEditorViewModel parentViewModel;
        /// <summary>
        /// Stays null for an add and holds the record being edited otherwise; EditSave picks its
        /// branch from this.
        /// </summary>
        private CropRecordsClientDB.FertilizingUnitTemplateFertilizerMeter fertilizingunittemplatefertilizermeter;
        private string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        public FertilizerUnitTemplateFertilizerMeterAddProductViewModel()
        {

        }

        public void SetDrillTypeString(CropRecordsApp _App, System.Windows.Window window, FertilizerUnitTemplateFertilizerMeterEditorViewModel parentViewModel)
        {
            this._App = _App;
            this.win = window;
            this.parentViewModel = parentViewModel;
            // Clears any text left from an earlier use, because the editor reuses one instance of
            // this view model for every add.
            this.Description = "";
        }

        public void EditManufactureString(CropRecordsApp _App, CropRecordsClientDB.FertilizingUnitTemplateFertilizerMeter fertilizingunittemplatefertilizermeter, System.Windows.Window window, FertilizerUnitTemplateFertilizerMeterEditorViewModel parentViewModel)
        {
            this._App = _App;
            this.win = window;
            this.parentViewModel = parentViewModel;
            this.fertilizingunittemplatefertilizermeter = fertilizingunittemplatefertilizermeter;
            this.Description = fertilizingunittemplatefertilizermeter.Description;
        }

        private System.Windows.Input.ICommand okCommand;
        public System.Windows.Input.ICommand OkButton
        {
            get
            {
                if (okCommand == null)
                {
                    okCommand = new CropRecordsWPF.DelegateCommand(OkButtonCommand);
                }
                return okCommand;
            }
        }
        private void OkButtonCommand()
        {
            // Only the exact empty string is refused; text made only of spaces still passes on to
            // EditSave.
            if (this.Description != "")
            {
                this.EditSave();
            }
            else
            {
                System.Windows.MessageBox.Show("Please enter Description", "Warning!!!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
            }
        }
        public void EditSave()
        {
            bool recordchanged = false;
            if (fertilizingunittemplatefertilizermeter != null)
            {
                // Saving is skipped when the text is unchanged, but the list still reloads and the
                // window still closes.
                if (fertilizingunittemplatefertilizermeter.Description != this.Description)
                {
                    recordchanged = true;
                }
                if (recordchanged)
                {
                    this.fertilizingunittemplatefertilizermeter.Description = this.Description;
                    this.fertilizingunittemplatefertilizermeter.Save();
                }

                parentViewModel.LoadData();

                win.Close();
            }
            else
            {
                // The new record gets newly generated GUIDs for FertilizingUnitTemplateID and
                // FertilizerMeterID, not IDs taken from other records.
                var newRecord = new CropRecordsClientDB.FertilizingUnitTemplateFertilizerMeter(_App.NavigationState.dbinfo);
                newRecord.Description = this.Description;
                newRecord.FertilizingUnitTemplateID = System.Guid.NewGuid();
                newRecord.FertilizerMeterID = System.Guid.NewGuid();
                newRecord.Save();
                // The parent list is rebuilt from the database, so the new row is there when the
                // modal dialog closes.
                parentViewModel.LoadData();
                win.Close();
            }
        }
        private System.Windows.Input.ICommand cancelCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                {
                    cancelCommand = new CropRecordsWPF.DelegateCommand(CancelButtonCommand);
                }
                return cancelCommand;
            }
        }
        private void CancelButtonCommand()
        {
            // Closes without saving; the typed text stays in Description until the next setup call
            // replaces it.
            win.Close();
        }

    }
}
