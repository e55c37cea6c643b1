namespace DalbeZo.Views.UserView.CompanyAffiliates
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class CompanyAffiliatesView_IdentifierRow : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Only loads the XAML for one identifier row.
        /// </summary>
        public CompanyAffiliatesView_IdentifierRow() : base()
        {
            InitializeComponent();

        }
    }
}
