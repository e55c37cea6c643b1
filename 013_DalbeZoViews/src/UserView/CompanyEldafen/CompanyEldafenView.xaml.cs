namespace DalbeZo.Views.UserView.CompanyEldafen
{
    using DalbeZo.Views.MainWPF.TabbedView;

    using System.Windows;
    using System.Windows.Controls;

    public partial class CompanyEldafenView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Only loads the XAML; all logic is in CompanyEldafenView_ViewModel.
        /// </summary>
        public CompanyEldafenView() : base()
        {
            InitializeComponent();
            
        }
    }
}
