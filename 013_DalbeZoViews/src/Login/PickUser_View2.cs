/*
 * A Windows Forms screen that hosts the WPF LoginView through an ElementHost and connects it to a
 * login view model. RefreshData creates that view model once, makes it the login view's
 * DataContext and, on every call, passes it the current App. CleanUp disposes it, and the
 * navigation buttons forward to App.
 */
using DalbeZo.Views.MainWPF;

namespace DalbeZo.Views.Login
{
    public partial class PickUser_View2 : CRUserControl
    {
        private DalbeZo.Views.UserView.UserViewWPF.LoginView_ViewModel viewModel;

        public PickUser_View2()
        {
            InitializeComponent();
        }
        public override void ForwardButtonPressed()
        {
            App.NavigateForward();
        }
        public override void BackButtonPressed()
        {
            App.NavigateBack();
        }
        public override FarmAndFieldPicker.FarmAndFieldPickerMode FarmAndFieldPickerMode()
        {
            return DalbeZo.Views.FarmAndFieldPicker.FarmAndFieldPickerMode.None;
        }
        public override void RefreshData(string ScreenParameter)
        {

            // The view model is created on the first refresh only, so later refreshes keep the
            // same instance and DataContext and only run SetApp again.
            if (viewModel == null)
            {
                viewModel = new DalbeZo.Views.UserView.UserViewWPF.LoginView_ViewModel();
                viewModel.LoginView = this.loginView1;
                this.loginView1.DataContext = viewModel;
            }

            viewModel.SetApp(App);
        }
        public override void CleanUp()
        {
            // This is null-conditional because CleanUp can run before any RefreshData has created
            // the view model.
            viewModel?.Dispose();
        }
    }
}
