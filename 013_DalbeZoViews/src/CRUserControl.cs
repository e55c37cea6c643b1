using DalbeZo.Views.FarmAndFieldPicker;

namespace DalbeZo.Views
{
    /// <summary>
    /// A WinForms screen of the main form: CropRecordsApp makes it, sets App, and shows it in the
    /// screen viewer (DisplayScreen), passing on the toolbar's back, forward and up buttons.
    /// </summary>
    public class CRUserControl : System.Windows.Forms.UserControl
    {
        private CropRecordsApp _app;
        public CropRecordsApp App
        {
            get { return _app; }
            set
            {
                _app = value;
                AppSet();
            }
        }

        /// <summary>
        /// The sub-screen shown; saved with the navigation history.
        /// </summary>
        public string SubScreenName { get; set; }

        public void Display()
        {
            Display(null);
        }

        public void Display(string subScreenName)
        {
            App.DisplayScreen(this, subScreenName);
        }

        public virtual void AppSet() { }

        public virtual void RefreshData(string ScreenParameter = null) { }

        public virtual void SetActive() { }

        public virtual void SetInactive() { }

        public virtual void CleanUp() { }

        public virtual void BackButtonPressed() { }

        public virtual void ForwardButtonPressed() { }

        public virtual void UpButtonPressed() { }

        public virtual FarmAndFieldPickerMode FarmAndFieldPickerMode()
        {
            return DalbeZo.Views.FarmAndFieldPicker.FarmAndFieldPickerMode.None;
        }
    }
}
