/*
 * Parent view model that holds a list of child view models and routes each child's edit action
 * back to one shared command of its own. SetApp rebuilds the list, creating and wiring one child.
 * Dispose passes the list to ClearBindingList before the base cleanup runs.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace DalbeZo.Views.WPFControlsTest
{
    public class TestViewModels_Parent_ViewModel : ViewModelBase
    {
        public BindingList<TestViewModels_Child_ViewModel> ChildViewModels { get; set; }

        public TestViewModels_Parent_ViewModel()
        {
            this.ChildViewModels = new BindingList<TestViewModels_Child_ViewModel>();
        }

        public void SetApp(CropRecordsApp app)
        {
            this.App = app;

            ViewModelBase_Manager.ClearBindingList(this.ChildViewModels);

            TestViewModels_Child_ViewModel childViewModel = new TestViewModels_Child_ViewModel();
            // The child receives the App stored just above, so App must be set before this line
            // runs.
            childViewModel.SetApp(this.App);
            // The child is wired up here and then added to ChildViewModels.
            childViewModel.OnEditButtonPressedCommand = this.ChildEditButtonPressedCommand;
            this.ChildViewModels.Add(childViewModel);
        }

        private RelayCommand<TestViewModels_Child_ViewModel> childEditButtonPressedCommand;
        public RelayCommand<TestViewModels_Child_ViewModel> ChildEditButtonPressedCommand
        {
            get
            {
                // Built on the first read and cached, so every child wired in SetApp shares the
                // same command instance.
                if (childEditButtonPressedCommand == null)
                    childEditButtonPressedCommand = new RelayCommand<TestViewModels_Child_ViewModel>(async (childViewModel) => { await this.ChildEditButtonPressedAction(childViewModel); });

                return childEditButtonPressedCommand;
            }
        }

        private async Task ChildEditButtonPressedAction(TestViewModels_Child_ViewModel childViewModel)
        {
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(this.ChildViewModels);
            base.Dispose();
        }
    }
}
