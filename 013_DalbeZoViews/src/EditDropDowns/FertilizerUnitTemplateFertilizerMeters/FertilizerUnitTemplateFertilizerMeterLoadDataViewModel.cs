/*
 * Represents one fertilizing unit template fertilizer meter record as a row in the editor list,
 * showing its Description and offering edit and delete. LoadResultsData must run first, because it
 * stores the record, the app and the parent editor that both commands use. Edit opens a modal
 * dialog that puts this row's own dialog view model into edit mode. Delete marks the record
 * obsolete, saves it and has the parent rebuild every row.
 */
using System;

namespace DalbeZo.Views.EditDropDowns.FertilizerUnitTemplateFertilizerMeters
{
    public class FertilizerUnitTemplateFertilizerMeterLoadDataViewModel : ViewModelBase
    {
        private CropRecordsApp _App;
        private CropRecordsClientDB.FertilizingUnitTemplateFertilizerMeter fertilizingunittemplatefertilizermeter;
        private FertilizerUnitTemplateFertilizerMeterEditorViewModel parentViewModel;
        private string description;
        private FertilizerUnitTemplateFertilizerMeterAddProductViewModel editchildViewModel;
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

        public FertilizerUnitTemplateFertilizerMeterLoadDataViewModel()
        {
            // Each row owns one edit dialog view model, which is reused on every Edit click for
            // that row.
            editchildViewModel = new FertilizerUnitTemplateFertilizerMeterAddProductViewModel();
        }

        public void LoadResultsData(CropRecordsClientDB.FertilizingUnitTemplateFertilizerMeter fertilizingunittemplatefertilizermeter, CropRecordsApp _App, FertilizerUnitTemplateFertilizerMeterEditorViewModel parentViewModel)
        {
            this._App = _App;
            this.fertilizingunittemplatefertilizermeter = fertilizingunittemplatefertilizermeter;
            this.parentViewModel = parentViewModel;
            // Description is a copy of the record's text; dialog edits reach the list only through
            // the parent reload, which builds new rows.
            this.Description = fertilizingunittemplatefertilizermeter.Description;
        }

        private System.Windows.Input.ICommand editcommand;
        public System.Windows.Input.ICommand EditButtonPressed
        {
            get
            {
                if (editcommand == null)
                {
                    editcommand = new CropRecordsWPF.DelegateCommand(EditButtonCommand);
                }
                return editcommand;
            }
        }
        private void EditButtonCommand()
        {
            System.Windows.Window window = new System.Windows.Window
            {
                Title = "Edit Products",
                Content = new FertilizerUnitTemplateFertilizerMeterAddProductView(),
                SizeToContent = System.Windows.SizeToContent.WidthAndHeight,
                Topmost = true,
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen,
                ResizeMode = System.Windows.ResizeMode.NoResize
            };
            window.DataContext = editchildViewModel;
            // The dialog receives the parent, not this row, so its save reloads the whole list.
            editchildViewModel.EditManufactureString(this._App, this.fertilizingunittemplatefertilizermeter, window, this.parentViewModel);
            window.ShowDialog();
        }

        private System.Windows.Input.ICommand deletecommand;
        public System.Windows.Input.ICommand DeleteButtonPressed
        {
            get
            {
                if (deletecommand == null)
                {
                    deletecommand = new CropRecordsWPF.DelegateCommand(DeleteButtonCommand);
                }
                return deletecommand;
            }
        }
        private void DeleteButtonCommand()
        {
            // The record is flagged obsolete and saved rather than removed, and no confirmation is
            // asked first.
            this.fertilizingunittemplatefertilizermeter.Obsolete = true;
            this.fertilizingunittemplatefertilizermeter.Save();
            this.parentViewModel.LoadData();
        }
    }
}
