/*
 * One entry in the window-detail history popup: it holds one history string, and its button
 * command copies that string to the parent's WindowDetailsSelect and hides the parent's list.
 */
using CropRecordsWPF;
using System.Windows.Input;

namespace DalbeZo.Views
{
    public class AddSprayToMultipleFields_Windows_ViewModel : ViewModelBase
    {
        private AddSprayToMultipleFields_ViewModel parentViewModel;
        public AddSprayToMultipleFields_Windows_ViewModel(AddSprayToMultipleFields_ViewModel parentViewModel) : base()
        {
            this.parentViewModel = parentViewModel;
        }

        /// <summary>
        /// Set once by GetWindowDetailList after construction.
        /// </summary>
        public string WindowDetail { get; private set; } = null!;

        public void GetWindowDetailList(string windowdetail)
        {
            WindowDetail = windowdetail;
        }

        private ICommand? windowDetailButtonPressed;
        public ICommand WindowDetailButtonPressed
        {
            get
            {
                return windowDetailButtonPressed
                  ?? (windowDetailButtonPressed = new DelegateCommand(() =>
                  {
                      WindowDetailPressed();
                  }));
            }
        }

        public void WindowDetailPressed()
        {
            // Going through the parent's setter also copies the text into the parent's template
            // order's Window.
            parentViewModel.WindowDetailsSelect = WindowDetail;
            parentViewModel.WindowDetailListVisible = false;
        }
    }
}
