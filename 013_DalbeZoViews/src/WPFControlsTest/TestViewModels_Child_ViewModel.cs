/*
 * Child view model that forwards its own edit action to a command supplied by its owner. It passes
 * itself as the argument, so the owner can tell which child was edited.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.WPFControlsTest
{
    public class TestViewModels_Child_ViewModel : ViewModelBase
    {
        public TestViewModels_Child_ViewModel()
        {

        }

        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
        }

        private CropRecordsWPF.RelayCommand<TestViewModels_Child_ViewModel> editButtonPressedCommand;

        public CropRecordsWPF.RelayCommand<TestViewModels_Child_ViewModel> OnEditButtonPressedCommand
        {
            get { return editButtonPressedCommand; }
            set { editButtonPressedCommand = value; }
        }

        private System.Windows.Input.ICommand editCommand;
        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                // Created on the first read and cached, so every binding gets the same command.
                if (this.editCommand == null)
                    this.editCommand = new CropRecordsWPF.DelegateCommand(EditAction);

                return this.editCommand;
            }
        }

        private void EditAction()
        {
            // The ?. makes editing do nothing until an owner assigns OnEditButtonPressedCommand.
            this.OnEditButtonPressedCommand?.Execute(this);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
