namespace DalbeZo.Views.UserView.CompanyEldafen
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class CompanyEldafenExportDetailView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Only loads the XAML; all state and commands live in
        /// CompanyEldafenExportDetailView_ViewModel.
        /// </summary>
        public CompanyEldafenExportDetailView() : base()
        {
            InitializeComponent();

        }

    }
    
}
