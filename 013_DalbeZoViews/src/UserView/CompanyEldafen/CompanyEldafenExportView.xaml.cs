namespace DalbeZo.Views.UserView.CompanyEldafen
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class CompanyEldafenExportView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Only loads the XAML; the row binds to CompanyEldafenExportView_ViewModel.
        /// </summary>
        public CompanyEldafenExportView() : base()
        {
            InitializeComponent();
        }
    }
}
